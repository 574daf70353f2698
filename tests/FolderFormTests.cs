/*
 * Checks the folder form against the files it writes to a backup folder beside the entry assembly.
 * An empty include list is refused with a message, and no include.txt is written. Saved lists come
 * back as one line per folder in include.txt and exclude.txt, and a later form opens with them.
 * Each test first stores a signed-in user through UI.StoreUser. Dialogs are answered from another
 * thread by UI.AnswerDialog, which is started before the call that shows them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FennoLin.Tests
{
    [Collection("app")]
    public class FolderFormTests
    {
        private readonly AccountServer server;
        private readonly string backup = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/backup/";

        public FolderFormTests(AccountServer server)
        {
            this.server = server;
            // Sets a WindowsFormsSynchronizationContext on the test thread so the form's awaits
            // resume here; xunit builds a new instance for each test, so every test runs with it.
            UI.OnUiThread();
        }

        [Fact]
        public void Save_with_no_folder_to_back_up_gives_a_message_and_writes_nothing()
        {
            UI.StoreUser(server, DateTime.UtcNow.Ticks).include_folders = "";
            // Deleted first so that its absence at the end shows SaveFolders wrote nothing, rather
            // than a file left by an earlier test.
            File.Delete(backup + "include.txt");
            using (FolderForm form = new FolderForm())
            {
                form.Show();
                // Started before SaveFolders so the message box it raises is read and closed; the
                // box's text becomes message.Result.
                var message = UI.AnswerDialog();
                Assert.False(form.SaveFolders());
                Assert.Equal("Please add a folder to back up", message.Result);
            }
            Assert.False(File.Exists(backup + "include.txt"));
        }

        [Fact]
        public void Save_writes_the_lists_for_lorvarix_and_the_form_opens_with_them_next_time()
        {
            User user = UI.StoreUser(server, DateTime.UtcNow.Ticks);
            user.include_folders = user.exclude_folders = "";
            using (FolderForm form = new FolderForm())
            {
                form.Show();
                UI.Field<ListBox>(form, "lstInclude").Items.AddRange(new object[] { "/data/alpha", "/data/beta" });
                UI.Field<ListBox>(form, "lstExclude").Items.Add("/data/alpha/skip");
                Assert.True(form.SaveFolders());
            }
            Assert.Equal(new[] { "/data/alpha", "/data/beta" }, File.ReadAllLines(backup + "include.txt"));
            Assert.Equal(new[] { "/data/alpha/skip" }, File.ReadAllLines(backup + "exclude.txt"));

            StructHandler structHandler = new StructHandler();
            // Loads the store again before the second form opens, so the lists that form shows
            // come from what was saved.
            structHandler.LoadObject();
            using (FolderForm form = new FolderForm())
            {
                form.Show();
                ListBox include = UI.Field<ListBox>(form, "lstInclude");
                Assert.Equal(new[] { "/data/alpha", "/data/beta" }, include.Items.Cast<string>());
                Assert.Equal(new[] { "/data/alpha/skip" }, UI.Field<ListBox>(form, "lstExclude").Items.Cast<string>());

                include.SelectedItem = "/data/beta";
                // Removing beta and saving again checks that a removal is also written out,
                // leaving only alpha in include.txt.
                UI.Field<Button>(form, "btnRemoveInclude").PerformClick();
                Assert.True(form.SaveFolders());
            }
            Assert.Equal(new[] { "/data/alpha" }, File.ReadAllLines(backup + "include.txt"));
        }
    }
}
