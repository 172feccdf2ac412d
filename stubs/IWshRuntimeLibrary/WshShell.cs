// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which does not exist
// off Windows. It holds only what beltalin.CreateStartupFolderShortcut calls. A shortcut is
// saved as plain "Name=value" lines, which the Shell32 stand-in reads back.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string _pathLink;

        public WshShortcut(string pathLink)
        {
            _pathLink = pathLink;
        }

        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            File.WriteAllLines(_pathLink, new[]
            {
                "TargetPath=" + TargetPath,
                "WorkingDirectory=" + WorkingDirectory,
                "Description=" + Description,
                "IconLocation=" + IconLocation
            });
        }
    }
}
