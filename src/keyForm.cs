using System;
using System.Windows.Forms;

namespace FennoLin
{
    public partial class keyForm : Form
    {
        public keyForm()
        {
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveKey())
            {
                // The restarted process signs in again with the new key.
                Application.Restart();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Stores the auth key and this machine's name, which the next login sends.
        /// </summary>
        internal bool SaveKey()
        {
            if (string.IsNullOrEmpty(txtKey.Text))
            {
                MessageBox.Show("Please enter your auth key", "Auth Key", MessageBoxButtons.OK);
                return false;
            }
            StructHandler structHandler = new StructHandler();
            User userobj = structHandler.GetUser();
            userobj.authKey = txtKey.Text;
            userobj.hostName = Environment.MachineName.ToString();
            structHandler.SetUser(userobj);
            structHandler.PersistObject();
            return true;
        }
    }
}
