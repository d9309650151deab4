using System;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using DDBAC.Net.Services;
using QuasaDex.Data;


namespace NormeTo.Core
{
	/// <summary>
	/// This exception is raised when none of the known account synchronization ways produced the
	/// appropriate account for the the account number. Check the exception message for more details.
	/// </summary>
	public class NoSuitableAccountException : Exception
	{
		public NoSuitableAccountException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// This exception is raised if the app got terminated while the TAN challange is ongoing.
	/// </summary>
	public class AppTerminatedDuringTanChallengeException : Exception
	{
		/// <summary>
		/// This carries no message or inner exception, so callers can tell what happened only from
		/// the type.
		/// </summary>
		public AppTerminatedDuringTanChallengeException()
		{
		}
	}


	/// <summary>
	/// This exception is raised if there is no TAN challange.
	/// This however is unusual case, because each challange response
	/// failed.
	/// </summary>
	public class ChallengeResponseCancelledException : Exception
	{
		public ChallengeResponseCancelledException()
		{
		}
	}

	/// <summary>
	/// This exception is raised if the TAN challange is skipped.
	/// </summary>
	public class ChallengeResponseSuspendedException : Exception
	{
		public ChallengeResponseSuspendedException()
		{
		}
	}

	/// <summary>
	/// This exception is raised if we are trying to create backed account without profile DRAVAVAN contact or we are trying to
	/// create backed account twice, that is, we are trying to create backed account when it is already there.
	/// </summary>
	public class NoDravavanContactException : Exception
	{
		public NoDravavanContactException()
		{
		}
	}

	/// <summary>
	/// This exception is raised if we are unable to find TAN method for bank user account that is registered in FinTS 9
	/// </summary>
	public class InvalidTanMethodException : Exception
	{
		public InvalidTanMethodException()
		{
		}

		/// <summary>
		/// The message overloads let a caller say which TAN method was looked up and, through the
		/// inner exception, why it failed.
		/// </summary>
		public InvalidTanMethodException(string message)
			: base(message)
		{
		}

		public InvalidTanMethodException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
	/// <summary>
	/// This exception is raised in case qr code for a new webservice was scanned
	/// </summary>
	public class WebserviceChangedByQrCodeException : Exception
	{
		/// <summary>
		/// The private setter leaves the constructor as the only place that assigns the URL.
		/// </summary>
		public string NewUrl { get; private set; }

		/// <summary>
		/// Sets no message of its own. NewUrl is the URL that is already stored as the service URL
		/// when the QR-code parser throws this, so catching it means the change has taken effect.
		/// </summary>
		public WebserviceChangedByQrCodeException(string newUrl)
		{
			NewUrl = newUrl;
		}
	}

}
