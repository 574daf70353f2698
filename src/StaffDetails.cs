namespace FennoLin
{
    /// <summary>
    /// The account server's reply to login: message is "success" or the reason it refused.
    /// </summary>
    public class StaffDetails
    {
        public string message;
        public int user_id;
        public string email;
        public string aws_access_key;
        public string aws_secret_key;
        public string aws_url;
        public string dew_username;
        public string dewpassword;
        public string fs_snapshot;
        public string download_rate;
        public string upload_rate;
        public string prune_limit;
    }
}
