/*
 * Defines the exception types the app raises for failed customer or asset retrieval, an
 * unavailable or timed-out network, an unsuccessful server response, a null JSON response and
 * database errors. Each type has the usual parameterless, message, and message-plus-inner
 * constructors. Most types also expose static message strings that callers pass in as the message.
 * ResponseUnsuccesfulException also carries an HTTP status code and a second message text.
 */
using System;
using System.Net;
using LordeTia.Language;

namespace LordeTia
{
	/// <summary>
	/// Every exception here derives from FENNODEXOperatorAppException, so one catch of that type
	/// handles them all.
	/// </summary>
	public class CustomerRetrievalUnsuccessfulException : FENNODEXOperatorAppException
	{
		#region Constructors

		public CustomerRetrievalUnsuccessfulException ()
		{
		}

		/// <summary>
		/// The getter reads AppLanguageResources on every access, so the text is not fixed when the
		/// type loads. No constructor uses it; a caller must pass it in as the message.
		/// </summary>
		public static String customerRetrievalError {
			get { return AppLanguageResources.customerRetrievalError; }
		}

		/// <summary>
		/// This is separate text for a retrieval that returned nothing, kept apart from
		/// customerRetrievalError, which covers a failed retrieval.
		/// </summary>
		public static String customerEmptyError {
			get { return AppLanguageResources.customerEmptyError; }
		}

		public CustomerRetrievalUnsuccessfulException (string message)
			: base (message)
		{
		}

		public CustomerRetrievalUnsuccessfulException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}

	public class NetworkUnAvailableException : FENNODEXOperatorAppException
	{
		#region Constructors

		public NetworkUnAvailableException ()
		{
		}

		/// <summary>
		/// NetworkTimeOutException also has a static networkError, backed by a different resource,
		/// so the text you get depends on which class name qualifies it.
		/// </summary>
		public static String networkError {
			get { return AppLanguageResources.networkUnavailableMessage; }
		}

		public NetworkUnAvailableException (string message)
			: base (message)
		{
		}

		public NetworkUnAvailableException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}

	public class NetworkTimeOutException : FENNODEXOperatorAppException
	{
		#region Constructors

		public NetworkTimeOutException ()
		{
		}

		public static String networkError {
			get { return AppLanguageResources.networkTimeOutMessage; }
		}

		public NetworkTimeOutException (string message)
			: base (message)
		{
		}

		public NetworkTimeOutException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}

	public class ResponseUnsuccesfulException : FENNODEXOperatorAppException
	{
		#region Constructors

		public ResponseUnsuccesfulException ()
		{
		}

		public static String exceptionString {
			get { return AppLanguageResources.exceptionString; }
		}

		/// <summary>
		/// Only the three-argument constructor sets this field; after any other constructor it
		/// stays null.
		/// </summary>
		public string exceptionMessage;

		/// <summary>
		/// After the other constructors this keeps the enum default of 0.
		/// </summary>
		public HttpStatusCode statusCode;

		public ResponseUnsuccesfulException (string message)
			: base (message)
		{
		}

		/// <summary>
		/// The message goes to the base Message while exceptionMessage is stored on its own, so the
		/// two texts can differ.
		/// </summary>
		public ResponseUnsuccesfulException (string message, HttpStatusCode code, string exceptionMessage)
			: base (message)
		{
			statusCode = code;
			this.exceptionMessage = exceptionMessage;
		}

		public ResponseUnsuccesfulException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}

	public class NullJsonResponseException : FENNODEXOperatorAppException
	{
		#region Constructors

		/// <summary>
		/// This is a fixed literal, unlike the resource-backed message properties on the other
		/// classes here.
		/// </summary>
		public static readonly string error = "null Json Response";

		public NullJsonResponseException ()
		{
		}

		public NullJsonResponseException (string message)
			: base (message)
		{
		}

		public NullJsonResponseException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}

	public class AssetRetrievalUnsuccessfulException : FENNODEXOperatorAppException
	{
		#region Constructors

		public AssetRetrievalUnsuccessfulException ()
		{
		}

		public static String assetListEmptyError {
			get { return AppLanguageResources.assetListEmptyError; }
		}

		public AssetRetrievalUnsuccessfulException (string message)
			: base (message)
		{
		}

		public AssetRetrievalUnsuccessfulException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}

	public class DatabaseException : FENNODEXOperatorAppException
	{
		/// <summary>
		/// Callers pass these fixed literals as the message; the constructors never apply them on
		/// their own.
		/// </summary>
		public static readonly string TableNotCreated = "No such table created";
		public static readonly string NullInsertion = "Trying to insert Null Value";

		#region Constructors

		public DatabaseException ()
		{
		}

		public DatabaseException (string message)
			: base (message)
		{
		}

		public DatabaseException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}
}
