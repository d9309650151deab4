namespace NormeTo.Core
{
	using System;
	using System.Threading.Tasks;

	/// <summary>
	/// AcceptCurrentToS takes the int returned as Item2 of GetCurrentToS; tokens from
	/// AddNavigationToken are checked by GetAndClearNavigationToken.
	/// </summary>
	public interface ICashToSService
	{
		/// <summary>
		/// Gets the current to s.
		/// </summary>
		Task<Tuple<InfoText, int>> GetCurrentToS();

		/// <summary>
		/// Determines whether this instance has accepted current to s.
		/// </summary>
		Task<bool> HasAcceptedCurrentToS();

		/// <summary>
		/// Accept current ToS with specified version.
		/// </summary>
		Task AcceptCurrentToS(int version);

		/// <summary>
		/// Adds the navigation token.
		/// </summary>
		string AddNavigationToken();

		/// <summary>
		/// Gets and clears the navigation token if it is valid.
		/// </summary>
		bool GetAndClearNavigationToken(string token);
	}
}
