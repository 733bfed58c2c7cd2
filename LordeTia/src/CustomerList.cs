/*
 * JSON shapes for the customer-list response: a status code, a metadata message and a list of
 * customers with uid, name and type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace LordeTia
{
	public class CustomerList
	{
		/// <summary>
		/// CustomerListFactory checks this against StatusCode.SUCCESSS and throws on any other
		/// value.
		/// </summary>
		public int status { get; set; }

		
		public Metadata metadata { get; set; }

		public List<Customer> customer{ get; set; }

		public CustomerList ()
		{
		}
	}

	public class Metadata{ 
		
		public string msg { get; set; }
		public Metadata()
		{
		}
	}

	public class Customer{ 
		public string uid { get; set; }

		public string name { get; set; }

		public string type { get; set; }

		public Customer ()
		{
		}
	}
}
