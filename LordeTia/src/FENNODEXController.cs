/*
 * Coordinates login, customer and asset retrieval, product-family loading and event caching. Each
 * public async call clears the shared errorMessage and hasNetworkFailed fields, awaits
 * App.fennodexAPIManager, stores what comes back through DBTansactionHandler or
 * UserDefaultsHandler, and returns a TaskResponseModel built from those fields. The
 * MessagingCenter subscription set up in the constructor can write to the same fields while a call
 * is awaiting. The constructor also hooks app resume to reset asset cycle counts, and event
 * generation to cache events.
 */
using System;
using Plugin.Connectivity.Abstractions;
using SQLite.Net.Attributes;
using LordeTia.Language;
using Xamarin.Forms;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reflection;
using System.IO;

namespace LordeTia
{
	public class FENNODEXController
	{
		/// <summary>
		/// Created on the first getInstance call. That call subscribes the handlers, so there is
		/// one set of subscriptions per instance.
		/// </summary>
		private static FENNODEXController fennodexController = null; 
		private DBTansactionHandler transactionHandler;
		private String errorMessage = null;
		private bool hasNetworkFailed = false;

		private FENNODEXController() {

			transactionHandler = new DBTansactionHandler ();
			/*
			 * When app is resumed from background, we need to make sure that event cycle counts are reset. 
			 * If there were events that were not synced, they would have been cached. So we need to reset the
			 * counts upon resume.
			 */
			App.OnResuming += ResetCycleCount;
			EventGenerator.getInstance ().OnEventGeneration += SyncEvents;

			// Any error message from the API manager is kept as is. The two network error codes
			// are swapped for localized text and mark the call as a network failure.
			MessagingCenter.Subscribe<RestService.VSSAPIManager, String>(this, StringConstants.errorTitle, (sender, values) => {
                errorMessage = values;
				if(values.Equals(NetworkTimeOutException.networkError)){
					errorMessage = AppLanguageResources.networkTimeOutMessage;
					hasNetworkFailed = true;
				}else if(values.Equals(NetworkUnAvailableException.networkError)){
					errorMessage = AppLanguageResources.networkUnavailableMessage;
					hasNetworkFailed = true;
				}
            });
		} 
			

		public static FENNODEXController getInstance() 
		{ 
			if (fennodexController == null) {

				fennodexController = new FENNODEXController (); 
				}
			return fennodexController;
		}

		public async Task<TaskResponseModel> login(string email, string password)
		{
			// Reset before the await so that only messages sent during this call affect the
			// result.
			hasNetworkFailed = false;
			errorMessage = null;
			bool isSuccess = false;
			UserDetail userDetails = await App.fennodexAPIManager.getUserDetails (email, password);

			if (userDetails != null) {
				// Clearing first leaves one user row, which GetUserDetail's First then returns.
				ClearIfUserDetailsExist ();
				transactionHandler.AddUserDetail (userDetails);
				isSuccess = true;
				errorMessage = null;
			} else
			{
				// A message received during the call wins. Invalid credentials is the fallback
				// only when nothing was reported.
				errorMessage = (hasNetworkFailed || errorMessage != null) ? errorMessage : AppLanguageResources.invalidLoginCredentialError;
			}
			return new TaskResponseModel(isSuccess,hasNetworkFailed,errorMessage);
		}

		public void ClearIfUserDetailsExist(){
			
			UserDetail userDetail = transactionHandler.GetUserDetail ();
			if (userDetail != null) {
				transactionHandler.ClearTable<UserDetail> ();
			}
		}

		/// <summary>
		/// GetAssets returns an empty list rather than null for an empty table, so the table is
		/// cleared whenever it can be read.
		/// </summary>
		public void ClearIfAssetDetailsExist(){

			List<Asset> assetList = transactionHandler.GetAssets ();
			if (assetList != null) {
				
				transactionHandler.ClearTable<Asset> ();
			}
		}

		public async Task<TaskResponseModel> getAssetList(string customerUid)
		{
			hasNetworkFailed = false;
			errorMessage = null;
			bool isSuccess = false;
			// The customer choice is saved and old assets are removed before the fetch. These
			// effects remain even when the fetch then fails.
			new UserDefaultsHandler ().setCustomerSelection (customerUid);
			AppStateTrackerProxy.onAccountSelected ();
			ClearIfAssetDetailsExist ();
			List<Asset> assetList = await App.fennodexAPIManager.getAssetList (customerUid);

			if (assetList != null) {
				try {
					assetList = CheckAssetListProductFamily (assetList);
					transactionHandler.AddAssets (assetList);
					AppStateTrackerProxy.onAssetRetrievalSuccessful ();
					isSuccess = true;
					errorMessage = null;
				} catch (System.Exception e) {
					// Exceptions from filtering or storing are absorbed here. isSuccess stays
					// false and the message stays as set so far.
					HandleExceptions (e, "Asset");
				}
			}
			return new TaskResponseModel(isSuccess,hasNetworkFailed,errorMessage);
		}

