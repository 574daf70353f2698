/*
 * Checks sign-in and auth-key handling against the stub account server. The tests cover which
 * logins get stored, what Program.Main opens when the stored login is refused, and which key and
 * host name the next login sends. Stored reads the user back through a new StructHandler after
 * LoadObject. For a rejected attempt, SignIn returns the text of the message box that
 * UI.AnswerDialog closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace FennoLin.Tests
{
    [Collection("app")]
    public class SignInFormTests
    {
        private readonly AccountServer server;

        public SignInFormTests(AccountServer server)
        {
            this.server = server;
            UI.OnUiThread();
        }

        private static User Stored()
        {
            StructHandler structHandler = new StructHandler();
            structHandler.LoadObject();
            return structHandler.GetUser();
        }

        private static string SignIn(LoginForm form, string email, string password, bool accepted)
        {
            UI.Field<TextBox>(form, "txtEmail").Text = email;
            UI.Field<TextBox>(form, "txtPassword").Text = password;
            // No dialog is answered for an accepted login: one left waiting would close the next test's.
            var message = accepted ? null : UI.AnswerDialog();
            Assert.Equal(accepted, form.SignIn());
            return accepted ? null : message.Result;
        }

        [Fact]
        public void LoginForm_stores_only_a_login_that_the_server_accepts()
        {
            User user = UI.StoreUser(server, DateTime.UtcNow.Ticks);
            user.user_name = user.password = "";
            // The cleared login is persisted so the form starts without a stored password; the
            // check against "" after the wrong-password attempt depends on this.
            new StructHandler().PersistObject();
            using (LoginForm form = new LoginForm())
            {
                form.Show();
                // Counted before the empty-password attempt; an unchanged count afterwards shows
                // the form refused it without sending any request to the server.
                int requests = server.Log.Count;
                Assert.Equal("Please enter your e-mail and password", SignIn(form, AccountServer.Email, "", false));
                Assert.Equal(requests, server.Log.Count);

                Assert.Equal("Invalid e-mail or password", SignIn(form, AccountServer.Email, "wrong", false));
                Assert.Equal("", Stored().password);

                SignIn(form, AccountServer.Email, AccountServer.Password, true);
                Assert.Equal(AccountServer.Email, Stored().user_name);
                Assert.Equal(AccountServer.Password, Stored().password);
                // The store file must not contain the password as plain text, even though Stored
                // reads back the same value.
                Assert.DoesNotContain(AccountServer.Password, File.ReadAllText(server.Store));
            }
        }

        [Fact]
        public void Main_opens_keyForm_and_no_dashboard_when_the_server_refuses_the_stored_login()
        {
            UI.StoreUser(server, DateTime.UtcNow.Ticks).password = "wrong";
            new StructHandler().PersistObject();
            var message = UI.AnswerDialog();
            // Closes keyForm as a user would, then ends a dashboard that opens after it.
            var dashboard = Task.Run(() =>
            {
                // Waits for keyForm, disposes it, then waits for DBoard; returns false when either
                // one fails to appear within 25 polls of 200 ms, about 5 seconds.
                foreach (Type shown in new[] { typeof(keyForm), typeof(DBoard) })
                {
                    Form form = null;
                    for (int i = 0; i < 25 && form == null; i++)
                    {
                        Thread.Sleep(200);
                        // OpenForms can change while this thread enumerates it, which throws
                        // InvalidOperationException; the poll is then simply retried.
                        try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == shown && f.Visible && f.IsHandleCreated); }
                        catch (InvalidOperationException) { }
                    }
                    if (form == null)
                        return false;
                    // Invoke runs Dispose on the thread that owns the form's handle.
                    form.Invoke((Action)form.Dispose);
                }
                return true;
            });
            ((Task)typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)).Wait();
            Assert.Equal("Invalid e-mail or password", message.Result);
            // False is the result when no dashboard appears after keyForm has been closed.
            Assert.False(dashboard.Result);
        }

        [Fact]
        public void KeyForm_stores_the_key_that_the_next_login_sends()
        {
            UI.StoreUser(server, DateTime.UtcNow.Ticks).authKey = "";
            using (keyForm form = new keyForm())
            {
                form.Show();
                var message = UI.AnswerDialog();
                // An empty key is refused with a message, and SaveKey returns false.
                Assert.False(form.SaveKey());
                Assert.Equal("Please enter your auth key", message.Result);

                UI.Field<TextBox>(form, "txtKey").Text = "KEY-42";
                Assert.True(form.SaveKey());
            }
            Assert.Equal("KEY-42", Stored().authKey);
            Assert.Equal(Environment.MachineName, Stored().hostName);

            ManageStaff st = new ManageStaff();
            st.user.username = AccountServer.Email;
            st.user.password = AccountServer.Password;
            // Runs the login on the thread pool, away from the synchronization context set in the
            // constructor, and blocks until it finishes.
            Task.Run(() => st.login()).Wait();
            // The request is matched by its JSON text, so the key and host name must appear next
            // to each other in exactly this format; Logged polls for up to 10 seconds because
            // lines reach Log asynchronously.
            Assert.True(server.Logged(line => line.Contains("\"authKey\": \"KEY-42\", \"hostName\": \"" + Environment.MachineName + "\"")));
        }
    }
}
