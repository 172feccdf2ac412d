// Stand-in for the Windows Shell COM library (Shell32), which does not exist off Windows. It
// holds only what beltalin.GetShortcutTargetFile calls, and reads the shortcuts that the
// IWshRuntimeLibrary stand-in saves ("Name=value" lines).
using System.IO;

namespace Shell32
{
    public class Shell
    {
        public Folder NameSpace(string dir)
        {
            return new Folder(dir);
        }
    }

    public class Folder
    {
        private readonly string _dir;

        public Folder(string dir)
        {
            _dir = dir;
        }

        // null when the folder holds no file of that name.
        public FolderItem ParseName(string name)
        {
            string path = Path.Combine(_dir, name);
            return File.Exists(path) ? new FolderItem(path) : null;
        }
    }

    public class FolderItem
    {
        private readonly string _path;

        public FolderItem(string path)
        {
            _path = path;
        }

        public object GetLink
        {
            get { return new ShellLinkObject(_path); }
        }
    }

    public class ShellLinkObject
    {
        public ShellLinkObject(string pathLink)
        {
            Path = string.Empty;
            foreach (string line in File.ReadAllLines(pathLink))
            {
                if (line.StartsWith("TargetPath="))
                {
                    Path = line.Substring("TargetPath=".Length);
                }
            }
        }

        public string Path { get; private set; }
    }
}
