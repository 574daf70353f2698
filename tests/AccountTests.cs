/*
 * Runs ManageStaff and Net against the account server fixture shared through the "app" collection.
 * The tests check the login reply for a right and a wrong password. They check that
 * update_lorvaRix stores the backup credentials and creates a repository folder, and that checkCon
 * turns false while the server is stopped.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace FennoLin.Tests
{
    [Collection("app")]
    public class AccountTests
    {
        private readonly AccountServer server;

        public AccountTests(AccountServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Blocks on login and parses the reply the same way LoginForm.SignIn does, but without any
        /// UI.
        /// </summary>
        private static StaffDetails Login(string username, string password)
        {
            ManageStaff st = new ManageStaff();
            st.user.username = username;
            st.user.password = password;
            return JsonConvert.DeserializeObject<StaffDetails>(st.login().Result);
        }

        [Fact]
        public void Login_gives_the_account_settings_or_the_servers_refusal()
        {
            // The logged-request assertion below expects this key in the login body, which login
            // reads through a new StructHandler.
            new StructHandler().GetUser().authKey = "KEY-1";
            StaffDetails stf = Login(AccountServer.Email, AccountServer.Password);
            Assert.Equal("success", stf.message);
            Assert.Equal(AccountServer.Email, stf.email);
            Assert.Equal(server.Repos, stf.aws_url);
            Assert.Equal("0", stf.fs_snapshot);
            Assert.False(string.IsNullOrEmpty(stf.aws_access_key));
            Assert.True(server.Logged(line => line.Contains("/login") && line.Contains("\"authKey\": \"KEY-1\"")));

            // A wrong password still gets a JSON reply, with the reason in message and no keys.
            StaffDetails refused = Login(AccountServer.Email, "wrong");
            Assert.Equal("Invalid e-mail or password", refused.message);
            Assert.Null(refused.aws_access_key);
        }

        [Fact]
        public void Update_lorvaRix_keeps_the_dew_credentials_and_creates_the_repository()
        {
            ManageStaff st = new ManageStaff();
            st.user_dtls.username = st.user_dtls.dew_username = AccountServer.Email;
            st.user_dtls.dewpassword = "demo@" + AccountServer.Password;
            Assert.Contains("\"message\"", st.update_lorvaRix().Result);

            // The repository is expected under the root, in a folder named by the account e-mail
            // that contains a config file.
            Assert.True(File.Exists(server.Repos + AccountServer.Email + "/config"));
            StaffDetails stf = Login(AccountServer.Email, AccountServer.Password);
            Assert.Equal(AccountServer.Email, stf.dew_username);
            Assert.Equal("demo@" + AccountServer.Password, stf.dewpassword);

            st.user_dtls.username = "nobody@example.com";
            Assert.Contains("Unknown account", st.update_lorvaRix().Result);
        }

        [Fact]
        public void CheckCon_is_false_while_the_server_does_not_answer()
        {
            Assert.True(new Net().checkCon(0));
            // checkCon(1) makes two attempts before returning false. The finally block starts the
            // server again so that later tests in the collection can still reach it.
            server.Stop();
            try
            {
                Assert.False(new Net().checkCon(1));
            }
            finally
            {
                server.Start();
            }
        }
    }
}
