/*
 * Manages temporary files through tokens: a file is created from a callback that loads its data,
 * retained and released by token, resolved to a Uri, and guarded against deletion or reset from
 * that guard.
 */
namespace NormeTo.Core
{
	using System;
	using System.Threading.Tasks;
	
	public interface IAutoManagedTemporaryFilesService
	{
		AutoManagedFileToken CreateTemporaryFile(Func<Task<FileDescriptor>> loadFileDataCallback);

		AutoManagedFileToken RetainTemporaryFile(string automanagedFileTokenId);

		Task ReleaseTemporaryFile(AutoManagedFileToken automanagedFileToken);

		bool WillReloadDataForTemporaryFile(AutoManagedFileToken automanagedFileToken);

		Task<Uri> GetUriForTemporaryFile(AutoManagedFileToken automanagedFileToken);

		void GuardTemporaryFileAgainstDeletion(AutoManagedFileToken automanagedFileToken);

		void ResetTemporaryFileDeletionGuard(AutoManagedFileToken automanagedFileToken);

		Task DeleteFileDataUntilNextUse();
	}
}
