using System;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using System.Web;

namespace OutLookNewAddins
{
	internal class Registration
	{
		public Registration()
		{
		}

        public bool IsOnTrial()
        {
            if (this.TrialDaysLeft > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Days since the assembly file was last written, clamped to 0..15. Partial days are
        /// dropped: written 3 days 20 hours ago gives ts.Days = 3, so 12 days are left.
        /// </summary>
        public int TrialDaysLeft
        {
            get
            {
                FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);

                TimeSpan ts = DateTime.Now - fi.LastWriteTime;

                // A write time in the future gives negative days and counts as expired, the same
                // as day 15 or later.
                if (ts.Days > 15 || ts.Days < 0)
                {
                    return 0;
                }
                return (15 - ts.Days);
            }
        }

        public bool IsRegistered
        {
            get
            {
                // This will check if we have been registered
                Microsoft.Win32.RegistryKey run=Microsoft.Win32.Registry.CurrentUser;

                // CreateSubKey opens or creates each level, so just reading
                // HKCU\Software\<company>\<title> also creates the keys.
                run=run.CreateSubKey("Software");
                run=run.CreateSubKey(this.AssemblyCompany);
                Microsoft.Win32.RegistryKey key = run.CreateSubKey(this.AssemblyTitle);
                string val=key.GetValue("License Key", "").ToString();
                // Malformed Base64, or a decoded value shorter than the 4-byte salt, throws, and
                // the empty catch turns that into false.
                try
                {
                    byte [] hashData = Convert.FromBase64String(val);
                    // The value hashed is the assembly version string, so a stored hash only
                    // matches the version it was made for.
                    if (ComparePasswordToHash(Assembly.GetExecutingAssembly().GetName().Version.ToString(), hashData) == true)
                    {
                        return true;
                    }
                }

                catch
                {
                }
                // if we arent registered, or we cant verify then return false
                return false;
            }
        }

        public bool Register(string Key)
        {
            // Only the empty string is rejected before the request is sent.
            if (Key == "")
            {
                return false;
            }

            StringBuilder resultsBuilder = new StringBuilder();
            Byte[] buffer = new Byte[8192];
            // The key is URL-encoded so characters such as & or + stay inside the single
            // LicenseKey value.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://www.vendor-registration.example/register.aspx?LicenseKey=" + HttpUtility.UrlEncode(Key));
            try
            {
                // Any network or HTTP error is swallowed, which leaves the builder empty, so the
                // method returns false.
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                Stream respStream = resp.GetResponseStream();
                string tempString = null;
                int count = 0;

                do
                {
                    // Read returns 0 at end of stream. Chunks are decoded separately, which is
                    // fine for single-byte ASCII, and are appended so a reply split across reads
                    // is joined.
                    count = respStream.Read(buffer, 0, buffer.Length);
                    if (count != 0)
                    {
                        tempString = Encoding.ASCII.GetString(buffer, 0, count);
                        resultsBuilder.Append(tempString);
                    }
                }
                while (count > 0); // any more data to read?
            }
            catch
            {
            }


            // if the results say that we are registered lets record that
            // in the registry
            if (resultsBuilder.ToString().ToLower() == "true")
            {
                // lets update the application's registration
                Microsoft.Win32.RegistryKey run = Microsoft.Win32.Registry.CurrentUser;

                run = run.CreateSubKey("Software");
                run = run.CreateSubKey(this.AssemblyCompany);
                Microsoft.Win32.RegistryKey key = run.CreateSubKey(this.AssemblyTitle);
                // The key is stored exactly as it was passed in.
                key.SetValue("License Key", Key);

                return true;
            }


            return false;


        }

        /// <summary>
        /// hashData is the hash followed by a 4-byte salt. SHA-1 yields 20 bytes, so a match needs
        /// 24 bytes (32 Base64 characters); any other length returns false.
        /// </summary>
        private bool ComparePasswordToHash(string password, byte[] hashData)
        {
            // hash data is the full Base64 decoded byte array derived from the Base64-format
            // hash string that was stored previously (e.g. stored in a database)


            byte[] salt = new byte[4];
            // The salt is the last 4 bytes; for a 24-byte array, that is bytes 20..23.
            Array.Copy(hashData, hashData.Length - salt.Length, salt, 0, salt.Length);

            // Turn the pwd into a byte array
            byte[] pwd = Encoding.ASCII.GetBytes(password);

            // Turn the pwd into SALTED pwd byte array
            byte[] saltedPwd = new byte[pwd.Length + salt.Length];
            Array.Copy(pwd, 0, saltedPwd, 0, pwd.Length);
            Array.Copy(salt, 0, saltedPwd, pwd.Length, salt.Length);

            // use sha1 hash
            SHA1Managed sha = new SHA1Managed();

            byte[] saltedPwdHash = sha.ComputeHash(saltedPwd);


            // Append the salt to the end of saltedPwdHash to prepare it for a
            // string-to-string comparison with hashData
            byte[] saltedPwdHashWithSalt = new byte[saltedPwdHash.Length + salt.Length];
            Array.Copy(saltedPwdHash, 0, saltedPwdHashWithSalt, 0, saltedPwdHash.Length);
            Array.Copy(salt, 0, saltedPwdHashWithSalt, saltedPwdHash.Length, salt.Length);

            // Because byte arrays cannot be easily compared, lets convert both hashes to Base64 strings and compare them
            if (Convert.ToBase64String(hashData).Equals(Convert.ToBase64String(saltedPwdHashWithSalt)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// The result names a registry subkey, so a change to the title attribute moves where the
        /// license key is read and written.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }

        }


        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// This names the registry subkey under Software; it is "" when the attribute is absent.
        /// </summary>
        public string AssemblyCompany
        {
            get
            {
                // Get all Company attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Company attribute, return its value
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

	}
}
