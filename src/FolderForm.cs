/*
 * Lets the user choose folders to back up and folders to leave out, then saves both lists. On
 * load, both list boxes are filled from the stored user record, and Add and Remove edit them. Save
 * writes one folder per line to backup/include.txt and backup/exclude.txt beside the program,
 * stores the same lists in the record, and restarts the application. Adding a folder blocks the UI
 * thread while a folder dialog runs on its own thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace FennoLin
{
    public partial class FolderForm : Form
    {
        /// <summary>
        /// Both the load handler and SaveFolders use this handler through GetUser, and SaveFolders
        /// also calls SetUser and PersistObject on it.
        /// </summary>
        private StructHandler structHandler = new StructHandler();

        public FolderForm()
        {
            InitializeComponent();
        }

        private void FolderForm_Load(object sender, EventArgs e)
        {
            // The stored lists hold one folder a line.
            User userobj = structHandler.GetUser();
            // A null or empty stored list adds nothing. Otherwise the text is split on '\n', the
            // separator SaveFolders joins with, so two paths joined by a newline come back as two
            // entries.
            if (!string.IsNullOrEmpty(userobj.include_folders))
                lstInclude.Items.AddRange(userobj.include_folders.Split('\n'));
            if (!string.IsNullOrEmpty(userobj.exclude_folders))
                lstExclude.Items.AddRange(userobj.exclude_folders.Split('\n'));
        }

        private void btnAddInclude_Click(object sender, EventArgs e)
        {
            addFolder(lstInclude);
        }

        private void btnAddExclude_Click(object sender, EventArgs e)
        {
            addFolder(lstExclude);
        }

        private void btnRemoveInclude_Click(object sender, EventArgs e)
        {
            lstInclude.Items.Remove(lstInclude.SelectedItem);
        }

        private void btnRemoveExclude_Click(object sender, EventArgs e)
        {
            lstExclude.Items.Remove(lstExclude.SelectedItem);
        }

        private void addFolder(ListBox list)
        {
            // Stays empty when the dialog is cancelled, and the check after Join treats that as no
            // choice.
            string selectedPath = "";
            // FolderBrowserDialog needs a single-threaded apartment, as in DBoard's restore.
            Thread t = new Thread(() =>
            {
                var dialog = new FolderBrowserDialog();
                dialog.ShowNewFolderButton = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                    selectedPath = dialog.SelectedPath;
            });
            // The apartment state must be set before Start. Join then holds the UI thread until
            // the dialog closes, so selectedPath is final when it is read.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            // Contains compares whole strings and is case-sensitive, so picking the same folder
            // twice keeps one entry, while C:\Data and c:\data both stay.
            if (selectedPath != "" && !list.Items.Contains(selectedPath))
                list.Items.Add(selectedPath);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveFolders())
            {
                // Main opens the dashboard in the restarted process.
                Application.Restart();
                // Ends this process at once so that only the restarted one keeps running.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Writes backup/include.txt and backup/exclude.txt beside the program, one folder a line,
        /// for lorvarix's --files-from and --exclude-file, and stores both lists.
        /// </summary>
        internal bool SaveFolders()
        {
            // At least one included folder is needed. An empty exclude list is allowed; it writes
            // an empty exclude.txt and stores an empty string.
            if (lstInclude.Items.Count == 0)
            {
                MessageBox.Show("Please add a folder to back up", "Backup Folders", MessageBoxButtons.OK);
                return false;
            }
            string[] include = lstInclude.Items.Cast<string>().ToArray();
            string[] exclude = lstExclude.Items.Cast<string>().ToArray();
            // CreateDirectory does nothing when the folder already exists, and WriteAllLines then
            // overwrites both files.
            var folderpath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"/backup";
            Directory.CreateDirectory(folderpath);
            File.WriteAllLines(folderpath + "/include.txt", include);
            File.WriteAllLines(folderpath + "/exclude.txt", exclude);
            User userobj = structHandler.GetUser();
            userobj.include_folders = string.Join("\n", include);
            userobj.exclude_folders = string.Join("\n", exclude);
            structHandler.SetUser(userobj);
            structHandler.PersistObject();
            return true;
        }
    }
}
