/*
 * Product family record, read from JSON and stored in SQLite. It maps an asset type name to two
 * image names and to a load-only or load-and-dump product type.
 */
using Newtonsoft.Json;

namespace LordeTia
{
	public class ProductFamily
	{
		
	
		public string AssetTypeName { get; set; }

		public string ImageName_Black { get; set; }

		public string ImageName_Yellow { get; set; }

		/// <summary>
		/// The getter returns the enum's integer. The setter maps only the LOADONLY value to
		/// LOADONLY, and any other integer becomes LOADANDDUMP.
		/// </summary>
		public int AssetType { 
			get { return (int)ProductType; } 
			set { 
				if(value == (int)ProductTypeEnum.LOADONLY)
				{
					ProductType = ProductTypeEnum.LOADONLY;
				}
				else
				{
					ProductType = ProductTypeEnum.LOADANDDUMP;
				}
			} 
		}

		public ProductTypeEnum ProductType { get; set; }
	}
}
