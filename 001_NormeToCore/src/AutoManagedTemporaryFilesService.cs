/*
 * Keeps reference-counted records of temporary files, keyed by token id, whose data comes lazily
 * from a callback and is written to the underlying temporary file store only when a URI is first
 * requested. CreateTemporaryFile registers a record with a count of one. RetainTemporaryFile adds
 * a reference; ReleaseTemporaryFile removes one, and at zero it drops the record and deletes any
 * stored data. DeleteFileDataUntilNextUse purges stored data for unguarded records but keeps the
 * records, so the next GetUriForTemporaryFile reloads through the callback.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Threading.Tasks;

    
    ///<summary>
    /// Temporary File Manager for storing file data in a temporary storage location on the device.
    /// Reference counting, auto handling of deleting unused files and pull data from return object to the temporary storage facility.
    ///</summary>
    public class AutoManagedTemporaryFilesService : IAutoManagedTemporaryFilesService
    {
	    
		/// <summary>
		/// Underlying store that holds the actual bytes; this class only keeps its tokens.
		/// </summary>
		private readonly ITemporaryFilesService temporaryFilesService;

        ///<summary> Dictionary for the tracking of the Temporary File Objects by token id.</summary>
		private readonly IDictionary<string, TemporaryFile> files = new Dictionary<string, TemporaryFile>();

        ///<summary>
        /// Constructor for the AutoManagedTemporary File Service
        ///</summary>
		public AutoManagedTemporaryFilesService(ITemporaryFilesService temporaryFilesService)
		{
			this.temporaryFilesService = temporaryFilesService;
		}

        public AutoManagedFileToken CreateTemporaryFile(Func<Task<FileDescriptor>> loadFileDataCallback)
		{
			var temporaryFile = new TemporaryFile(loadFileDataCallback);

			// Indexer assignment replaces any record already stored under the same id.
			this.files[temporaryFile.Token.Id] = temporaryFile;

			return temporaryFile.Token;
		}

        public AutoManagedFileToken RetainTemporaryFile(string automanagedFileTokenId)
        {
            TemporaryFile file;
            // Unknown ids yield null instead of throwing, so callers must check the result.
            if (!this.files.TryGetValue(automanagedFileTokenId, out file))
                return null;

            file.ReferenceCounter += 1;

            return file.Token;
        }

        public bool WillReloadDataForTemporaryFile(AutoManagedFileToken automanagedFileToken)
        {
            TemporaryFile file;
            if (!this.files.TryGetValue(automanagedFileToken.Id, out file))
                return false;

            // A null store token means the data was never loaded or was purged, so the next URI
            // request runs the callback again.
            return file.TemporaryFileToken == null;
        }

        public async Task<Uri> GetUriForTemporaryFile(AutoManagedFileToken automanagedFileToken)
		{
			TemporaryFile file;
			if (!this.files.TryGetValue(automanagedFileToken.Id, out file))
				return null;

			// The store token stays null until the callback's data has been written, so loading
			// must come before the lookup.
			await this.LoadFileDataForTemporaryFileIfNeeded(file);

			return await this.temporaryFilesService.GetUriForTemporaryFile(file.TemporaryFileToken);
		}

        public async Task ReleaseTemporaryFile(AutoManagedFileToken automanagedFileToken)
		{
			TemporaryFile file;
			if (!this.files.TryGetValue(automanagedFileToken.Id, out file))
				return;

			file.ReferenceCounter -= 1;

			// Removal happens only at exactly zero: after create (1), retain (2) and two releases,
			// the count is 0. A later release finds no record and returns.
			if (file.ReferenceCounter == 0)
			{
				this.files.Remove(automanagedFileToken.Id);

				// If the data was never loaded, nothing exists in the store to delete.
				if (file.TemporaryFileToken != null)
					await this.temporaryFilesService.DeleteTemporaryFile(file.TemporaryFileToken);
			}
		}

        public void GuardTemporaryFileAgainstDeletion(AutoManagedFileToken automanagedFileToken)
		{
			TemporaryFile file;
			if (!this.files.TryGetValue(automanagedFileToken.Id, out file))
				return;

            // The guard affects only DeleteFileDataUntilNextUse, and ReleaseTemporaryFile still
            // deletes guarded data.
            file.DeletionGuard = true;
		}

        public void ResetTemporaryFileDeletionGuard(AutoManagedFileToken automanagedFileToken)
        {
            TemporaryFile file;
            if (!this.files.TryGetValue(automanagedFileToken.Id, out file))
                return;

            file.DeletionGuard= false;
        }

        public async Task DeleteFileDataUntilNextUse()
        {
            var temporaryFileTokens = new List<TemporaryFileToken>();

            // Tokens are collected and cleared first and deleted after the loop, so no await
            // happens while the dictionary is being enumerated.
            foreach (var file in files.Values)
            {
                if (file.TemporaryFileToken != null && !file.DeletionGuard)
                {
                    temporaryFileTokens.Add(file.TemporaryFileToken);

                    // Clearing the token makes this record reload its data on its next URI
                    // request.
                    file.TemporaryFileToken = null;
                }
            }


            foreach (var temporaryFileToken in temporaryFileTokens)
            {
                await this.temporaryFilesService.DeleteTemporaryFile(temporaryFileToken);
            }
        }

		private async Task LoadFileDataForTemporaryFileIfNeeded(TemporaryFile file)
		{
            if (file.TemporaryFileToken != null)
				return;

			var fileDescriptor = await file.LoadFileDataCallback();

			// The bytes are fully buffered before the store call, and disposing the descriptor
			// afterwards releases its stream.
			using (fileDescriptor)
			{
				var fileData = await this.LoadDataFromStream(fileDescriptor.InputStream);

				file.TemporaryFileToken = await this.temporaryFilesService.CreateTemporaryFile(fileData, fileDescriptor.Extension);
			}
		}

		private async Task<byte[]> LoadDataFromStream(Stream inputStream)
		{
			// ToArray copies the whole buffer whatever its Position, while other streams are
			// copied only from their current position.
			if (inputStream is MemoryStream)
				return (inputStream as MemoryStream).ToArray();

			var memoryStream = new MemoryStream();
			await inputStream.CopyToAsync(memoryStream);

			return memoryStream.ToArray();
		}
        
#region Inner Classes
        /// <summary>
        /// Object Model of a managed temporary file and its reference count.
        /// </summary>
		private class TemporaryFile
		{
			public TemporaryFile(Func<Task<FileDescriptor>> loadFileDataCallback)
			{
				this.Token = new AutoManagedFileToken();
				this.LoadFileDataCallback = loadFileDataCallback;
				// Starts at one because the creator holds the first reference, so a single release
				// with no retain removes the record.
				this.ReferenceCounter = 1;
			}

            public AutoManagedFileToken Token { get; private set; }

            public TemporaryFileToken TemporaryFileToken { get; set; }

            public Func<Task<FileDescriptor>> LoadFileDataCallback { get; private set; }

            public int ReferenceCounter { get; set; }

            public bool DeletionGuard { get; set; }
        }
        #endregion
    }
}
