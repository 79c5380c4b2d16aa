/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: the one storage device. A
 * container is a real folder <root>/<name>, made on open, where root is the folder that the
 * environment variable XNA_STORAGE names, else "storage" in the working folder; opening and
 * closing a container are printed.
 */
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        internal StorageDevice()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetEnvironmentVariable("XNA_STORAGE");
            string path = Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(root) ? "storage" : root, titleName));
            Directory.CreateDirectory(path);
            Host.Print("container opened: " + path);
            return new StorageContainer(path);
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public void Dispose()
        {
            Host.Print("container closed: " + Path);
        }
    }
}
