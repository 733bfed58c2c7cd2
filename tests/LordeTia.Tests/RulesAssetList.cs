/*
 * Rule tests for the asset list view model. Each test starts from cleared tables holding the
 * shipped product families and four assets, one of them of a type with no family, and drives the
 * model as the page does: through the family popup and the search box. Rows appear only for assets
 * whose type has a family, filtering narrows the list to one family, and search matches names
 * within it.
 */
using Xamarin.Forms;
using Xunit;

namespace LordeTia.Tests
{
	/// <summary>
	/// Tests in the Rules collection run one at a time because they share the rig's static services
	/// and database.
	/// </summary>
	[Collection("Rules")]
	public class RulesAssetList
	{
		readonly AssetListViewModel vm;

		public RulesAssetList()
		{
			// Init only sets up the rig once, and the database is shared, so the tables are
			// emptied here before each test.
			Rig.Init();
			var db = new DBTansactionHandler();
			db.ClearTable<Asset>();
			db.ClearTable<ProductFamily>();
			// The families come from the shipped resource, as after sign-in.
			FENNODEXController.getInstance().LoadProductFamilyDetails();
			// The third asset's type is not among the shipped families, so it must be left out of
			// the list.
			db.AddAssets(new List<Asset> {
				new Asset { AssetUID = "a1", AssetName = "Loader 7", AssetTypeName = "WHEEL LOADERS", Count = "2" },
				new Asset { AssetUID = "a2", AssetName = "Hauler 1", AssetTypeName = "OFF HIGHWAY TRUCKS", Count = "5" },
				new Asset { AssetUID = "a3", AssetName = "Dozer 9", AssetTypeName = "TRACK TYPE TRACTORS", Count = "1" },
				new Asset { AssetUID = "a4", AssetName = "Hauler 2", AssetTypeName = "OFF HIGHWAY TRUCKS", Count = "0" },
			});
			vm = new AssetListViewModel(new DBTansactionHandler());
			vm.UpdateListSource();
		}

		string[] Shown()
		{
			// Returns the asset names in the order the model lists them.
			return vm.CurrentListSource.Select(m => m.AssetDetail.AssetName).ToArray();
		}

		void Filter(string typeName)
		{
			// As the page does: the popup lists the assets' families and hands back the shown name.
			var popup = new PopupViewModel(vm.GetCurrentProductFamilyList());
			// The popup items carry the asset type as AssociatedObject and a display Name. The
			// model filters by the display name, so the name is looked up from the type; "ALL" is
			// one of the entries.
			vm.SelectedProductFamily = popup.PopupListSource.First(p => typeName.Equals(p.AssociatedObject)).Name;
			vm.ChangeListSource();
		}

		void Search(string text)
		{
			vm.OnSearchTextChanged(null, new TextChangedEventArgs(null, text));
		}

		[Fact]
		public void ShippedFamiliesMakeOnlyTheLoadersLoadOnly()
		{
			var families = new DBTansactionHandler().GetProductFamily();
			// There are six shipped families, and only the excavators and the wheel loaders among
			// them are load-only.
			Assert.Equal(6, families.Count);
			Assert.Equal(new[] { "HYDRAULIC EXCAVATOR", "WHEEL LOADERS" },
				families.Where(f => f.ProductType == ProductTypeEnum.LOADONLY).Select(f => f.AssetTypeName).OrderBy(n => n));
		}

		[Fact]
		public void AssetsWithoutAFamilyAreDroppedAndRowsTakeTheFamilyType()
		{
			Assert.Equal(new[] { "Hauler 1", "Hauler 2", "Loader 7" }, Shown().OrderBy(n => n));
			var loader = vm.CurrentListSource.Single(m => m.AssetDetail.AssetUID == "a1");
			Assert.Equal(ProductTypeEnum.LOADONLY, loader.ProductType);
			Assert.Equal("wheel_loaders_black.png", loader.ImageSource);
			Assert.Equal(ProductTypeEnum.LOADANDDUMP, vm.CurrentListSource.Single(m => m.AssetDetail.AssetUID == "a2").ProductType);
		}

		[Fact]
		public void FilterByFamilyThenAllAgain()
		{
			Filter("OFF HIGHWAY TRUCKS");
			Assert.Equal(new[] { "Hauler 1", "Hauler 2" }, Shown());
			Filter("ALL");
			// "ALL" brings back the three assets that have a family, so the dozer is still left
			// out.
			Assert.Equal(3, Shown().Length);
		}

		[Fact]
		public void SearchMatchesNameIgnoringCaseWithinTheFamily()
		{
			Filter("OFF HIGHWAY TRUCKS");
			Search("hAULER 2");
			Assert.Equal(new[] { "Hauler 2" }, Shown());
			// A match clears the no-results flag.
			Assert.False(vm.hasNoSearchData);
			Search("");
			Assert.Equal(new[] { "Hauler 1", "Hauler 2" }, Shown());
		}

		[Fact]
		public void SearchWithNoMatchShowsNoResults()
		{
			Filter("OFF HIGHWAY TRUCKS");
			Search("loader");   // an asset of another family
			Assert.True(vm.hasNoSearchData);
			Assert.False(vm.IsListVisible);
			Search("1");
			Assert.False(vm.hasNoSearchData);
			Assert.True(vm.IsListVisible);

			// Nothing loaded yet: clearing the search leaves the list empty.
			var empty = new AssetListViewModel(new DBTansactionHandler());
			// This model was never filled by UpdateListSource, so clearing the search has nothing
			// to restore.
			empty.OnSearchTextChanged(null, new TextChangedEventArgs("x", ""));
			Assert.Empty(empty.CurrentListSource);
		}
	}
}
