/*
 * Runs a desktop backup dashboard that drives a bundled command-line tool at backup/lorvarix
 * through CliWrap. Each run's start, output, error and exit events are streamed into the status
 * label, the progress bar and daily log files. A backup can start from the button, the menu, the
 * tray item, an hourly timer, or a one-off timer shortly after the form appears when DBoard_Load
 * finds the last backup missing or over an hour old. A backup's exit persists the new time and
 * chains forget and then prune. Listing snapshots fills the grid, a row click sets the hidden
 * snapshot id, viewing builds a checkbox tree of its files, and restore runs for checked paths or
 * the whole snapshot. Closing or minimizing only hides the window to the tray.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CliWrap;
using CliWrap.EventStream;
using System.Threading;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.IO;
using System.Security.Authentication;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Windows;
using System.Drawing;
using System.Web.Script.Serialization;
using Microsoft.Win32;


namespace FennoLin
{
    public partial class DBoard : Form
    {
        private List<string> c_list;
        private Button bnButton;
        private Label lblStatus;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem homeToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem backupFolderToolStripMenuItem;
        private ToolStripMenuItem excludeFolderToolStripMenuItem;
        private ToolStripMenuItem backupNowToolStripMenuItem;
        private ToolStripMenuItem logoutToolStripMenuItem;
        private ToolStripMenuItem backupListToolStripMenuItem;
        private Panel panel1;
        private Button restoreButton;
        private Button viewButton;
        private TextBox snapShotID;
        private DataGridView dataGridView1;
        private TreeView treeView1;
        System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Holds one deserialized SnapView per stdout line of the ls command; viewButton_Click
        /// clears it at the start of each listing and reads it when the process exits.
        /// </summary>
        List<SnapView> snapshot_output = new List<SnapView>();
        private ProgressBar progressBar1;
        private Button restoreSnap;
        private TextBox textBox1;
        private string restore_results = "";
        private string jsonString = "";
        /// <summary>
        /// Snapshot table shown in the grid. Each non-empty stdout line of the snapshots command
        /// replaces it wholesale, and it is bound to dataGridView1 only on exit, so the grid shows
        /// the last parsed line.
        /// </summary>
        private DataTable dt = new DataTable();
        private DataTable dt2 = new DataTable();
        /// <summary>
        /// Replaced in DBoard_Load from StructHandler. The backup, list, view and whole-snapshot
        /// restore handlers use this copy, while forgetPrune, forgetPruneLast and
        /// restoreButton_Click reload their own User from the persisted store.
        /// </summary>
        private User userobj = new User();
        private StructHandler structHandler = new StructHandler();


        private NotifyIcon dewTrayIcon;
        private ContextMenuStrip contextMenu1;
        private ToolStripMenuItem showWindowToolStripMenuItem;
        private ToolStripMenuItem trayBackupNowToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Timer timer2;
        private GroupBox groupBox1;
        private Label label2;
        private Label nxt_backup;
        private GroupBox groupBox2;
        private Label label1;
        private Label last_backup;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Label label3;
        /// <summary>
        /// Each click or timer handler that starts a command first calls cn.checkCon(0) and starts
        /// nothing when it returns false.
        /// </summary>
        Net cn = new Net();
        /// <summary>
        /// Set by DBoard_Load when no backup time is stored or the stored one is over an hour old;
        /// DBoard_Shown reads it to arm the one-off timer2 start.
        /// </summary>
        private bool performBackUP = false;
        /// <summary>
        /// Log root on the drive that holds the entry assembly: for an executable under D:\Apps
        /// this is D:\dewapp\, and BackLogService writes into its log subfolder.
        /// </summary>
        string filepath = Path.GetPathRoot(System.Reflection.Assembly.GetEntryAssembly().Location) + @"dewapp\";
        public DBoard()
        {
            InitializeComponent();
            dt2.Columns.Add("name");
            dt2.Columns.Add("type");
            dt2.Columns.Add("path");
            dt2.Columns.Add("size");
            dt2.Columns.Add("mtime");
            dt2.Columns.Add("atime");
            dt2.Columns.Add("ctime");
            // 3600000 ms is 60 × 60 × 1000, one hour between automatic backups.
            timer1.Interval = 3600000;
            timer1.Start();


        }

        private void DBoard_Load(object sender, EventArgs e)
        {
            string appName = Application.ProductName;
            string appPath = Application.ExecutablePath;

            // The Run entry under the current user is rewritten with this executable's path only
            // when IsStartupEnabled finds a value named after the product already there. An
            // exception from the registry write is shown in the status strip instead of stopping
            // the load.
            if (IsStartupEnabled())
            {
                try
                {

                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
                    {
                        key.SetValue(appName, appPath);
                    }

                    toolStripStatusLabel1.Text = "Your application has been added to startup.";
                }
                catch (Exception ex)
                {
                    toolStripStatusLabel1.Text = "Error: " + ex.Message;
                }
            }


            // Starts in the compact 450 × 750 layout with the snapshot panel, grid, tree, restore
            // buttons and progress bar hidden; backupListToolStripMenuItem_Click later widens the
            // form and reveals them.
            panel1.Visible = false;
            panel1.Left = 12;
            panel1.Top = 250;
            dataGridView1.Visible = false;
            viewButton.Visible = false;
            treeView1.Visible = false;
            restoreButton.Visible = false;
            restoreSnap.Visible = false;
            textBox1.Visible = false;
            progressBar1.Visible = false;
            this.Width = 450;
            this.Height = 750;
            progressBar1.Width = 350;
            groupBox1.Visible = true;
            groupBox2.Visible = true;
            bnButton.Visible = true;
            last_backup.Visible = true;
            nxt_backup.Visible = true;


            structHandler.LoadObject();
            userobj = structHandler.GetUser();
            // Timestamps are UTC DateTime ticks (100 ns units). With no stored backup, the shown
            // "last" time becomes now plus 7 minutes and a backup is flagged, so "next" reads now
            // plus 67 minutes.
            long timestamp = DateTime.UtcNow.Ticks;
            if (userobj.last_timestamp > 0)
                timestamp = userobj.last_timestamp;
            else
            {
                timestamp = new DateTime(timestamp).AddMinutes(7).Ticks;
                performBackUP = true;
            }
            long ctime = DateTime.UtcNow.Ticks;


            // Flags a backup once more than an hour has passed since the stored time. A last
            // backup at 09:00 UTC and a load at 10:30 UTC gives 10:30 > 10:00, so performBackUP is
            // set; a load at 09:45 leaves the flag as it was.
            if (ctime > new DateTime(timestamp).AddHours(1).Ticks)
                performBackUP = true;


            // Ticks are turned into local time only for display, as day name and 12-hour clock.
            // This local dt hides the field of the same name for the rest of the method.
            DateTime dt = new DateTime(timestamp).ToLocalTime();

            DateTime next = new DateTime(timestamp).AddHours(1).ToLocalTime();
            last_backup.Text = dt.ToString("dddd - h:mm tt");
            nxt_backup.Text = next.ToString("dddd - h:mm tt");
            // Starts the updater process on every load; a failure there only changes the status
            // strip text.
            RunInBackgroundApplication();
        }

        /// <summary>
        /// Runs one backup and, on exit, records its time and chains forget and prune. The controls
        /// and timers are restored after the event stream ends, whether it ended normally or
        /// through the catch.
        /// </summary>
        private async void bnButton_ClickAsync(object sender, EventArgs e)
        {

            // The hourly timer is stopped for the whole run so a tick cannot queue a second
            // backup. It restarts at the end of this handler and counts a fresh hour from there.
            // The tray item and the timers call this handler directly, also while the form is
            // hidden, so a run that is still streaming is not started a second time.
            if (!timer1.Enabled) return;
            timer1.Stop();
            // When the connection check fails nothing runs, but timer2 is still stopped and timer1
            // restarted below, so the next attempt is the next hourly tick.
            if (cn.checkCon(0))
            {
                // The button is hidden while the run streams. Button.PerformClick does nothing on
                // a button that cannot be selected, so the menu click cannot start an overlapping
                // run either.
                bnButton.Visible = false;
                last_backup.Visible = false;
                nxt_backup.Visible = false;
                this.Width = 450;
                this.Height = 750;
                progressBar1.Width = 350;
                groupBox1.Visible = true;
                groupBox2.Visible = true;
                progressBar1.Visible = true;
                // Empty unless the stored flag is the string "1", in which case --use-fs-snapshot
                // is passed; an empty list adds no arguments.
                List<string> snapshot = new List<string>();
                if (userobj.fs_snapshot == "1")
                    snapshot.Add("--use-fs-snapshot");
                // The working directory is the backup folder beside the executable, so the
                // relative include.txt, exclude.txt and cache paths are resolved inside it.
                var folderpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
                // Repository location, password and storage keys reach the process as environment
                // variables, not arguments. Host name and upload/download limits come from the
                // stored user, and --json makes each stdout line a JSON object that processContent
                // parses.
                var cmd = Cli.Wrap("backup/lorvarix")
                    .WithWorkingDirectory(folderpath)
                    .WithArguments(args => args
                        .Add("backup")
                        .Add("--files-from").Add("include.txt")
                        .Add("--exclude-file").Add("exclude.txt")
                        .Add("--compression").Add("max")
                        .Add(snapshot).Add("--host").Add(userobj.hostName)
                        .Add("--cache-dir").Add("cache")
                        .Add("--limit-upload").Add(userobj.upload_rate)
                        .Add("--limit-download").Add(userobj.download_rate)
                        .Add("--json")
                     )
                    .WithEnvironmentVariables(env => env
                        .Set("RESTIC_REPOSITORY", userobj.aws_url)
                        .Set("RESTIC_PASSWORD", userobj.dew_password)
                        .Set("AWS_ACCESS_KEY_ID", userobj.aws_access_key)
                        .Set("AWS_SECRET_ACCESS_KEY", userobj.aws_secret_key)
                                            )
                    // A nonzero exit, such as 3 for unreadable files, still ends in the Exited
                    // event below instead of an exception.
                    .WithValidation(CommandResultValidation.None);
                try
                {
                    // Events arrive in order and are handled on the UI context, so the label, bar
                    // and log file are updated directly. Stdout lines go to the day's _log file
                    // and stderr lines to _error.
                    await foreach (var cmdEvent in cmd.ListenAsync())
                    {
                        switch (cmdEvent)
                        {
                            case StartedCommandEvent started:
                                lblStatus.Text = "Backup Started :Please wait";
                                progressBar1.Value = 1;
                                BackLogService("Backup Started :" + started.ProcessId, "_log");
                                break;
                            case StandardOutputCommandEvent stdOut:
                                lblStatus.Text = processContent(stdOut.Text);
                                BackLogService("Backup in Process :" + stdOut.Text, "_log");
                                break;
                            case StandardErrorCommandEvent stdError:
                                lblStatus.Text = "Error :" + stdError.Text;
                                BackLogService("Error :" + stdError.Text, "_error");
                                break;
                            case ExitedCommandEvent exited:
                                lblStatus.Text = "Completed :" + exited.ExitCode;
                                BackLogService("Completed :" + exited.ExitCode, "_log");
                                // The completion time is taken at exit, not at start, and is
                                // persisted through StructHandler so the next DBoard_Load measures
                                // the hour from it; "next" is that time plus one hour.
                                userobj.last_timestamp = DateTime.UtcNow.Ticks;
                                DateTime dt = new DateTime(userobj.last_timestamp).ToLocalTime();
                                DateTime next = new DateTime(userobj.last_timestamp).ToLocalTime().AddHours(1);
                                last_backup.Text = dt.ToString("dddd - h:mm tt");
                                nxt_backup.Text = next.ToString("dddd - h:mm tt");

                                structHandler.SetUser(userobj);
                                structHandler.PersistObject();
                                // forgetPrune is async void, so this call returns at its first
                                // await. Forget and prune keep streaming and moving the bar from
                                // 110 to 150 after this handler has already shown the button
                                // again.
                                forgetPrune();
                                break;

                        }


                    }
                }
                catch (Exception ex)
                {
                    // Any failure to start or read the process ends the loop here and is only
                    // written to the console; the controls below are restored either way.
                    Console.WriteLine(ex.Message);

                }

                bnButton.Visible = true;
                last_backup.Visible = true;
                nxt_backup.Visible = true;

            }


            timer2.Stop();
            timer1.Start();
        }
        /// <summary>
        /// Maps one JSON line from the backup tool to status text and a bar value. A status line
        /// with total_bytes 10485760, bytes_done 5242880 and percent_done 0.5 sets the bar to 50
        /// and reads "Back up 5.00mb / 10.00mb"; the added 1 byte does not change the rounded
        /// figures. Summary and error lines give fixed texts, and any other type, or a status with
        /// total_bytes 0, returns an empty string.
        /// </summary>
        private string processContent(string line)
        {
            string statusText = "";
            // Deserialization sits outside the try, so a line that is not valid JSON throws into
            // the caller's await loop rather than reaching the message box below.
            BackupStatusCls message = JsonConvert.DeserializeObject<BackupStatusCls>(line);
            try
            {
                if (message.message_type == "status")
                {
                    if (message.total_bytes > 0)
                    {
                        // For percent_done from 0 to 1 this fills 0–100 of the bar's Maximum of
                        // 150, leaving 110–150 to the forget and prune steps.
                        progressBar1.Value = (int)(message.percent_done * 100);
                        statusText = "Back up " + string.Format("{0:0.00}", (message.bytes_done + 1f) / (1024f * 1024f)) + "mb / " + string.Format("{0:0.00}", (message.total_bytes + 1f) / (1024f * 1024f)) + "mb";
                    }
                }
                else if (message.message_type == "summary")
                {
                    statusText = "Upload Completing";
                }
                else if (message.message_type == "error")
                {
                    statusText = "Error with Backup server";
                }

            }
            catch (Exception ex)
            {
                // An exception while applying the parsed values, such as a bar value outside
                // 0–150, is shown in a message box and the status text stays empty.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return statusText;
        }

        /// <summary>
        /// Runs forget with a window built from prune_limit as months: prune_limit "6" gives
        /// --keep-within 0y6m0d0h. On exit it starts the prune step. It loads a fresh StructHandler
        /// and User, so it reads the persisted values rather than the form's fields.
        /// </summary>
        private async void forgetPrune()
        {
            StructHandler structHandler = new StructHandler();
            structHandler.LoadObject();
            User userobj = structHandler.GetUser();
            progressBar1.Visible = true;
            string within = "0y" + userobj.prune_limit + "m0d0h";
            var folderpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
            // Unlike the backup command, this keeps CliWrap's default result validation, so a
            // nonzero exit can surface as an exception in the catch below.
            var cmd = Cli.Wrap("backup/lorvarix")
                    .WithWorkingDirectory(folderpath)
                    .WithArguments(args => args
                        .Add("forget")
                        .Add("--keep-within").Add(within)
                        .Add("--cache-dir").Add("cache")
                        .Add("--json")
                     )
                    .WithEnvironmentVariables(env => env
                        .Set("RESTIC_REPOSITORY", userobj.aws_url)
                        .Set("RESTIC_PASSWORD", userobj.dew_password)
                        .Set("AWS_ACCESS_KEY_ID", userobj.aws_access_key)
                        .Set("AWS_SECRET_ACCESS_KEY", userobj.aws_secret_key)
                                            );
            try
            {
                await foreach (var cmdEvent in cmd.ListenAsync())
                {
                    switch (cmdEvent)
                    {
                        case StartedCommandEvent started:
                            lblStatus.Text = "Updating ....";
                            BackLogService("Forget Command :" + started.ProcessId, "_log");
                            // Fixed values 110, 120 and 125 mark forget's start, output and exit
                            // on the bar, after the backup's 0–100.
                            progressBar1.Value = 110;
                            break;
                        case StandardOutputCommandEvent stdOut:
                            progressBar1.Value = 120;
                            lblStatus.Text = "Updation in Process ";
                            BackLogService("Forget process :" + stdOut.Text, "_log");
                            break;
                        case StandardErrorCommandEvent stdError:
                            lblStatus.Text = "Error :" + stdError.Text;
                            BackLogService("Forget Error :" + stdError.Text, "_error");
                            break;
                        case ExitedCommandEvent exited:
                            lblStatus.Text = "About to finish";
                            BackLogService("Forget completed :" + exited.ExitCode, "_log");
                            progressBar1.Value = 125;
                            // Also async void and not awaited, so prune starts while this loop
                            // finishes, moving the bar through 135, 145 and 150.
                            forgetPruneLast();
                            break;

                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);


            }
        }
        /// <summary>
        /// Runs prune on the same repository with the persisted credentials as the last step of the
        /// chain started by bnButton_ClickAsync; the bar ends at 150 and the label reads
        /// "Completed".
        /// </summary>
        private async void forgetPruneLast()
        {
            StructHandler structHandler = new StructHandler();
            structHandler.LoadObject();
            User userobj = structHandler.GetUser();
            progressBar1.Visible = true;
            var folderpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
            var cmd = Cli.Wrap("backup/lorvarix")
                    .WithWorkingDirectory(folderpath)
                    .WithArguments(args => args
                                        .Add("prune")
                                        .Add("--cache-dir").Add("cache")
                                        .Add("--json")
                    )
                    .WithEnvironmentVariables(env => env
                        .Set("RESTIC_REPOSITORY", userobj.aws_url)
                        .Set("RESTIC_PASSWORD", userobj.dew_password)
                        .Set("AWS_ACCESS_KEY_ID", userobj.aws_access_key)
                        .Set("AWS_SECRET_ACCESS_KEY", userobj.aws_secret_key)
                                            );
            try
            {
                await foreach (var cmdEvent in cmd.ListenAsync())
                {
                    switch (cmdEvent)
                    {
                        case StartedCommandEvent started:
                            lblStatus.Text = "About to finish";
                            BackLogService("Prune Command :" + started.ProcessId, "_log");
                            progressBar1.Value = 135;
                            break;
                        case StandardOutputCommandEvent stdOut:
                            lblStatus.Text = "About to finish .... ";
                            BackLogService("Prune process :" + stdOut.Text, "_log");
                            progressBar1.Value = 145;
                            break;
                        case StandardErrorCommandEvent stdError:
                            lblStatus.Text = "Error :" + stdError.Text;
                            BackLogService("Prune Error :" + stdError.Text, "_error");
                            break;
                        case ExitedCommandEvent exited:
                            progressBar1.Value = 150;
                            lblStatus.Text = "Completed";
                            BackLogService("Prune Completed :" + exited.ExitCode, "_log");
                            break;

                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);


            }
        }

        private void backupNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // backupListToolStripMenuItem_Click also hides bnButton, so this item stays inert in
            // the list view until a timer- or tray-started backup shows the button again at its
            // end.
            bnButton.PerformClick();
        }
        /// <summary>
        /// Switches to the wide 1339-pixel layout with the grid and View button, runs the snapshots
        /// command and binds the parsed table to the grid when the process exits.
        /// </summary>
        private async void backupListToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (cn.checkCon(0))
            {
                this.Width = 1339;
                this.Height = 750;
                progressBar1.Width = 1106;
                groupBox1.Visible = false;
                groupBox2.Visible = false;

                panel1.Visible = true;
                dataGridView1.Visible = true;
                viewButton.Visible = true;
                bnButton.Visible = false;
                last_backup.Visible = false;
                nxt_backup.Visible = false;
                progressBar1.Visible = true;
                var folderpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
                var cmd = Cli.Wrap("backup/lorvarix")
                    .WithWorkingDirectory(folderpath)
                    .WithArguments(args => args
                        .Add("snapshots")
                        .Add("--cache-dir").Add("cache")
                        .Add("--json")
                     )
                    .WithEnvironmentVariables(env => env
                        .Set("RESTIC_REPOSITORY", userobj.aws_url)
                        .Set("RESTIC_PASSWORD", userobj.dew_password)
                        .Set("AWS_ACCESS_KEY_ID", userobj.aws_access_key)
                        .Set("AWS_SECRET_ACCESS_KEY", userobj.aws_secret_key)
                                            );
                try
                {
                    await foreach (var cmdEvent in cmd.ListenAsync())
                    {
                        switch (cmdEvent)
                        {
                            case StartedCommandEvent started:
                                lblStatus.Text = "List snapshots Started ";
                                BackLogService("snapshots Command :" + started.ProcessId, "_log");
                                progressBar1.Value = 10;
                                break;
                            case StandardOutputCommandEvent stdOut:
                                // Json.NET turns the snapshots JSON array into a DataTable with
                                // one column per property, including the id column read by the
                                // grid click handler. Each non-empty line replaces dt.
                                if (!string.IsNullOrEmpty(stdOut.Text) && stdOut.Text != "")
                                    dt = JsonConvert.DeserializeObject<DataTable>(stdOut.Text);

                                lblStatus.Text = "snapshots in Process ";
                                BackLogService("snapshots in Process :" + stdOut.Text, "_log");
                                // Adds 5 per output line, starting from the 10 set when the
                                // process starts.
                                progressBar1.Value = progressBar1.Value + 5;
                                break;
                            case StandardErrorCommandEvent stdError:
                                lblStatus.Text = "Error :" + stdError.Text;
                                BackLogService("snapshots Error :" + stdError.Text, "_error");
                                break;
                            case ExitedCommandEvent exited:
                                // Binding happens only on exit, so the grid is filled once with
                                // the finished table.
                                dataGridView1.DataSource = dt;
                                dataGridView1.Refresh();
                                lblStatus.Text = "Completed ";
                                BackLogService("snapshots completed:" + exited.ExitCode, "_log");
                                progressBar1.Value = 150;
                                break;

                        }


                    }
                }
                catch (CliWrap.Exceptions.CommandExecutionException ex)
                {
                    Console.WriteLine(ex.Message);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);

                }
            }
        }

        /// <summary>
        /// Lists the files of the snapshot whose id the grid click put in snapShotID and rebuilds
        /// treeView1 from them. The tree and the SnapView list are cleared first, so each view
        /// starts empty.
        /// </summary>
        private async void viewButton_Click(object sender, EventArgs e)
        {
            if (cn.checkCon(0))
            {
                TreeBuilder treeBuilder = new TreeBuilder();
                treeView1.Visible = true;
                restoreButton.Visible = true;
                restoreSnap.Visible = true;
                treeView1.Nodes.Clear();
                snapshot_output.Clear();
                progressBar1.Visible = true;
                var folderpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
                List<String> list = new List<String>();
                string bakPath = "";
                var cmd = Cli.Wrap("backup/lorvarix")
                    .WithWorkingDirectory(folderpath)
                    .WithArguments(args => args
                        .Add("ls")
                        .Add(snapShotID.Text)
                        .Add("--cache-dir").Add("cache")
                        .Add("--json")
                     )
                    .WithEnvironmentVariables(env => env
                        .Set("RESTIC_REPOSITORY", userobj.aws_url)
                        .Set("RESTIC_PASSWORD", userobj.dew_password)
                        .Set("AWS_ACCESS_KEY_ID", userobj.aws_access_key)
                        .Set("AWS_SECRET_ACCESS_KEY", userobj.aws_secret_key)
                                            );
                try
                {
                    await foreach (var cmdEvent in cmd.ListenAsync())
                    {
                        switch (cmdEvent)
                        {
                            case StartedCommandEvent started:
                                lblStatus.Text = "List snapshots Started :";
                                BackLogService("snapshots list Command :" + started.ProcessId, "_log");
                                progressBar1.Value = 10;
                                break;
                            case StandardOutputCommandEvent stdOut:
                                // Each non-empty stdout line is parsed as one SnapView and kept
                                // until exit: the record whose struct_type is "snapshot", then one
                                // per listed entry.
                                if (!string.IsNullOrEmpty(stdOut.Text) && stdOut.Text != "")
                                    snapshot_output.Add(JsonConvert.DeserializeObject<SnapView>(stdOut.Text));

                                lblStatus.Text = "snapshots in Process :";
                                BackLogService("snapshots list in Process :" + stdOut.Text, "_log");
                                // The bar climbs 1 per line from 10 and stops growing past 125.
                                // After 116 lines it reads 126, and later lines skip the
                                // increment, leaving the jump to 150 for exit.
                                if (progressBar1.Value > 125)
                                    continue;
                                else
                                    progressBar1.Value = progressBar1.Value + 1;
                                break;
                            case StandardErrorCommandEvent stdError:
                                lblStatus.Text = "Error :" + stdError.Text;
                                BackLogService("snapshots list Error :" + stdError.Text, "_error");
                                break;
                            case ExitedCommandEvent exited:
                                // Only entries typed "file" reach the tree, each prefixed with
                                // "@@". Directory entries are not added as such, and the snapshot
                                // record only feeds bakPath.
                                foreach (SnapView s in snapshot_output)
                                {
                                    if (s.struct_type == "snapshot")
                                    {
                                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                                        // Backslashes in the serialized paths array become
                                        // slashes: a stored C:\Users\a is serialized as
                                        // "C:\\Users\\a" and becomes "C:/Users/a".
                                        bakPath = serializer.Serialize(s.paths);
                                        bakPath = bakPath.Replace(@"\\", "/");
                                        bakPath = bakPath.Replace(@"\", @"/");
                                        bakPath = bakPath.Replace(@"\", @"/");
                                    }
                                    else if (s.type == "file")
                                        list.Add("@@" + s.path);

                                }
                                // The built RootNode becomes treeView1's single top node, which
                                // restoreButton_Click reads as Nodes[0].
                                string[] fileStrings = list.ToArray();
                                treeBuilder.AddItems(fileStrings);
                                treeView1.Nodes.Add(treeBuilder.RootNode);
                                treeView1.ExpandAll();

                                progressBar1.Value = 150;
                                lblStatus.Text = "Completed :";
                                BackLogService("snapshots list completed:" + exited.ExitCode, "_log");
                                break;

                        }


                    }
                }
                catch (CliWrap.Exceptions.CommandExecutionException ex)
                {
                    Console.WriteLine(ex.Message);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);

                }
            }
        }
        [STAThread]
        private async void restoreButton_Click(object sender, EventArgs e)
        {
            // Restores each checked tree path from the selected snapshot into a folder the user
            // picks, with one restore --include run per path, each awaited before the next.
            if (cn.checkCon(0))
            {
                string selectedPath = "";
                // FolderBrowserDialog needs a single-threaded apartment, so it runs on a new STA
                // thread. Join blocks the UI thread until the dialog closes, which makes
                // selectedPath final before it is read; Cancel leaves it empty and nothing is
                // restored.
                System.Threading.Thread t = new System.Threading.Thread(() =>
                {
                    var dialog = new System.Windows.Forms.FolderBrowserDialog();
                    dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                    dialog.ShowNewFolderButton = true;
                    if (dialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    selectedPath = dialog.SelectedPath;
                });

                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                t.Join();


                // Walks the children of the first root node, if the listing gave one. Each checked
                // node at any depth yields its FullPath, so a checked folder and its checked
                // children are each restored.
                List<string> nodeslist = treeView1.Nodes.Count > 0 ? HighlightCheckedNodes(treeView1.Nodes[0]) : new List<string>();
                // Needs both a target folder and at least one checked node, which also keeps the
                // division by nodeslist.Count below from ever seeing zero.
                if (selectedPath != "" && nodeslist.Count > 0)
                {
                    StructHandler structHandler = new StructHandler();
                    structHandler.LoadObject();
                    // Credentials are reloaded from the store here instead of taken from the
                    // form's userobj.
                    User userobj = structHandler.GetUser();
                    var folderpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
                    textBox1.Text = "";
                    textBox1.Visible = true;
                    progressBar1.Visible = true;
                    var folder = selectedPath;

                    if (snapShotID.Text != "")
                    {
                        int fileCount = 0;
                        // Splits 0–125 of the bar among the paths with integer division. Three
                        // paths give 41 each, so path 2 starts at 41 and output lines add 10 while
                        // the value is not above 82; more than 125 paths give 0.
                        int partCount = 125 / nodeslist.Count;
                        lblStatus.Text = "Restore snapshot Started :";
                        progressBar1.Value = 0;
                        foreach (string nodePath in nodeslist)
                        {
                            // TreeNode.FullPath joins node texts with the tree's path separator, a
                            // backslash by default, so a\b\c.txt becomes a/b/c.txt and any doubled
                            // slash is collapsed before being passed as --include.
                            string fpath = nodePath.Replace(@"\", "/");

                            fpath = fpath.Replace(@"//", "/");
                            fileCount = fileCount + 1;
                            var cmd = Cli.Wrap("backup/lorvarix")
                           .WithWorkingDirectory(folderpath)
                           .WithArguments(args => args
                               .Add("restore")
                               .Add(snapShotID.Text).Add("--target")
                               .Add(folder)
                               .Add("--include").Add(fpath)
                               .Add("--cache-dir").Add("cache")
                               .Add("--json")
                             )
                           .WithEnvironmentVariables(env => env
                               .Set("RESTIC_REPOSITORY", userobj.aws_url)
                               .Set("RESTIC_PASSWORD", userobj.dew_password)
                               .Set("AWS_ACCESS_KEY_ID", userobj.aws_access_key)
                               .Set("AWS_SECRET_ACCESS_KEY", userobj.aws_secret_key)
                                                   );
                            try
                            {
                                await foreach (var cmdEvent in cmd.ListenAsync())
                                {
                                    switch (cmdEvent)
                                    {
                                        case StartedCommandEvent started:
                                            lblStatus.Text = "Restoring :" + fpath;
                                            BackLogService("Restore started:" + started.ProcessId, "_log");
                                            progressBar1.Value = partCount * (fileCount - 1);
                                            break;
                                        case StandardOutputCommandEvent stdOut:
                                            if (!string.IsNullOrEmpty(stdOut.Text) && stdOut.Text != "")
                                                textBox1.AppendText(fpath);

                                            lblStatus.Text = "Restoring :" + fpath + " in Process :";
                                            BackLogService("Restore Process:" + stdOut.Text, "_log");
                                            if (progressBar1.Value > fileCount * partCount)
                                                continue;
                                            else
                                                progressBar1.Value = progressBar1.Value + 10;
                                            break;
                                        case StandardErrorCommandEvent stdError:
                                            lblStatus.Text = "Error :" + stdError.Text;
                                            BackLogService("Restore Error :" + stdError.Text, "_error");
                                            break;
                                        case ExitedCommandEvent exited:
                                            lblStatus.Text = "Restoring :" + fpath;
                                            BackLogService("Restore completed:" + exited.ExitCode, "_log");
                                            break;

                                    }


                                }
                            }
                            catch (CliWrap.Exceptions.CommandExecutionException ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);

                            }
                        }
                        // Set after the last path's run, whether each run ended normally or in one
                        // of the catches.
                        lblStatus.Text = "Completed";
                        progressBar1.Value = 150;
                    }
                }
            }

        }

        /// <summary>
        /// Depth-first walk below oParentNode that paints checked nodes yellow and the others
        /// white. It returns every checked node's FullPath, parent before children: under root R, a
        /// checked folder x with a checked file y yields R\x, then R\x\y. oParentNode itself is
        /// never included.
        /// </summary>
        public List<string> HighlightCheckedNodes(TreeNode oParentNode)
        {
            List<string> selecteditems = new List<string>();
            foreach (TreeNode oTreeNode in oParentNode.Nodes)
            {
                if (oTreeNode.Checked == true)
                {

                    oTreeNode.BackColor = Color.Yellow;
                    selecteditems.Add(oTreeNode.FullPath);
                }
                else
                {
                    //This is the code to remove the color when it is unchecked 
                    oTreeNode.BackColor = Color.White;
                }

                List<string> childPaths = HighlightCheckedNodes(oTreeNode);
                if (childPaths.Count > 0)
                    selecteditems.AddRange(childPaths);
            }
            return selecteditems;
        }

        /// <summary>
        /// Copies the id cell of the first selected cell's row into the hidden snapShotID box,
        /// which the view and both restore handlers pass to the tool.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridView1.SelectedCells.Count > 0)
            {
                viewButton.Enabled = true;
                restoreButton.Enabled = true;
                dataGridView1.DefaultCellStyle.SelectionBackColor = Color.Blue;
                int selectedrowindex = dataGridView1.SelectedCells[0].RowIndex;

                DataGridViewRow selectedRow = dataGridView1.Rows[selectedrowindex];
                snapShotID.Text = Convert.ToString(selectedRow.Cells["id"].Value);
            }

        }

        /// <summary>
        /// Clears the stored user id, name and password, persists them and restarts the program.
        /// </summary>
        private void logoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StructHandler structHandler = new StructHandler();
            structHandler.LoadObject();
            User obj = structHandler.GetUser();
            obj.user_id = 0;
            obj.user_name = "";
            obj.password = "";
            structHandler.SetUser(obj);
            structHandler.PersistObject();

            Application.Restart();
            // DBoard_FormClosing cancels closes and only hides the form, so the process is ended
            // here with Environment.Exit.
            Environment.Exit(0);
        }

        private void listView1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Restores the whole selected snapshot into a picked folder with no --include filter and
        /// streams the tool's own output into textBox1; the folder dialog runs on its own STA
        /// thread as in restoreButton_Click.
        /// </summary>
        private async void restoreSnap_Click(object sender, EventArgs e)
        {
            if (cn.checkCon(0))
            {
                string selectedPath = "";
                System.Threading.Thread t = new System.Threading.Thread(() =>
                {
                    var dialog = new System.Windows.Forms.FolderBrowserDialog();
                    dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                    dialog.ShowNewFolderButton = true;
                    if (dialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    selectedPath = dialog.SelectedPath;
                });

                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                t.Join();

                if (selectedPath != "")
                {
                    var folderpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
                    textBox1.Text = "";
                    textBox1.Visible = true;
                    progressBar1.Visible = true;
                    var folder = selectedPath;
                    if (snapShotID.Text != "")
                    {
                        var cmd = Cli.Wrap("backup/lorvarix")
                       .WithWorkingDirectory(folderpath)
                       .WithArguments(args => args
                           .Add("restore")
                           .Add(snapShotID.Text).Add("--target")
                           .Add(folder)
                           .Add("--cache-dir").Add("cache")
                           .Add("--json")
                         )
                       .WithEnvironmentVariables(env => env
                           .Set("RESTIC_REPOSITORY", userobj.aws_url)
                           .Set("RESTIC_PASSWORD", userobj.dew_password)
                           .Set("AWS_ACCESS_KEY_ID", userobj.aws_access_key)
                           .Set("AWS_SECRET_ACCESS_KEY", userobj.aws_secret_key)
                                               );
                        try
                        {
                            await foreach (var cmdEvent in cmd.ListenAsync())
                            {
                                switch (cmdEvent)
                                {
                                    case StartedCommandEvent started:
                                        lblStatus.Text = "Restore snapshot Started :";
                                        BackLogService("Restore started:" + started.ProcessId, "_log");
                                        progressBar1.Value = 10;
                                        break;
                                    case StandardOutputCommandEvent stdOut:
                                        if (!string.IsNullOrEmpty(stdOut.Text) && stdOut.Text != "")
                                            textBox1.AppendText(stdOut.Text);

                                        lblStatus.Text = "snapshots in Process :";
                                        BackLogService("Restore  in Process:" + stdOut.Text, "_log");
                                        // Adds 5 per line from 10 until the value passes 125, so
                                        // 24 lines bring it to 130, where it waits for exit's 150.
                                        if (progressBar1.Value > 125)
                                            continue;
                                        else
                                            progressBar1.Value = progressBar1.Value + 5;
                                        break;
                                    case StandardErrorCommandEvent stdError:
                                        lblStatus.Text = "Error :" + stdError.Text;
                                        BackLogService("Restore Error :" + stdError.Text, "_error");
                                        break;
                                    case ExitedCommandEvent exited:
                                        lblStatus.Text = "Completed :";
                                        BackLogService("Restore Completed:" + exited.ExitCode, "_log");
                                        progressBar1.Value = 150;
                                        break;

                                }


                            }
                        }
                        catch (CliWrap.Exceptions.CommandExecutionException ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Only echoes the node to the console; checked state is read later by
        /// HighlightCheckedNodes.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            System.Console.WriteLine(e.Node);
        }
        private void autoUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void backupFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets MYAPP_RESTART to FolderForm in this process's environment, which the restarted
            // instance inherits, then ends this process as logout does.
            Environment.SetEnvironmentVariable("MYAPP_RESTART", @"FolderForm"); Application.Restart(); Environment.Exit(0);
        }

        private void excludeFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same restart with MYAPP_RESTART set to FolderForm as the Backup Folder item.
            Environment.SetEnvironmentVariable("MYAPP_RESTART", @"FolderForm"); Application.Restart(); Environment.Exit(0);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Calls the handler directly rather than through PerformClick, so a backup still
            // starts while bnButton is hidden by the list view.
            bnButton_ClickAsync(bnButton, EventArgs.Empty);
        }

        private void dewTrayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Brings the window back from the tray and hides the icon; DBoard_FormClosing and
            // DBoard_Resize show the icon again when the window goes away.
            this.Show();
            WindowState = FormWindowState.Normal;
            dewTrayIcon.Visible = false;
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Environment.Exit does not raise FormClosing, which would otherwise cancel and hide,
            // so this is the tray's way to end the program; the exit code is 1.
            Environment.Exit(1);
        }
        private void DBoard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close, including the title-bar X, is cancelled and turned into hiding to the
            // tray, so the hourly timer keeps running.
            e.Cancel = true;
            Hide();
            dewTrayIcon.Visible = true;
        }
        private void DBoard_Resize(object sender, EventArgs e)
        {
            // Minimizing is treated like closing: the window leaves the taskbar and only the tray
            // icon remains.
            if (WindowState == FormWindowState.Minimized)
            {
                Hide();
                dewTrayIcon.Visible = true;
            }
        }
        private void showWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            WindowState = FormWindowState.Normal;
            dewTrayIcon.Visible = false;
        }
        private void trayBackupNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same direct call as the timers, so the tray can start a backup while the window is
            // hidden.
            bnButton_ClickAsync(bnButton, EventArgs.Empty);
        }

        private void DBoard_Shown(object sender, EventArgs e)
        {
            // When DBoard_Load flagged a backup, timer2 fires it 7 seconds (7000 ms) after the
            // form first appears. The backup handler stops timer2 at its end, and ticks arriving
            // while the run streams return at its timer1 guard.
            if (performBackUP)
            {
                timer2.Interval = 7000;
                timer2.Start();
            }
            timer1.Start();

        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            bnButton_ClickAsync(bnButton, EventArgs.Empty);

        }
        /// <summary>
        /// Appends one line to a per-day file under the log folder named dd-MM-yyyy plus partname
        /// plus .txt, so "_log" and "_error" lines go to two files per local day. OpenOrCreate with
        /// a seek to the end appends instead of overwriting, and FileShare.ReadWrite lets the file
        /// be open elsewhere meanwhile.
        /// </summary>
        private void BackLogService(string content, string partname)
        {
            if (!Directory.Exists(filepath + @"/log"))
            {
                Directory.CreateDirectory(filepath + @"/log");
            }
            string date = DateTime.Now.ToString("dd-MM-yyyy");

            FileStream objFilestream = new FileStream(filepath + @"/log/" + date + partname + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            StreamWriter objStreamWriter = new StreamWriter(objFilestream);
            objStreamWriter.BaseStream.Seek(0, SeekOrigin.End);
            objStreamWriter.WriteLine(content);
            objStreamWriter.Flush();
            objStreamWriter.Close();
            objFilestream.Close();

        }
        /// <summary>
        /// Starts DewAutoUpdate.exe from the executable's folder without waiting for it. A missing
        /// file or other start failure is reported in the status strip.
        /// </summary>
        private void RunInBackgroundApplication()
        {
            // Path to the background application executable
            string applicationPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/DewAutoUpdate.exe";

            try
            {
                // Create a process to run the application
                ProcessStartInfo procStartInfo = new ProcessStartInfo
                {
                    FileName = applicationPath,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };

                Process process = new Process
                {
                    StartInfo = procStartInfo
                };

                // Start the process
                process.Start();
                toolStripStatusLabel1.Text = "Auto update Application started and running";
            }
            catch (Exception ex)
            {
                toolStripStatusLabel1.Text = "Error: " + ex.Message;
            }
        }
        /// <summary>
        /// Returns whether a value named after the product exists in the current user's Run key;
        /// DBoard_Load rewrites that value only when this is true.
        /// </summary>
        private bool IsStartupEnabled()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                return key.GetValue(Application.ProductName) != null;
            }
        }
    }

}
