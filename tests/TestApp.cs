using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FennoLin.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AccountServer> { }

    /// <summary>
    /// Runs stubs/account_server.py on the port of the AccountServer setting, with a copy of its
    /// accounts and its repositories in a temporary folder, and keeps the lines it prints. The
    /// program's user store is put back as it was when the tests end.
    /// </summary>
    public class AccountServer : IDisposable
    {
        public const string Email = "demo@example.com";
        public const string Password = "demo-pass";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "fennolin-tests-" + Guid.NewGuid().ToString("N"));
        public readonly ConcurrentQueue<string> Log = new ConcurrentQueue<string>();
        private readonly string script;
        public readonly string Store = (string)typeof(StructHandler).GetField("_filePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        private readonly byte[] storeBefore;
        private Process server;

        public AccountServer()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "account_server.py")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            script = Path.Combine(root, "stubs", "account_server.py");
            Directory.CreateDirectory(Dir);
            File.Copy(Path.Combine(root, "stubs", "accounts.json"), Path.Combine(Dir, "accounts.json"));
            storeBefore = File.Exists(Store) ? File.ReadAllBytes(Store) : null;
            Start();
        }

        public string Repos => Path.Combine(Dir, "repos") + "/";

        /// <summary>
        /// Whether the server printed a line that matches, waiting for it a while: its lines reach
        /// Log asynchronously, possibly after its reply.
        /// </summary>
        public bool Logged(Func<string, bool> match)
        {
            return Within10Seconds(() => Log.Any(match));
        }

        private static bool Within10Seconds(Func<bool> done)
        {
            for (int i = 0; i < 100; i++)
            {
                if (done())
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public void Start()
        {
            string port = new Uri(ManageStaff.ServerUrl).Port.ToString();
            server = new Process
            {
                StartInfo = new ProcessStartInfo("python3", $"\"{script}\" --port {port} --accounts \"{Dir}/accounts.json\" --repos \"{Repos}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                }
            };
            server.OutputDataReceived += (s, e) => { if (e.Data != null) Log.Enqueue(e.Data); };
            server.Start();
            server.BeginOutputReadLine();
            Within10Seconds(() => new Net().checkCon(0));
        }

        public void Stop()
        {
            server.Kill();
            server.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
            if (storeBefore != null)
                File.WriteAllBytes(Store, storeBefore);
            else
                File.Delete(Store);
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Drives the program's forms on the test's thread as the message loop would.
    /// </summary>
    public static class UI
    {
        /// <summary>
        /// Lets the forms' awaits come back to this thread, as they do under Application.Run.
        /// </summary>
        public static void OnUiThread()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void WaitFor(Func<bool> done, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Answers the next dialog from another thread, as a user would: a message box is read and
        /// closed (its text is the result); a folder browser is given folder and OK.
        /// </summary>
        public static Task<string> AnswerDialog(string folder = null)
        {
            return Task.Run(() =>
            {
                DateTime end = DateTime.Now.AddSeconds(60);
                while (DateTime.Now < end)
                {
                    Thread.Sleep(100);
                    Form[] open;
                    try { open = Application.OpenForms.Cast<Form>().ToArray(); }
                    catch (InvalidOperationException) { continue; }
                    foreach (Form form in open.Where(f => f.Visible && f.IsHandleCreated))
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            string text = Field<string>(form, "msgbox_text");
                            form.Invoke((Action)form.Close);
                            return text;
                        }
                        if (form.GetType().Name == "DialogForm" && folder != null)
                        {
                            var dialog = (FolderBrowserDialog)typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic)
                                .GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                            typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, folder);
                            form.Invoke((Action)Field<Button>(dialog, "okButton").PerformClick);
                            return folder;
                        }
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// Stores the signed-in user as Program.Main does after a login that the server accepts.
        /// </summary>
        public static User StoreUser(AccountServer server, long lastBackup)
        {
            StructHandler structHandler = new StructHandler();
            User user = structHandler.GetUser();
            user.user_name = AccountServer.Email;
            user.password = AccountServer.Password;
            user.dew_user_name = AccountServer.Email;
            user.dew_password = "demo@" + AccountServer.Password;
            user.aws_url = server.Repos + AccountServer.Email;
            user.aws_access_key = user.aws_secret_key = "local";
            user.fs_snapshot = "0";
            user.upload_rate = user.download_rate = "10240";
            user.prune_limit = "6";
            user.hostName = Environment.MachineName;
            user.last_timestamp = lastBackup;
            structHandler.SetUser(user);
            structHandler.PersistObject();
            return user;
        }
    }
}
