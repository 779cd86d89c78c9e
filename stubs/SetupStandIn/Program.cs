// Stand-in for the third-party programs that the installer runs: the toolbar check program, the
// toolbar installers (Ask, embedded; Yandex, downloaded), the program's and the archiver's
// installers, and the installed program itself.
//
// - "/tb=HET" alone: the toolbar check. Exits -1 when the record that the toolbar install leaves
//   exists, else 0 (the check itself is in ToolbarRecord.dll, which must lie beside it).
// - "/toolbar=..." among the options: installs the toolbar, that is, writes the record, with the
//   options it was given, to ToolbarStandIn/toolbar.txt in the user's application-data folder.
// - "/DIR=folder" (with "/GROUP=group"): a silent install. Creates the folder, puts its payload
//   there (a copy of itself as the installed program, under PayloadFileName) and writes what it
//   was asked to install.log in that folder.
// - No arguments: the installed program. Records that it was started in started.log beside it.
using System;
using System.IO;
using System.Linq;

namespace SetupStandIn
{
    static class Program
    {
        /// <summary>The installed program's file name, as the settings' RunProgramFileName.</summary>
        const string PayloadFileName = "VideoConverter.exe";

        static int Main(string[] args)
        {
            string self = typeof(Program).Assembly.Location;

            if (args.Length == 0)
            {
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "started.log"), "started " + DateTime.Now.ToString("s") + Environment.NewLine);
                return 0;
            }

            if (args.Length == 1 && args[0] == "/tb=HET")
                return Check();

            if (args.Any(a => a.StartsWith("/toolbar=")))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(RecordPath()));
                File.WriteAllText(RecordPath(), string.Join(" ", args) + Environment.NewLine);
                return 0;
            }

            string folder = Option(args, "/DIR=");
            if (folder == null)
                return 1;
            Directory.CreateDirectory(folder);
            File.Copy(self, Path.Combine(folder, PayloadFileName), true);
            File.WriteAllText(Path.Combine(folder, "install.log"), "DIR=" + folder + Environment.NewLine + "GROUP=" + Option(args, "/GROUP=") + Environment.NewLine);
            return 0;
        }

        static int Check()
        {
            return ToolbarRecord.ToolbarCheck.Run(RecordPath());
        }

        static string RecordPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ToolbarStandIn", "toolbar.txt");
        }

        static string Option(string[] args, string name)
        {
            string arg = args.FirstOrDefault(a => a.StartsWith(name, StringComparison.OrdinalIgnoreCase));
            return arg == null ? null : arg.Substring(name.Length).Trim('"');
        }
    }
}
