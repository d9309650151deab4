using MvvmCross.Plugins.File;
using System;
using System.Linq;
using System.Threading.Tasks;
using QuasaDex.Misc.Core.ExtensionMethods;

namespace NormeTo.Core
{
	public class TemporaryFilesService : ITemporaryFilesService
	{
		const string TEMPORARY_FILES_FOLDER = ".tmp";

		readonly IMvxFileStore _fileStore;

		public TemporaryFilesService (IMvxFileStore fileStore)
		{
			_fileStore = fileStore;

			// Ensure that temp folder is created (and thus existing)
			_fileStore.EnsureFolderExists (TEMPORARY_FILES_FOLDER);
		}

		public Task<TemporaryFileToken> CreateTemporaryFile (byte[] fileData, string fileExtension = null)
		{
			return Task.Run (() =>
			{
				var token = new TemporaryFileToken (fileExtension);
				var filePath = _PathForTemporaryFile (token);
				_fileStore.WriteFile (filePath, fileData);
				return token;
			});
		}

		public Task<TemporaryFileToken> CreateTemporaryFile (Uri fileUri)
		{
			return Task.Run (() =>
			{
				byte[] fileData;
				if (fileUri.IsFile && _fileStore.TryReadBinaryFile (Uri.UnescapeDataString (fileUri.AbsolutePath), out fileData))
				{
					var token = new TemporaryFileToken (_GetFileExtensionFromUri (fileUri));
					var filePath = _PathForTemporaryFile (token);
					_fileStore.WriteFile (filePath, fileData);
					return token;
				}
				throw new Exception ("Cannot create temporary file for non-existant file Uri: " + fileUri);
			});
		}

		public Task<Uri> GetUriForTemporaryFile (TemporaryFileToken fileToken)
		{
			return Task.Run (() =>
			{
				var filePath = _PathForTemporaryFile (fileToken);
				return _fileStore.Exists (filePath)
					? new Uri (_fileStore.NativePath (filePath), UriKind.Absolute)
					: null;
			});
		}

		public Task DeleteTemporaryFile (TemporaryFileToken fileToken)
		{
			return Task.Run (() =>
			{
				var filePath = _PathForTemporaryFile (fileToken);
				if (_fileStore.Exists (filePath))
					_fileStore.DeleteFile (filePath);
			});
		}

		public Task CleanupTemporaryFiles ()
		{
			return Task.Run (() =>
			{
				foreach (var filePath in _fileStore.GetFilesIn(TEMPORARY_FILES_FOLDER))
					_fileStore.DeleteFile (filePath);
			});
		}

		string _GetFileExtensionFromUri (Uri mediaFileUri)
		{
			string mediaFileExtension = null;
			var urlFileName = mediaFileUri.GetPaths ().LastOrDefault ();
			if (urlFileName != null)
			{
				var dotIndex = urlFileName.LastIndexOf ('.');
				if (dotIndex != -1)
					mediaFileExtension = urlFileName.Substring (dotIndex+1);
			}
			return mediaFileExtension;
		}

		string _PathForTemporaryFile (TemporaryFileToken fileToken)
		{
			return fileToken.FileExtension != null
				? string.Format ("{0}/{1}.{2}", TEMPORARY_FILES_FOLDER, fileToken.FileId, fileToken.FileExtension)
				: string.Format ("{0}/{1}", TEMPORARY_FILES_FOLDER, fileToken.FileId);
		}
	}
}
