using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OnlineInstaller;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OnlineInstaller.Tests
{
    /// <summary>
    /// Runs the installer as the start command does: the web stand-in on the settings' port,
    /// http_proxy pointing at it, the Windows API stand-in reading the registry sample.
    /// </summary>
    static class Env
    {
        public const int Port = 18080;
        public static readonly string Root;

        static Env()
        {
            // The walk goes up from the bin folder to the solution. Without a solution file above
            // it, dir ends as null and this type initializer fails.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "OnlineInstaller.sln")))
                dir = Path.GetDirectoryName(dir);
            Root = dir;
            Environment.SetEnvironmentVariable("WINAPI_REGISTRY", Path.Combine(Root, "stubs", "registry.txt"));
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
        }

        public static string TempDir()
        {
            // Each call makes a new, unique folder, and nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "installer-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Lines "address country"; files served from the folder.</summary>
        public static Process StartWeb(string geoTable, string folder = null)
        {
            string table = Path.Combine(TempDir(), "geo.txt");
            File.WriteAllText(table, geoTable);
            var p = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\" \"{3}\"",
                Path.Combine(Root, "stubs", "WebStandIn", "bin", "Debug", "net48", "WebStandIn.exe"), Port, table, folder ?? TempDir()))
                { UseShellExecute = false, RedirectStandardOutput = true });
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                try { new TcpClient("127.0.0.1", Port).Close(); return p; } catch (SocketException) { }
            throw new Exception("the web stand-in did not start");
        }

        /// <summary>A folder served as the settings' download links: the stand-in installers.</summary>
        public static string Downloads()
        {
            string www = TempDir();
            Directory.CreateDirectory(Path.Combine(www, "files"));
            foreach (string name in new[] { "VideoConverterSetup", "ZipArchiverSetup", "YandexToolbarSetup" })
                File.Copy(Path.Combine(Root, "stubs", "SetupStandIn", "bin", "Debug", "net48", "SetupStandIn.exe"), Path.Combine(www, "files", name + ".exe"));
            return www;
        }

        public static void Stop(Process p)
        {
            p.Kill();
            p.WaitForExit();
        }
    }

    /// <summary>
    /// A wizard run with the web stand-in answering the country and serving the downloads, in a
    /// folder of its own (the working folder and the application-data folder of the toolbar record).
    /// </summary>
    public abstract class WizardTest : IDisposable
    {
        protected readonly Process Web;
        protected readonly StringWriter Log = new StringWriter();
        protected readonly string Work = Env.TempDir();

        protected WizardTest(string country = "us")
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // The working folder makes relative install folders such as "Zip Archiver" land in
            // Work.
            Environment.CurrentDirectory = Work;
            // On Mono the application-data folder follows XDG_CONFIG_HOME, so the toolbar record
            // lands under Work/config.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Work, "config"));
            Web = Env.StartWeb("127.0.0.1 " + country + "\n", Env.Downloads());
        }

        protected string ToolbarRecord
        {
            get { return Path.Combine(Work, "config", "ToolbarStandIn", "toolbar.txt"); }
        }

        /// <summary>Page 1's Next, and the toolbar check that it runs for the Ask offer.</summary>
        protected void NextFromPageOne(MainForm form)
        {
            Ui.Click(Ui.Page(form, 1), "_nextButton");
            // This waits because the toolbar check runs before page 2 shows.
            Ui.Pump(() => Ui.Page(form, 2).Visible);
        }

        /// <summary>From page 1 to the toolbar offer, the archiver chosen or not.</summary>
        protected MainForm ToToolbarOffer(bool archiver)
        {
            MainForm form = Ui.Start(Log);
            NextFromPageOne(form);
            Ui.Click(Ui.Page(form, 2), "_nextButton");
            if (!archiver)
                Ui.Click(Ui.Page(form, 3), "_archiverInstallationButton");
            Ui.Click(Ui.Page(form, 3), "_nextButton");
            return form;
        }

        public void Dispose()
        {
            Env.Stop(Web);
        }
    }

    static class Ui
    {
        /// <summary>A fresh run: new choices, no form listening to the texts, MainForm shown.</summary>
        public static MainForm Start(StringWriter console = null)
        {
            Assert.NotNull(Env.Root);
            // The installer logs its requests to the console, and tests read that log through this
            // writer.
            Console.SetOut(console ?? new StringWriter());
            // Clearing the static event keeps forms from earlier tests from being updated, or kept
            // alive, by language changes.
            typeof(StringVariables).GetField("LanguageChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            InstallSettings.Settings = new InstallSettings();
            StringVariables.OfferInstallSelleTecZipArchiver = true;
            // A new manager goes into the private static field, so no download state is left from
            // an earlier test.
            typeof(InstallManager).GetField("_manager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new InstallManager());
            var form = new MainForm();
            form.Show();
            Pump(() => Field<Control>(form, "_page01").Created);
            // This gives the start-up requests 300 ms of message pumping before the caller reads
            // the log.
            Idle(300);
            return form;
        }

        public static void Pump(Func<bool> until, int ms = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > ms)
                    throw new TimeoutException("condition not met");
                // DoEvents keeps UI events and calls marshalled from worker threads running while
                // the test waits. The wait gives up after ms, 20 s by default.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Idle(int ms)
        {
            var watch = Stopwatch.StartNew();
            Pump(() => watch.ElapsedMilliseconds > ms);
        }

        public static T Field<T>(object o, string name)
        {
            // Base types are walked because GetField does not return private fields declared on a
            // base class.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        public static UserControl Page(MainForm form, int number)
        {
            // Building the name as "_page0" plus the number only works for pages 1 to 9.
            return Field<UserControl>(form, "_page0" + number);
        }

        public static UserControl Shown(MainForm form)
        {
            for (int i = 1; i <= 7; i++)
                if (Page(form, i).Visible)
                    return Page(form, i);
            // Null means no page is visible.
            return null;
        }

        /// <summary>Raises a control's Click as a mouse click on it does.</summary>
        public static void Click(object owner, string control)
        {
            object c = Field<object>(owner, control);
            // OnClick is looked up on the object's own type, so any component with an
            // OnClick(EventArgs) works. DoEvents then lets queued handlers run.
            c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null).Invoke(c, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Answers the next modal dialogs (message boxes, the exit dialog) as clicks would.</summary>
        public static void Answer(params DialogResult[] results)
        {
            var answers = new System.Collections.Generic.Queue<DialogResult>(results);
            var answered = new System.Collections.Generic.List<Form>();
            // A Forms timer ticks on the UI thread, and does so inside a modal dialog's message
            // loop too.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal && !answered.Contains(f))
                    {
                        // The answered list keeps a dialog that is still closing from taking a
                        // second answer. The timer stops after the last answer, so any later
                        // dialog stays open.
                        answered.Add(f);
                        f.DialogResult = answers.Dequeue();
                        if (answers.Count == 0)
                            timer.Stop();
                        return;
                    }
            };
            timer.Start();
        }

        /// <summary>Raises a mouse event (OnMouseDown, OnMouseMove, OnMouseUp) on a control.</summary>
        public static void Mouse(Control control, string raise, int x, int y)
        {
            typeof(Control).GetMethod(raise, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        public static string Text(object owner, string control)
        {
            return Field<Control>(owner, control).Text;
        }
    }
}
