using System;
using System.Net.Http;

namespace FennoLin
{
    /// <summary>
    /// Tells whether the account server named by the AccountServer setting answers.
    /// </summary>
    public class Net
    {
        /// <summary>
        /// Asks the account server once, and again up to retries more times while it does not answer.
        /// </summary>
        public bool checkCon(int retries)
        {
            for (int attempt = 0; attempt <= retries; attempt++)
            {
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.Timeout = TimeSpan.FromSeconds(10);
                        HttpResponseMessage res = client.GetAsync(ManageStaff.ServerUrl).Result;
                        if (res.IsSuccessStatusCode)
                            return true;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return false;
        }
    }
}
