/*
 * Starts the Windows Forms client: it loads the saved user record, uses it to choose which form to
 * open, and writes that record back to disk. Main reads the record through StructHandler, checks
 * for credentials and a server connection, logs in, copies the cloud and rate settings from the
 * login reply into the record, saves it, and then opens the folder, login, key or dashboard form.
 * StructHandler keeps one static User shared by every instance, so GetUser, SetUser, LoadObject
 * and PersistObject all act on the same object. LoadObject must run before GetUser for saved
 * values to show. The record is written as an ordered string array, with three secret fields
 * encrypted for the current Windows user.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Web;
using CliWrap;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using FennoLin.Properties;


namespace FennoLin
{  
    static class Program
    {

        public const string DefaultConfigFile = "update.xml";

        /// <summary>
        /// Built from the root of the drive that holds the entry assembly, so the work folder sits
        /// on that drive rather than beside the executable.
        /// </summary>
        public static string WorkPath = Path.GetPathRoot(Assembly.GetEntryAssembly().Location) + "\\dewapp\\work";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        async static Task Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            User userobj = new User();
            StructHandler structHandler = new StructHandler();
            Net cn = new Net();
            SplashScreen loading_screen = new SplashScreen();
            // Fills the shared static User from the data file, if the file exists; GetUser then
            // returns that same object, so later edits to userobj change the shared record.
            structHandler.LoadObject();
            userobj = structHandler.GetUser();
            // Read again before the folder check; a value of "FolderForm" skips the include-list
            // branch and opens FolderForm instead.
            var wasRestarted = Environment.GetEnvironmentVariable("MYAPP_RESTART");
            // An empty or null key is replaced and the host name is recorded, so the record
            // carries both before anything is saved.
            if(userobj.authKey == "" || string.IsNullOrEmpty(userobj.authKey) )
            {
                userobj.authKey = "YOUR_AUTH_KEY";
                userobj.hostName = Environment.MachineName.ToString();                    
            }
            if (userobj.authKey == "" || string.IsNullOrEmpty(userobj.authKey))
            {
                Application.Run(new keyForm());
            }
            else
            {
                // A saved user name and password are both needed to log in without prompting; if
                // either is missing, LoginForm opens instead.
                if (userobj.user_name != "" && !string.IsNullOrEmpty(userobj.user_name) && userobj.password != "" && !string.IsNullOrEmpty(userobj.password))
                {
                   
                    ManageStaff st = new ManageStaff();
                    
                    // If the connection check fails, a message is shown and control falls through
                    // to SetStartup and the dashboard without logging in.
                    if (cn.checkCon(0))
                    {
                        st.user.username = userobj.user_name;
                        st.user.password = userobj.password;
                        //Get User details
                        var loginTask = Task.Run(()=> st.login());
                        // Blocks Main until login finishes; its string result is parsed as JSON
                        // into StaffDetails.
                        loginTask.Wait();
                        StaffDetails stf = JsonConvert.DeserializeObject<StaffDetails>(loginTask.Result);
                        if(stf.message=="success")
                        {
                            if (!System.String.IsNullOrEmpty(stf.aws_access_key) && !System.String.IsNullOrEmpty(stf.aws_secret_key))
                            {
                                string filepath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + "/backup/include.txt";
                                // Requires backup/include.txt beside the executable to exist with
                                // at least one byte; otherwise FolderForm opens.
                                if ((File.Exists(filepath) && new System.IO.FileInfo(filepath).Length != 0) && wasRestarted != "FolderForm")
                                {
                                    if (System.String.IsNullOrEmpty(stf.dew_username) || System.String.IsNullOrEmpty(stf.dewpassword))
                                    {
                                        // The backup password is the part of the user name before
                                        // the first '@', then '@', then the account password:
                                        // "x@y" with "pw" gives "x@pw".
                                        string pwd = st.user.username.Split('@').First() + "@" + st.user.password;
                                        st.user_dtls.dew_username = userobj.dew_user_name = st.user.username;
                                        st.user_dtls.dewpassword = userobj.dew_password = pwd;
                                        //Set user infor into Local
                                        userobj.user_id = stf.user_id;
                                        userobj.user_name = stf.email;
                                        userobj.password = st.user.password;
                                        userobj.aws_access_key = stf.aws_access_key;
                                        userobj.aws_secret_key = stf.aws_secret_key;
                                        // The login reply's base URL has the user name appended,
                                        // so each account gets its own path.
                                        userobj.aws_url = stf.aws_url + st.user.username;
                                        userobj.fs_snapshot = stf.fs_snapshot;
                                        userobj.download_rate = stf.download_rate;
                                        userobj.upload_rate = stf.upload_rate;
                                        userobj.prune_limit = stf.prune_limit;
                                        // SetUser is given the same object GetUser returned, so
                                        // the main effect here is PersistObject writing it to
                                        // disk.
                                        structHandler.SetUser(userobj);
                                        structHandler.PersistObject();

                                        //update Local info to the server

                                        st.user_dtls.username = st.user.username;
                                        // The returned task is discarded, so Main goes on to the
                                        // dashboard without waiting for it to finish.
                                        _ = st.update_lorvaRix();
                                    }
                                    else
                                    {
                                        //Set user infor into Local
                                        userobj.aws_access_key = stf.aws_access_key;
                                        userobj.aws_secret_key = stf.aws_secret_key;
                                        userobj.aws_url = stf.aws_url + st.user.username;
                                        userobj.fs_snapshot = stf.fs_snapshot;
                                        userobj.download_rate = stf.download_rate;
                                        userobj.upload_rate = stf.upload_rate;
                                        userobj.prune_limit = stf.prune_limit;
                                        structHandler.SetUser(userobj);
                                        structHandler.PersistObject();
                                        // Adds the logon entry before the dashboard opens; the
                                        // return stops control from reaching the SetStartup and
                                        // DBoard calls at the end of Main.
                                        SetStartup();
                                        Application.Run(new DBoard());
                                        return;
                                    }
                                }
                                else
                                {
                                    // Environment.SetEnvironmentVariable without a target changes
                                    // only this process's environment.
                                    Environment.SetEnvironmentVariable("MYAPP_RESTART", "0");
                                    loading_screen.Hide();
                                    Application.Run(new FolderForm());
                                    return;
                                }
                            }
                            else
                            {
                                // Both cloud keys must be non-empty; if either is missing, the app
                                // exits after this message.
                                MessageBox.Show("Your backup service not configured properly, Please contact Support");
                                return;
                            }
                        }
                        else
                        {
                            // Any message other than "success" is shown to the user, and the key
                            // form opens.
                            MessageBox.Show(stf.message, "!!ERROR!!", MessageBoxButtons.OK);
                            Application.Run(new keyForm());
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Server Connectivity Failed", "Connection Failed", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    Application.Run(new LoginForm());
                    return;
                }
                // Reached after the first-time branch that set the backup credentials, and after a
                // failed connection check.
                SetStartup();
                Application.Run(new DBoard());
            }

            

        }

        /// <summary>
        /// Adds a per-user Run entry so the app starts minimised at Windows logon. An existing
        /// value is left as it is, even if it points elsewhere, and any exception is ignored.
        /// </summary>
        private static void SetStartup()
        {
            try
            {
                string keyName = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run";
                string valueName = "DewBackUp";
                if (Registry.GetValue(keyName, valueName, null) == null)
                {
                    // Perform action if registry key not exist
                    string value = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\FennoLin.exe --start-minimized";
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                    {
                        key.SetValue(valueName, value);
                        key.Dispose();
                        key.Flush();
                    }
                }
                else
                {

                }

            }
            catch (Exception ex)
            {
                
            }
        }
    }

    /// <summary>
    /// Field order here matches the index order PersistObject and LoadObject use for the stored
    /// array, but the class itself is not what gets serialized.
    /// </summary>
    [Serializable]
    public class User
    {
        public int user_id;
        public string user_name;
        public string password;
        public string aws_url;
        public string aws_access_key;
        public string aws_secret_key;
        public string dew_user_name;
        public string dew_password;
        public string fs_snapshot;
        public string download_rate;
        public string upload_rate;
        public string prune_limit;
        public string include_folders;
        public string exclude_folders;
        public string authKey;
        public string hostName;
        public string errorMessage;
        public long last_timestamp;
    }

    public class StructHandler
    {
        /// <summary>
        /// Static, so every StructHandler shares one record; SetUser replaces it for all of them.
        /// </summary>
        static User userob = new User();
        static readonly String _filePath = Path.GetPathRoot(Assembly.GetEntryAssembly().Location)+ "\\dewapp\\lorvaRixApp_data.bin";

        /// <summary>
        /// Creates the dewapp folder at the drive root, because File.Open in PersistObject cannot
        /// create missing folders; failures are only written to the console.
        /// </summary>
        public StructHandler()
        {
            String homePath;
            try {
                homePath = Path.GetPathRoot(Assembly.GetEntryAssembly().Location)  + "\\dewapp\\";
                if (!Directory.Exists(homePath))
                {
                    Directory.CreateDirectory(homePath);
                   
                }
            } catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public void SetUser(User user)
        {
            userob = user;
        }
        public User GetUser()
        {
            return userob;
        }

        public void PersistObject()
        {
            try
            {

                Console.WriteLine("PersistObject: Started");
                // OpenOrCreate opens an existing file without truncating it, and writing starts at
                // the beginning.
                FileStream fs = System.IO.File.Open(_filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);

                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The positions 0 to 17 are the file format: LoadObject reads the same indexes, so
                // adding or reordering a field must change both places together. Numbers are
                // stored as text, for example user_id 42 as "42".
                string[] userCred = { userob.user_id.ToString(), userob.user_name, Protect(userob.password), userob.aws_url, userob.aws_access_key, Protect(userob.aws_secret_key), userob.dew_user_name, Protect(userob.dew_password), userob.fs_snapshot, userob.download_rate, userob.upload_rate, userob.prune_limit, userob.include_folders, userob.exclude_folders, userob.authKey, userob.hostName, userob.errorMessage, userob.last_timestamp.ToString() };
                bf.Serialize(fs, userCred);
                fs.Dispose();


                Console.WriteLine("PersistObject: Ended");
            } catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// When the file is missing, the shared record keeps its current values. Any error is
        /// written to the console, and fields assigned before the failure keep their new values.
        /// </summary>
        public void LoadObject()
        {
            
            try
            {
                
                Console.WriteLine("LoadObject: Started");
                if (System.IO.File.Exists(_filePath))
                {
                    using System.IO.FileStream fs = System.IO.File.Open(_filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // Restricts deserialization to strings and string arrays, so any other type
                    // named in the file stops the read.
                    bf.Binder = new StringArrayBinder();
                    String[] userCred = (String[])bf.Deserialize(fs);
                    // int.Parse and long.Parse throw on non-numeric text; the catch below then
                    // ends the load.
                    userob.user_id = int.Parse(userCred[0]);
                    userob.user_name = userCred[1];
                    userob.password = Unprotect(userCred[2]);
                    userob.aws_url = userCred[3];
                    userob.aws_access_key = userCred[4];
                    userob.aws_secret_key = Unprotect(userCred[5]);
                    userob.dew_user_name = userCred[6];
                    userob.dew_password = Unprotect(userCred[7]);
                    userob.fs_snapshot = userCred[8];
                    userob.download_rate = userCred[9];
                    userob.upload_rate = userCred[10];
                    userob.prune_limit = userCred[11];
                    userob.include_folders = userCred[12];
                    userob.exclude_folders = userCred[13];
                    userob.authKey = userCred[14];
                    userob.hostName = userCred[15];
                    userob.errorMessage = userCred[16];
                    userob.last_timestamp = long.Parse( userCred[17]);
                }

                Console.WriteLine("LoadObject: Ended");
            } catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        // The account password, the backup password made from it and the cloud secret key are
        // stored encrypted for the current Windows user. A value stored before that reads back as
        // it is, and is encrypted at the next save.
        private static string Protect(string value)
        {
            // Null stays null. Otherwise the UTF-8 bytes are encrypted with DPAPI for the current
            // Windows user and Base64-encoded, so only that user on the same machine can read them
            // back.
            return value == null ? null : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
        }

        private static string Unprotect(string value)
        {
            try
            {
                // Reverses Protect: Base64-decodes the text, decrypts it for the current user,
                // then reads it as UTF-8.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                // Text that is not Base64 or does not decrypt is returned unchanged. A null value
                // throws in FromBase64String and so comes back as null.
                return value;
            }
        }

        // Only allows the string array stored in the data file to be read back.
        private sealed class StringArrayBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Returning null lets the formatter resolve the type itself, which is allowed only
                // for these two names.
                if (typeName == typeof(string[]).FullName || typeName == typeof(string).FullName)
                {
                    return null;
                }
                // Any other type name stops deserialization; LoadObject catches this and keeps the
                // record it already had.
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in data file: " + typeName);
            }
        }
    }
}
