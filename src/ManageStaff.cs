using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FennoLin
{
    /// <summary>
    /// The account server's client. Each call posts JSON to the server's address plus the call's
    /// name and returns the server's JSON reply as a string.
    /// </summary>
    public class ManageStaff
    {
        public static readonly string ServerUrl = ConfigurationManager.AppSettings["AccountServer"];

        public StaffLogin user = new StaffLogin();
        public StaffDtls user_dtls = new StaffDtls();

        /// <summary>
        /// Signs user in. The stored authKey and hostName go with it.
        /// </summary>
        public async Task<string> login()
        {
            User stored = new StructHandler().GetUser();
            return await post("login", new { user.username, user.password, stored.authKey, stored.hostName });
        }

        /// <summary>
        /// Sends the backup program's user name and password for the account.
        /// </summary>
        public async Task<string> update_lorvaRix()
        {
            return await post("update_lorvaRix", user_dtls);
        }

        private async Task<string> post(string action, object body)
        {
            using (HttpClient client = new HttpClient())
            {
                StringContent content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                HttpResponseMessage res = await client.PostAsync(ServerUrl + action, content).ConfigureAwait(false);
                return await res.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }
    }

    public class StaffLogin
    {
        public string username;
        public string password;
    }

    public class StaffDtls
    {
        public string username;
        public string dew_username;
        public string dewpassword;
    }
}
