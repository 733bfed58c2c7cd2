/*
 * Parses a customer-list response, checks its status and that the list has entries, then
 * upper-cases each customer name in place.
 */
using Newtonsoft.Json;
using System.Linq;

namespace LordeTia
{
	public static class CustomerListFactory
	{
		public static CustomerList getCustomerList(string json)
		{
			if (json == null) {
				throw new NullJsonResponseException (NullJsonResponseException.error);
			}
			CustomerList customerListResult = JsonConvert.DeserializeObject<CustomerList>(json);
			// The status is checked before the list is looked at, so a failed response gives
			// customerRetrievalError even when it has customers.
			if (customerListResult.status != (int)StatusCode.SUCCESSS) {
				throw new CustomerRetrievalUnsuccessfulException (CustomerRetrievalUnsuccessfulException.customerRetrievalError);
			}

			if (customerListResult.customer == null || customerListResult.customer.Count == 0){
				throw new CustomerRetrievalUnsuccessfulException (CustomerRetrievalUnsuccessfulException.customerEmptyError);
			}

			// ToList forces the lambda to run, so the names change on the existing objects. The
			// new list it returns is discarded.
			customerListResult.customer.Select(x => { 
				x.name = x.name.ToUpper();
				return x; 
			}).ToList();

			return customerListResult;

		}
	}
}