		/// <summary>
		/// Keeps only assets whose AssetTypeName matches a stored product family. Example: assets
		/// of types A and B with families A and C leave only the A asset. An empty family list
		/// drops every asset, and a null one (read failure) keeps them all. An asset whose type
		/// matches two families appears twice.
		/// </summary>
		private List<Asset> CheckAssetListProductFamily(List<Asset> assetList){

			List<ProductFamily> productFamilyList = transactionHandler.GetProductFamily();
			if (productFamilyList != null) {
				assetList =  assetList.SelectMany(
					            asset => productFamilyList, 
									(asset, product) => new { asset, product

					}).Where(c=> c.asset.AssetTypeName.Equals(c.product.AssetTypeName)).Select(c => c.asset).ToList();
			}

			return assetList;

		}
		/// <summary>
		/// Only "Asset" and "UserDetail" are handled. Any other name is ignored.
		/// </summary>
		public void CreateTable(string className)
		{
			switch(className)
			{
				case "Asset":
					transactionHandler.CreateTable<Asset> ();
					break;
				case "UserDetail":
					transactionHandler.CreateTable<UserDetail>();
					break;
			}
		}

		/// <summary>
		/// Only a TableNotCreated DatabaseException gets a reaction, by creating the named table.
		/// Everything else is dropped.
		/// </summary>
		private void HandleExceptions(System.Exception e, string className){

			if(e is DatabaseException && e.Message.Equals(DatabaseException.TableNotCreated)){
				CreateTable (className);
			}
		}
		public async Task<TaskResponseModel> getCustomerList()
		{
			hasNetworkFailed = false;
			errorMessage = null;
			bool isSuccess = false;
			CustomerList customerList = await App.fennodexAPIManager.getCustomerList ();

				if (customerList != null) { 
				// The whole customer list, status and metadata included, is stored as one JSON
				// string.
				new UserDefaultsHandler().setCustomerList(Newtonsoft.Json.JsonConvert.SerializeObject (customerList));
				errorMessage = null;
				isSuccess = true;
				AppStateTrackerProxy.onLoginAndCustomerRetrievalSuccessful ();
				}
			return new TaskResponseModel(isSuccess,hasNetworkFailed,errorMessage);
		}

		/// <summary>
		/// Seeds the product-family table from the embedded JSON resource, only when the table is
		/// empty or can't be read. A missing resource, bad JSON or a failed insert is ignored,
		/// leaving the table as it was.
		/// </summary>
		public void LoadProductFamilyDetails()
		{
			List<ProductFamily> productFamilyList = transactionHandler.GetProductFamily();
			if (productFamilyList == null || productFamilyList.Count == 0) {
				try{
				var assembly = typeof(FENNODEXController).GetTypeInfo().Assembly;
				String productFamilytext;
				using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(Constants.ProductFamilyJsonFile))) {
						productFamilytext = reader.ReadToEnd();
					}
					if (productFamilytext != null) {
						productFamilyList = ProductFamilyFactory.GetProductFamily (productFamilytext);
						if (productFamilyList != null && productFamilyList.Count > 0) {
							transactionHandler.AddProductFamilyDetail (productFamilyList);
						}	
				    }
				 }
				catch(Exception e)
				{
					
				}
			}
		}
		/// <summary>
		/// Runs on app resume. It sets every stored asset's Count back to "0" and ignores
		/// DatabaseException, for example a missing Asset table.
		/// </summary>
		private void ResetCycleCount(object sender, bool e)
		{
			try {
				List<Asset> assetList = transactionHandler.GetAssets ();
				transactionHandler.ResetAssetCycleCount (assetList);
			} catch (DatabaseException e1) {
		
			}
		}

		/// <summary>
		/// Only stores the generated event in the events table. Nothing is sent from here.
		/// </summary>
		private void SyncEvents(object sender, FENNODEXEventArgument eventArg)
		{
			transactionHandler.CacheEvent (eventArg.eventGenerated);
		}

	}
}
