namespace NormeTo.Core
{
	/// <summary>
	/// Takes only a string URL and returns void, so no result tells whether the browser opened.
	/// </summary>
	public interface IExternalProgramService
	{
		/// <summary>
		/// Opens a given URL in the default browser.
		/// </summary>
		/// <param name="url">The URL to open</param>
		void OpenBrowser(string url);
	}
}
