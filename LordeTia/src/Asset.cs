/*
 * Asset record, used both as a SQLite row keyed by AssetUID and as the JSON shape of an asset-list
 * response; all fields are kept as strings, including the counts.
 */
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace LordeTia
{
	public class Asset
	{
		/// <summary>
		/// AssetUID is the key that getAssetByUID, UpdateAsset and UpdateAll use to find a row.
		/// </summary>
		[PrimaryKey]
		public string AssetUID { get; set; }

		public string AssetName { get; set; }

		public string SerialNumber { get; set; }

		public string MakeCode { get; set; }

		public string Model { get; set; }

		public string AssetTypeName { get; set; }

		/// <summary>
		/// The JSON field TargetCycleCount is read into this property.
		/// </summary>
		[JsonProperty(PropertyName= "TargetCycleCount")]
		public string TargetCount { get; set; }

		public string Count {get; set;}

		public Asset ()
		{
		}
	}
}
