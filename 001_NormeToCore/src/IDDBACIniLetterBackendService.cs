using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// The documented exceptions surface when the returned task is awaited.
	/// </summary>
	public interface IDDBACIniLetterBackendService
	{
		/// <exception cref="UnexpectedBackendException">Thrown if an unexpected error is returned by the backend.</exception>
		/// <exception cref="InvalidCredentialsException">Thrown if the entered Credentials are invalid.</exception>
		Task SendIniLetter(string recipient, string body);
	}
}
