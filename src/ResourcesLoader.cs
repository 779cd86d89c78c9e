using System.IO;
using System.Reflection;

namespace OnlineInstaller
{
    /// <summary>
    /// Writes the toolbar files embedded in the installer to the temp folder and records their
    /// paths in InstallSettings.Settings.
    /// </summary>
    public static class ResourcesLoader
    {
        public static void GetToolbarCheckFiles()
        {
            InstallSettings.Settings.ToolbarCheckDllFilePath = WriteResource("ToolbarRecord.dll", "ToolbarRecord.dll");
            // The same embedded ToolbarSetup.exe is written twice: as ToolbarCheck.exe here,
            // beside ToolbarRecord.dll, and as ToolbarSetup.exe by GetToolbarFile.
            InstallSettings.Settings.ToolbarCheckFilePath = WriteResource("ToolbarSetup.exe", "ToolbarCheck.exe");
        }

        public static void GetToolbarFile()
        {
            InstallSettings.Settings.ToolbarProgramFilePath = WriteResource("ToolbarSetup.exe", "ToolbarSetup.exe");
        }

        static string WriteResource(string resourceName, string fileName)
        {
            // File.Create overwrites any file already at this temp path. Resource names are looked
            // up with the "OnlineInstaller." prefix.
            string path = Path.Combine(Path.GetTempPath(), fileName);
            using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("OnlineInstaller." + resourceName))
            using (FileStream file = File.Create(path))
                resource.CopyTo(file);
            return path;
        }
    }
}
