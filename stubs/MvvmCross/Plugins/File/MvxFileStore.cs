// Stands in for MvvmCross 5 (MvvmCross.Plugins.File): file access under the app's base folder.
// Relative paths are taken under the base folder; absolute paths are used as they are.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MvvmCross.Plugins.File
{
    /// <summary>
    /// A subset: MvvmCross's IMvxFileStore also has text reads and writes, FolderExists,
    /// DeleteFolder, OpenRead and OpenWrite.
    /// </summary>
    public interface IMvxFileStore
    {
        bool Exists(string path);
        bool TryReadBinaryFile(string path, out byte[] contents);
        void WriteFile(string path, IEnumerable<byte> contents);
        void DeleteFile(string path);
        bool TryCopy(string from, string to, bool overwrite);
        bool TryMove(string from, string to, bool overwrite);
        void EnsureFolderExists(string folderPath);
        IEnumerable<string> GetFilesIn(string folderPath);
        string NativePath(string path);
    }

    public class MvxIoFileStore : IMvxFileStore
    {
        readonly string _basePath;

        public MvxIoFileStore(string basePath)
        {
            _basePath = basePath;
        }

        public string NativePath(string path) => Path.Combine(_basePath, path);

        public bool Exists(string path) => System.IO.File.Exists(NativePath(path));

        public bool TryReadBinaryFile(string path, out byte[] contents)
        {
            var fullPath = NativePath(path);
            if (!System.IO.File.Exists(fullPath))
            {
                contents = null;
                return false;
            }
            contents = System.IO.File.ReadAllBytes(fullPath);
            return true;
        }

        public void WriteFile(string path, IEnumerable<byte> contents)
        {
            var fullPath = NativePath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            System.IO.File.WriteAllBytes(fullPath, contents as byte[] ?? contents.ToArray());
        }

        public void DeleteFile(string path) => System.IO.File.Delete(NativePath(path));

        public bool TryCopy(string from, string to, bool overwrite)
        {
            var fullFrom = NativePath(from);
            var fullTo = NativePath(to);
            if (!System.IO.File.Exists(fullFrom) || (!overwrite && System.IO.File.Exists(fullTo)))
                return false;
            try
            {
                System.IO.File.Copy(fullFrom, fullTo, overwrite);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public bool TryMove(string from, string to, bool overwrite)
        {
            var fullFrom = NativePath(from);
            var fullTo = NativePath(to);
            if (!System.IO.File.Exists(fullFrom) || (!overwrite && System.IO.File.Exists(fullTo)))
                return false;
            // Only IOException gives false here, in TryMove and TryCopy alike; MvvmCross's
            // versions catch any exception, trace it as an error and return false, so an
            // UnauthorizedAccessException escapes only under this stub.
            try
            {
                System.IO.File.Move(fullFrom, fullTo, overwrite);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public void EnsureFolderExists(string folderPath) => Directory.CreateDirectory(NativePath(folderPath));

        public IEnumerable<string> GetFilesIn(string folderPath)
        {
            var fullPath = NativePath(folderPath);
            return Directory.Exists(fullPath) ? Directory.GetFiles(fullPath) : Enumerable.Empty<string>();
        }
    }
}
