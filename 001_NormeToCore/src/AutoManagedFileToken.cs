using System;

namespace NormeTo.Core
{
	/// <summary>
	/// Identifies a file of the AutoManagedTemporaryFilesService.
	/// </summary>
	public class AutoManagedFileToken
	{
		public AutoManagedFileToken()
		{
			// Every token gets a new random GUID string as its Id.
			Id = Guid.NewGuid().ToString();
		}

		public string Id { get; private set; }
	}
}
