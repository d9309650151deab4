using System;
using System.IO;

namespace NormeTo.Core
{
	/// <summary>
	/// The data of a file to be stored temporarily, and its file extension.
	/// </summary>
	public class FileDescriptor : IDisposable
	{
		/// <summary>
		/// Takes ownership of the stream, since Dispose closes it; a null stream is tolerated.
		/// </summary>
		public FileDescriptor(Stream inputStream, string extension)
		{
			InputStream = inputStream;
			Extension = extension;
		}

		public Stream InputStream { get; private set; }

		public string Extension { get; private set; }

		public void Dispose()
		{
			InputStream?.Dispose();
		}
	}
}
