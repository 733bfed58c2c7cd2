using System.ComponentModel;
using LordeTia.Language;

namespace LordeTia
{
	/// <summary>
	/// One row of the asset list: the asset, its family's product type and image, and the count
	/// text shown under its name.
	/// </summary>
	public class AssetListModel : INotifyPropertyChanged
	{
		Asset _assetDetail;
		ProductTypeEnum _productType;
		string _countLabelText;

		public AssetListModel (ProductFamily productFamily, Asset asset)
		{
			ImageSource = productFamily.ImageName_Black;
			_productType = productFamily.ProductType;
			_assetDetail = asset;
			_countLabelText = GetCountLabelText (_productType, asset.Count);
		}

		/// <summary>
		/// Copies the row; the copy shares the same Asset object.
		/// </summary>
		public AssetListModel (AssetListModel assetListModel)
		{
			ImageSource = assetListModel.ImageSource;
			_productType = assetListModel.ProductType;
			_assetDetail = assetListModel.AssetDetail;
			_countLabelText = assetListModel.CountLabelText;
		}

		public string ImageSource { get; private set; }

		public Asset AssetDetail {
			get { return _assetDetail; }
			set {
				_assetDetail = value;
				OnPropertyChanged ("AssetDetail");
			}
		}

		public ProductTypeEnum ProductType {
			get { return _productType; }
			set {
				_productType = value;
				OnPropertyChanged ("ProductType");
			}
		}

		public string CountLabelText {
			get { return _countLabelText; }
			set {
				_countLabelText = value;
				OnPropertyChanged ("CountLabelText");
			}
		}

		/// <summary>
		/// Load only machines count loads, the others count cycles; the text is followed by the
		/// count, e.g. "Cycle Count : 3". Some translations end in a separator and some do not, so
		/// the text is trimmed and one space put before the count.
		/// </summary>
		public static string GetCountLabelText (ProductTypeEnum productType, string count)
		{
			string countText = productType == ProductTypeEnum.LOADONLY ? AppLanguageResources.LoadCountText : AppLanguageResources.CycleCountText;
			return countText.Trim () + " " + count;
		}

		public void Update (string countLabelText, ProductTypeEnum productType, Asset assetDetail)
		{
			CountLabelText = countLabelText;
			ProductType = productType;
			AssetDetail = assetDetail;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged (string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
			}
		}
	}
}
