/*
 * Takes an e-mail and password, checks that the account server answers, and sends the login. Only
 * a reply whose message is "success" gets the typed credentials stored and the application
 * restarted.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace FennoLin
{
    public partial class LoginForm : Form
    {
        Net cn = new Net();

        public LoginForm()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (SignIn())
            {
                // Main carries on with the stored login in the restarted process.
                Application.Restart();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Asks the account server and stores the login it accepts. Any other reply is shown and
        /// nothing is stored.
        /// </summary>
        internal bool SignIn()
        {
            if (string.IsNullOrEmpty(txtEmail.Text) || string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show("Please enter your e-mail and password", "Login", MessageBoxButtons.OK);
                return false;
            }
            // checkCon(0) makes a single attempt with no retries, so an unreachable server fails
            // within the 10-second timeout.
            if (!cn.checkCon(0))
            {
                MessageBox.Show("Server Connectivity Failed", "Connection Failed", MessageBoxButtons.OK);
                return false;
            }
            ManageStaff st = new ManageStaff();
            st.user.username = txtEmail.Text;
            st.user.password = txtPassword.Text;
            // Running login on the thread pool keeps its awaits off the UI synchronization
            // context. Result blocks the UI thread until the reply arrives; awaiting on that
            // context would wait for the blocked thread.
            var loginTask = Task.Run(() => st.login());
            StaffDetails stf = JsonConvert.DeserializeObject<StaffDetails>(loginTask.Result);
            if (stf.message != "success")
            {
                MessageBox.Show(stf.message, "!!ERROR!!", MessageBoxButtons.OK);
                return false;
            }
            StructHandler structHandler = new StructHandler();
            User userobj = structHandler.GetUser();
            // The values stored are the ones that were sent, not any taken from the reply.
            userobj.user_name = st.user.username;
            userobj.password = st.user.password;
            structHandler.SetUser(userobj);
            structHandler.PersistObject();
            return true;
        }
    }
}
