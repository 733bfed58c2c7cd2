/*
 * Exception type for failures to retrieve an access token, extending FENNODEXOperatorAppException
 * with the usual three constructors.
 */
using System;

namespace LordeTia
{
	public class AccessTokenRetrievalException : FENNODEXOperatorAppException
	{
		public AccessTokenRetrievalException() : base() {
		}
		
		public AccessTokenRetrievalException(string message)  : base(message) {
		}
		
		public AccessTokenRetrievalException(string message, Exception inner) : base(message, inner) {
		}
	}
}
