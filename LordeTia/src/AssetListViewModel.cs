/*
 * Holds the dashboard's asset list. SetAssetList loads assets and product families into
 * AllAssetList. ChangeListSource narrows that list by SelectedProductFamily into
 * FilteredListSource and a new CurrentListSource, and OnSearchTextChanged narrows
 * FilteredListSource further by asset name. Search results are merged into the existing
 * CurrentListSource in place, and property change notifications keep bound views in step.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Plugin.GoogleAnalytics;
using Plugin.GoogleAnalytics.Abstractions;
using LordeTia.Language;


namespace LordeTia
{

	public class AssetListViewModel : ViewModel, ITapLock
	{	
		#region tap lock 

		public bool IsListVisible {
			get {
				return _isListVisible;
			}
			set {
				_isListVisible = value;
				OnPropertyChanged ("IsListVisible");
			}
		}
		public TapLockVars TapLockVars { get; set; }

		#endregion

		/// <summary>
		/// Source of assets and product families; the second constructor lets a caller supply its
		/// own handler.
		/// </summary>
		DBTansactionHandler transactionHandler;
		private List<Asset> _assetList; //Retrieves the list of all Asset objects from VSSDB
		private List<ProductFamily> _productFamilyList; //Retrieves the list of all the product family objects from VSSDB 
		/// <summary>
		/// Compared with translated asset type names in ChangeListSource; the ALL value shows every
		/// asset.
		/// </summary>
		public string SelectedProductFamily = AppLanguageResources.ALL;
		private bool _isListVisible = true;
		private bool _hasNoSearchData =  false;
		public bool hasNoSearchData
		{
			get { return _hasNoSearchData; }
			set { _hasNoSearchData = value; OnPropertyChanged ("hasNoSearchData"); }
		}
		public AssetListViewModel ()
		{
			CurrentListSource = new ObservableCollection<AssetListModel> ();
			transactionHandler = new DBTansactionHandler ();
		}

		public AssetListViewModel(DBTansactionHandler testTransactionHandler)
		{
			CurrentListSource = new ObservableCollection<AssetListModel>();
			transactionHandler = testTransactionHandler;
		}

		private List<AssetListModel> FilteredListSource { get; set;} 

		private List<AssetListModel> AllAssetList { get; set; } // All the asset list that is retrieved from VSSDB 

		private ObservableCollection<AssetListModel> _currentListSource { get; set; } // List of products to be shown based on Product Family selected 

		public ObservableCollection<AssetListModel> CurrentListSource {
			get {
				return _currentListSource;
			}
			set {
				if (_currentListSource == null) {
					_currentListSource = new ObservableCollection<AssetListModel> ();
				}
				_currentListSource = value;
				OnPropertyChanged ("CurrentListSource");
			}
		}

		// List is filtered based on ProductFamily Selected on the dashboard 
		public void ChangeListSource ()
		{
			// Nothing changes until SetAssetList has produced a non-empty list.
			if (AllAssetList != null) {
				if (SelectedProductFamily.Equals (AppLanguageResources.ALL)) {
					FilteredListSource = new List<AssetListModel> (AllAssetList);
					CurrentListSource = new ObservableCollection<AssetListModel> (FilteredListSource.Select (assetmodel => new AssetListModel (assetmodel)).ToList ());
				} else {
					// Type names become resource keys by replacing spaces with underscores, so
					// "Pump Unit" is looked up as "Pump_Unit" and translated for the current
					// locale before the comparison.
					var familyAssetList = AllAssetList.Where (asset => SelectedProductFamily.Equals (LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(asset.AssetDetail.AssetTypeName.Replace (" ", "_"))));
					if (familyAssetList != null) {
						FilteredListSource = new List<AssetListModel> (familyAssetList);
					}
					CurrentListSource = new ObservableCollection<AssetListModel> (FilteredListSource.Select (assetmodel => new AssetListModel(assetmodel)).ToList());
				}	
			}
		}

		//Updates the list based on newer data set 
		public void UpdateListSource ()
		{
			// Loading must come first so the filter runs on fresh data.
			SetAssetList ();
			ChangeListSource ();
		}

		//Gathers list of product family and Asset list from database. And forms a model to display the viewmodel
		public void SetAssetList ()
		{
			List<AssetListModel> filteredProductList = new List<AssetListModel> ();
			_assetList = transactionHandler.GetAssets ();
			_productFamilyList = transactionHandler.GetProductFamily ();
			if (_productFamilyList != null && _assetList != null) {
				// Pairs each product family with each asset and keeps the pairs whose
				// AssetTypeName values are equal. For example, families A and B with assets x(A)
				// and z(C) give one model (A, x), and z is dropped.
				filteredProductList =  new List<AssetListModel>(_productFamilyList.SelectMany (product => _assetList, (product, assetObj) => new{ product, assetObj }) 
					.Where (c => c.assetObj.AssetTypeName.Equals (c.product.AssetTypeName))
					.Select (c => new AssetListModel ( c.product,c.assetObj)));	
			}
			// An empty result leaves AllAssetList at its previous value instead of clearing it.
			if (filteredProductList.Count > 0) {
				AllAssetList = new List<AssetListModel> (filteredProductList);
			}
		}

		public void OnSearchTextChanged (Object sender, TextChangedEventArgs e)
		{
			// The search analytics event is sent only when the tap lock is acquired; the filtering
			// below runs on every text change.
			if (this.AcquireNonAwaitTapLock())
			{	
				sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.Search, AnalyticsEventConstants.EventLabelSearch);
			}			
			hasNoSearchData =  false;
			IsListVisible = true;
			var searchText = e.NewTextValue;
			if (searchText != null && searchText.Length > 0) {
				// Case-insensitive substring match on AssetName, within the family-filtered list
				// only.
				List<AssetListModel> searchList = (FilteredListSource != null && FilteredListSource.Count > 0) ? FilteredListSource.Where (x => x.AssetDetail.AssetName.ToLower ().Contains (searchText.ToLower ())).ToList () : null;
				if (searchList != null && searchList.Count > 0) {
					AddRangeToCollection( CurrentListSource, searchList.ToList());
				} else {
					// No match hides the list and leaves CurrentListSource as it was.
					hasNoSearchData = true;
					IsListVisible = false;
				}
			} else if (FilteredListSource != null) {
				AddRangeToCollection (CurrentListSource, FilteredListSource.ToList());
			}
		}

		public List<string> GetCurrentProductFamilyList ()
		{
			if (_assetList == null) {
				_assetList = transactionHandler.GetAssets ();
			}
			// Family names come from distinct asset type names, not from the product family table.
			return _assetList.Select (x => x.AssetTypeName).Distinct ().ToList ();
		}

      
		/// <summary>
		/// Rewrites the collection in place to match searchList. Position i is updated when its
		/// ImageSource matches; otherwise a copy is inserted there. Trailing items are then
		/// removed. For example, images [P,Q,R] with search [Q,S] become [Q,P,Q,R], then
		/// [Q,S,P,Q,R], and are trimmed to [Q,S].
		/// </summary>
		private void AddRangeToCollection(ObservableCollection<AssetListModel> assetlistSource,List<AssetListModel> searchList){
			int  i = 0;
			foreach (var asset in searchList) {
				if (assetlistSource.Count> i && assetlistSource [i].ImageSource.Equals(asset.ImageSource))
				{
					assetlistSource [i++].Update (asset.CountLabelText, asset.ProductType,asset.AssetDetail);
				} else {
					assetlistSource.Insert (i++, new AssetListModel(asset));
			}
		}
			if(assetlistSource.Count > searchList.Count){ 
				for (var j = assetlistSource.Count - 1; j > searchList.Count - 1; j--) {
					assetlistSource.RemoveAt (j);
				}
			}
		}

		/// <summary>
		/// Category reported with this view model's analytics events, such as the search event.
		/// </summary>
		public override AnalyticsEventConstants.AnalyticsEventCategory getEventCategoryName(){
			return AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryAssetListing;
		}

	} // end class

} // end namespace
