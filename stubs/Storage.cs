// Stand-in for Microsoft.Xna.Framework.Storage, the console's storage device. A container is a real
// folder <root>/<name>; <root> is the XNA_STORAGE_ROOT environment variable, or a folder under the
// user's local application data when it is unset.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public const string RootVariable = "XNA_STORAGE_ROOT";

        readonly string root;

        public StorageDevice()
        {
            root = Environment.GetEnvironmentVariable(RootVariable);
            if (string.IsNullOrEmpty(root))
                root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "XnaStorage");
        }

        /// <summary>
        /// Connected while its root folder exists or can be made.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                try
                {
                    return Directory.CreateDirectory(root).Exists;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(root, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        readonly string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }

        /// <summary>
        /// The folder holds no open handle, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
