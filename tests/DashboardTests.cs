/*
 * Drives DBoard end to end and checks the results by running restic directly on the same
 * repository. The constructor builds a data tree with one excluded subfolder, writes the include
 * and exclude lists beside the program, and provisions the account's repository. Each test then
 * opens a new DBoard with a stored user and presses its buttons and menu items. Separate tests
 * cover backup triggers, a failing backup, snapshot listing and restore, the tray, status-line
 * parsing, and the path-to-tree builder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FennoLin.Tests
{
    /// <summary>
    /// DBoard's jobs through its own buttons and menu items, with lorvarix (restic) on a repository
    /// that the stand-in account server provisioned.
    /// </summary>
    [Collection("app")]
    public class DashboardTests
    {
        private readonly AccountServer server;
        private readonly string data;
        /// <summary>
        /// The same backup folder beside the entry assembly that SaveFolders writes to; the
        /// constructor overwrites its two lists.
        /// </summary>
        private readonly string backup = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/backup/";
        /// <summary>
        /// Set by Open. Restic takes the repository and password from it, so Restic works only
        /// after Open has run.
        /// </summary>
        private User user;

        /// <summary>
        /// xUnit builds a new instance for each test, so the data files, lists and provisioning are
        /// redone before every test.
        /// </summary>
        public DashboardTests(AccountServer server)
        {
            this.server = server;
            data = Path.Combine(server.Dir, "data");
            // alpha/skip lies inside an included folder, which gives the exclude list something to
            // keep out: secret.txt must never reach a snapshot.
            Directory.CreateDirectory(data + "/alpha/skip");
            Directory.CreateDirectory(data + "/beta");
            File.WriteAllText(data + "/alpha/one.txt", "one");
            File.WriteAllText(data + "/alpha/skip/secret.txt", "secret");
            File.WriteAllText(data + "/beta/two.txt", "two");
            File.WriteAllLines(backup + "include.txt", new[] { data + "/alpha", data + "/beta" });
            File.WriteAllLines(backup + "exclude.txt", new[] { data + "/alpha/skip" });

            // Provisions the repository with the same credentials AccountTests uses. Wait blocks
            // so the repository exists before any test opens DBoard.
            ManageStaff st = new ManageStaff();
            st.user_dtls.username = st.user_dtls.dew_username = AccountServer.Email;
            st.user_dtls.dewpassword = "demo@" + AccountServer.Password;
            st.update_lorvaRix().Wait();
            UI.OnUiThread();
        }

        /// <summary>
        /// lastBackup is the stored time of the last run in ticks. The tests pass 0, thirty minutes
        /// ago, or now.
        /// </summary>
        private DBoard Open(long lastBackup)
        {
            user = UI.StoreUser(server, lastBackup);
            DBoard form = new DBoard();
            form.Show();
            // Processes the messages queued by Show before the test reads the form.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Runs restic with the stored user's repository and password in its environment and
        /// returns all of its standard output. The output is read to the end before WaitForExit, so
        /// a full output pipe cannot stall the child process.
        /// </summary>
        private string Restic(params string[] args)
        {
            var start = new ProcessStartInfo("restic", string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["RESTIC_REPOSITORY"] = user.aws_url;
            start.EnvironmentVariables["RESTIC_PASSWORD"] = user.dew_password;
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        private string[] SnapshotIds()
        {
            // Ids come in restic's listing order, which the grid test compares against row by row.
            return JArray.Parse(Restic("snapshots", "--json")).Select(s => (string)s["id"]).ToArray();
        }

        /// <summary>
        /// Fires trigger and waits until backup, forget and prune have run: one snapshot more.
        /// </summary>
        private void Backup(DBoard form, Action trigger)
        {
            Label status = UI.Field<Label>(form, "lblStatus");
            // Cleared first so that a Completed left over from an earlier run cannot end the wait.
            status.Text = "";
            int before = SnapshotIds().Length;
            trigger();
            // While the form is visible, the backup button must also be showing again. Once the
            // form is hidden in the tray, only the status text is checked.
            UI.WaitFor(() => status.Text == "Completed" && (!form.Visible || UI.Field<Button>(form, "bnButton").Visible));
            // Exactly one new snapshot is required, so both a missed trigger and a doubled run
            // fail here.
            Assert.Equal(before + 1, SnapshotIds().Length);
        }

        private static string ErrorLog(DBoard form)
        {
            // The error log is kept per day, named by the date as day-month-year under the form's
            // log folder.
            string log = UI.Field<string>(form, "filepath") + "/log/" + DateTime.Now.ToString("dd-MM-yyyy") + "_error.txt";
            // A missing log counts as empty, so the text from before a run can be compared with,
            // or cut from, the text after it.
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        private static void Click(DBoard form, string item)
        {
            UI.Field<ToolStripMenuItem>(form, item).PerformClick();
        }

        [Fact]
        public void Every_trigger_backs_up_the_chosen_folders_then_forgets_and_prunes_also_from_the_tray()
        {
            // With a last backup of 0, the first Backup below has no trigger, so the form is
            // expected to start a run by itself on opening.
            using (DBoard form = Open(0))
            {
                // The log text before any run. The final assertion requires it to be unchanged,
                // meaning none of the five runs logged an error.
                string errors = ErrorLog(form);
                Assert.Equal("Auto update Application started and running", UI.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
                Backup(form, () => { });
                Backup(form, UI.Field<Button>(form, "bnButton").PerformClick);
                Backup(form, () => Click(form, "backupNowToolStripMenuItem"));
                form.Close();
                // Hidden in the tray: the second click comes while the first run streams and adds nothing.
                Backup(form, () => { Click(form, "trayBackupNowToolStripMenuItem"); Click(form, "trayBackupNowToolStripMenuItem"); });
                // The hourly timer. Dropping its interval to 100 ms brings the next tick at once,
                // and the added handler resets it to 3600000 ms (one hour) so only one extra run
                // starts.
                Timer hourly = UI.Field<Timer>(form, "timer1");
                hourly.Tick += (s, e) => hourly.Interval = 3600000;
                Backup(form, () => hourly.Interval = 100);

                // latest is the timer's snapshot. It must hold both included files and nothing
                // from alpha/skip.
                string files = Restic("ls", "latest");
                Assert.Contains(data + "/alpha/one.txt", files);
                Assert.Contains(data + "/beta/two.txt", files);
                Assert.DoesNotContain("secret.txt", files);
                // last_timestamp is read as ticks and shown in local time. The next-backup label
                // is expected exactly one hour later, so 3:05 PM on Monday pairs with 4:05 PM.
                DateTime last = new DateTime(new StructHandler().GetUser().last_timestamp).ToLocalTime();
                Assert.Equal(last.ToString("dddd - h:mm tt"), UI.Field<Label>(form, "last_backup").Text);
                Assert.Equal(last.AddHours(1).ToString("dddd - h:mm tt"), UI.Field<Label>(form, "nxt_backup").Text);
                Assert.NotEmpty(Directory.GetFiles(UI.Field<string>(form, "filepath") + "/log", "*_log.txt"));
                // With fs_snapshot "0" the backup gets no empty target, which it would report.
                Assert.Equal(errors, ErrorLog(form));
            }
        }

        [Fact]
        public void A_backup_that_exits_with_an_error_is_still_stored_as_the_last_run_then_forgotten_and_pruned()
        {
            // The only included folder does not exist, so the backup exits with restic's "Fatal:
            // nothing to backup".
            File.WriteAllLines(backup + "include.txt", new[] { data + "/gone" });
            // A stored time that cannot be the new one, so the check below can tell that the
            // failed run still wrote last_timestamp.
            long stored = DateTime.UtcNow.AddMinutes(-30).Ticks;
            using (DBoard form = Open(stored))
            {
                Label status = UI.Field<Label>(form, "lblStatus");
                int before = SnapshotIds().Length;
                string errors = ErrorLog(form);
                UI.Field<Button>(form, "bnButton").PerformClick();
                UI.WaitFor(() => status.Text == "Completed" && UI.Field<Button>(form, "bnButton").Visible);
                Assert.Equal(before, SnapshotIds().Length);
                Assert.NotEqual(stored, new StructHandler().GetUser().last_timestamp);
                // Substring skips the log text that was already there before this run.
                Assert.Contains("Fatal: nothing to backup", ErrorLog(form).Substring(errors.Length));
            }
        }

        [Fact]
        public void Snapshots_are_listed_viewed_as_a_tree_and_restored()
        {
            using (DBoard form = Open(DateTime.UtcNow.Ticks))
            {
                Button backupNow = UI.Field<Button>(form, "bnButton");
                // Makes sure there is a snapshot to list, since the order in which tests run is
                // not fixed.
                if (SnapshotIds().Length == 0)
                    Backup(form, backupNow.PerformClick);
                Label status = UI.Field<Label>(form, "lblStatus");

                Click(form, "backupListToolStripMenuItem");
                // Each job ends with its own status text: "Completed " for the list, "Completed :"
                // for the view and the whole restore, and "Completed" for a backup or a selected
                // restore.
                UI.WaitFor(() => status.Text == "Completed ");
                DataGridView grid = UI.Field<DataGridView>(form, "dataGridView1");
                string[] ids = SnapshotIds();
                // The grid rows, skipping the new-row placeholder, must list the same ids in the
                // same order as restic.
                Assert.Equal(ids, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells["id"].Value));

                grid.CurrentCell = grid.Rows[0].Cells["id"];
                // OnCellContentClick is protected, so reflection raises it for row 0's id cell, as
                // a mouse click would, before View is pressed.
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, 0) });
                UI.Field<Button>(form, "viewButton").PerformClick();
                UI.WaitFor(() => status.Text == "Completed :");
                TreeView tree = UI.Field<TreeView>(form, "treeView1");
                // Node keys are "@@" plus the full path, so Find with searchAllChildren locates a
                // file at any depth.
                TreeNode one = tree.Nodes.Find("@@" + data + "/alpha/one.txt", true).Single();
                Assert.Equal("one.txt", one.Text);
                Assert.Equal("two.txt", tree.Nodes.Find("@@" + data + "/beta/two.txt", true).Single().Text);
                // The excluded file must be missing from the tree, as it is from the snapshot.
                Assert.Empty(tree.Nodes.Find("@@" + data + "/alpha/skip/secret.txt", true));

                string selected = Path.Combine(server.Dir, "selected");
                // Only one.txt is checked, so the restore below must bring back that file alone.
                one.Checked = true;
                status.Text = "";
                // Set up before the click that opens the folder dialog; the assertion after the
                // click checks that the dialog returned selected.
                var dialog = UI.AnswerDialog(selected);
                UI.Field<Button>(form, "restoreButton").PerformClick();
                Assert.Equal(selected, dialog.Result);
                UI.WaitFor(() => status.Text == "Completed");
                // Restored files keep their full original path under the target folder, hence
                // selected + data + "/alpha/one.txt".
                Assert.Equal("one", File.ReadAllText(selected + data + "/alpha/one.txt"));
                Assert.False(File.Exists(selected + data + "/beta/two.txt"));

                string whole = Path.Combine(server.Dir, "whole");
                status.Text = "";
                dialog = UI.AnswerDialog(whole);
                // Restores the whole snapshot, so both files appear under whole.
                UI.Field<Button>(form, "restoreSnap").PerformClick();
                Assert.Equal(whole, dialog.Result);
                UI.WaitFor(() => status.Text == "Completed :");
                Assert.Equal("one", File.ReadAllText(whole + data + "/alpha/one.txt"));
                Assert.Equal("two", File.ReadAllText(whole + data + "/beta/two.txt"));
            }
        }

        [Fact]
        public void Closing_hides_to_the_tray_and_Show_Window_brings_it_back()
        {
            using (DBoard form = Open(DateTime.UtcNow.Ticks))
            {
                NotifyIcon tray = UI.Field<NotifyIcon>(form, "dewTrayIcon");
                // Closing is expected to hide the form and show the tray icon, and Show Window is
                // expected to reverse both.
                form.Close();
                Assert.False(form.Visible);
                Assert.True(tray.Visible);
                Click(form, "showWindowToolStripMenuItem");
                Assert.True(form.Visible);
                Assert.False(tray.Visible);
            }
        }

        [Fact]
        public void Backup_status_lines_set_the_progress_and_the_status_label()
        {
            using (DBoard form = Open(DateTime.UtcNow.Ticks))
            {
                // processContent is private. The test expects it to take one JSON status line,
                // return the status text and set the progress bar.
                MethodInfo processContent = typeof(DBoard).GetMethod("processContent", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<string, string> line = json => (string)processContent.Invoke(form, new object[] { json });
                ProgressBar bar = UI.Field<ProgressBar>(form, "progressBar1");
                // Preset to 7 so the test can see that a line with total_bytes 0 leaves the bar
                // unchanged and returns an empty text.
                bar.Value = 7;
                Assert.Equal("", line("{\"message_type\":\"status\",\"percent_done\":0,\"total_bytes\":0}"));
                Assert.Equal(7, bar.Value);
                // 5242880 and 10485760 bytes are 5 and 10 MiB, shown with two decimals.
                // percent_done 0.42 sets the bar to 42.
                Assert.Equal("Back up 5.00mb / 10.00mb", line("{\"message_type\":\"status\",\"percent_done\":0.42,\"total_bytes\":10485760,\"bytes_done\":5242880}"));
                Assert.Equal(42, bar.Value);
                Assert.Equal("Upload Completing", line("{\"message_type\":\"summary\"}"));
                Assert.Equal("Error with Backup server", line("{\"message_type\":\"error\"}"));
            }
        }

        [Fact]
        public void TreeBuilder_nests_the_files_that_ls_lists_under_their_folders()
        {
            TreeBuilder builder = new TreeBuilder();
            // The paths keep the "@@" prefix that node keys carry, as in the tree view test.
            builder.AddItems(new[] { "@@/home/u/alpha/one.txt", "@@/home/u/beta/two.txt", "@@/home/u/alpha/sub/three.txt" });
            // The root holds one top node with the text "\", and home below it. Shared folders
            // merge, so alpha holds one.txt and sub.
            TreeNode top = builder.RootNode.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("\\", top.Text);
            TreeNode home = top.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("home", home.Text);
            TreeNode alpha = builder.RootNode.Nodes.Find("@@/home/u/alpha", true).Single();
            Assert.Equal(new[] { "one.txt", "sub" }, alpha.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
            Assert.Equal("three.txt", alpha.Nodes.Find("@@/home/u/alpha/sub/three.txt", true).Single().Text);
            // home's first child, u, holds alpha and beta: 2 nodes.
            Assert.Equal(2, home.Nodes[0].Nodes.Count);
        }
    }
}
