using System;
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
            StructHandler stucthand = new StructHandler();
            stucthand.LoadObject();
            return stucthand.GetUser();
        }

        private static string SignIn(LoginForm form, string email, string password, bool accepted)
        {
            UI.Field<TextBox>(form, "txtEmail").Text = email;
            UI.Field<TextBox>(form, "txtPassword").Text = password;
            var message = UI.AnswerDialog();
            Assert.Equal(accepted, form.SignIn());
            return accepted ? null : message.Result;
        }

        [Fact]
        public void LoginForm_stores_only_a_login_that_the_server_accepts()
        {
            User user = UI.StoreUser(server, DateTime.UtcNow.Ticks);
            user.user_name = user.password = "";
            new StructHandler().PersistObject();
            using (LoginForm form = new LoginForm())
            {
                form.Show();
                int requests = server.Log.Count;
                Assert.Equal("Please enter your e-mail and password", SignIn(form, AccountServer.Email, "", false));
                Assert.Equal(requests, server.Log.Count);

                Assert.Equal("Invalid e-mail or password", SignIn(form, AccountServer.Email, "wrong", false));
                Assert.Equal("", Stored().password);

                SignIn(form, AccountServer.Email, AccountServer.Password, true);
                Assert.Equal(AccountServer.Email, Stored().user_name);
                Assert.Equal(AccountServer.Password, Stored().password);
            }
        }

        [Fact]
        public void KeyForm_stores_the_key_that_the_next_login_sends()
        {
            UI.StoreUser(server, DateTime.UtcNow.Ticks).authKey = "";
            using (keyForm form = new keyForm())
            {
                form.Show();
                var message = UI.AnswerDialog();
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
            Task.Run(() => st.login()).Wait();
            Assert.True(server.Logged(line => line.Contains("\"authKey\": \"KEY-42\", \"hostName\": \"" + Environment.MachineName + "\"")));
        }
    }
}
