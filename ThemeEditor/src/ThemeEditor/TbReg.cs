/*
 * Reads and writes per-application settings in the Windows registry under
 * software\<root>\SOLIDWORKS <version>\<subkey>. The root name comes from an optional reg.ini
 * beside the running executable and is cached for all instances. Reads try the current user and
 * local machine keys for the current version, then current-user keys for fixed older version
 * names, and the typed getters convert the first value found. Writes always go to the current user
 * key of the current version, stored as strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using Utility.SolidWorks;

namespace ThemeEditor
{
    public class TbReg
    {
        #region Win APIS
        /// <summary>
        /// Reads one value from an INI file, copying the given default into the buffer when the key
        /// is missing, and returns the number of characters copied.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
                    string key, string def, StringBuilder retVal,
                    int size, string filePath);

        /// <summary>
        /// Static, so the first instance to resolve the root name fixes it for the process.
        /// </summary>
        private static string sRootRegistryName = "";
        #endregion

        private string _appname = "";
        private string _version = "";
        private string _subkey = "";
        /// <summary>
        /// The version text is fixed at construction; only the subkey can change afterwards,
        /// through SubKey.
        /// </summary>
        public TbReg(string sSubKey)
        {
            _appname = getRootRegistryName();
            _version = "SOLIDWORKS " + SolidWorksVersion.GetSolidworksVersion();
            _subkey = sSubKey;
        }

        private string getRootRegistryName()
        {
            // The empty check makes the file read happen once; "solidworks" is stored before
            // reading, so a missing file or a short result still caches the default.
            if (string.IsNullOrEmpty(sRootRegistryName))
            {
                sRootRegistryName = "solidworks";

                // Looks beside the executable of the current process, not in the working
                // directory.
                string sIniFilename = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + @"\reg.ini";
                if (File.Exists(sIniFilename))
                {
                    StringBuilder result = new StringBuilder(255);
                    int i = GetPrivateProfileString("OEMNAME", "OEMREGISTRYNAME", "NONE", result, 255, sIniFilename);
                    string sResult = result.ToString();
                    // Results of 3 characters or fewer keep the default, and so does "NONE", what
                    // the lookup gives when the file names no OEM registry name.
                    if (sResult.Length > 3 && sResult != "NONE")
                        sRootRegistryName = sResult;
                }
            }

            return sRootRegistryName;
        }

        /// <summary>
        /// Returns the first non-null value in this order: current user, then local machine, for
        /// the current version; then current user only, for the fixed older version names from
        /// newest to oldest. Any exception ends the search and returns null. Passing false for
        /// bReadOnly requests write access when opening.
        /// </summary>
        private Object GetVersionKey(string sKeyName, bool bReadOnly)
        {
            RegistryKey rkey = null;
            Object value = null;
            string sSubKey = @"software\" + _appname + @"\" + _version + @"\" + _subkey;
            try
            {
                // Each opened key is closed once its value is read.
                rkey = Registry.CurrentUser.OpenSubKey(sSubKey, !bReadOnly);
                if (rkey != null)
                {
                    value = rkey.GetValue(sKeyName);
                    rkey.Close();
                    if (value != null)
                        return value;
                }

                rkey = Registry.LocalMachine.OpenSubKey(sSubKey, !bReadOnly);
                if (rkey != null)
                {
                    value = rkey.GetValue(sKeyName);
                    rkey.Close();
                    if (value != null)
                        return value;
                }

                // The older version names are tried only under the current user.
                sSubKey = @"software\" + _appname + @"\solidworks 2009\" + _subkey;
                rkey = Registry.CurrentUser.OpenSubKey(sSubKey, !bReadOnly);
                if (rkey != null)
                {
                    value = rkey.GetValue(sKeyName);
                    rkey.Close();
                    if (value != null)
                        return value;
                }

                sSubKey = @"software\" + _appname + @"\solidworks 2008\" + _subkey;
                rkey = Registry.CurrentUser.OpenSubKey(sSubKey, !bReadOnly);
                if (rkey != null)
                {
                    value = rkey.GetValue(sKeyName);
                    rkey.Close();
                    if (value != null)
                        return value;
                }

                sSubKey = @"software\" + _appname + @"\solidworks 2007\" + _subkey;
                rkey = Registry.CurrentUser.OpenSubKey(sSubKey, !bReadOnly);
                if (rkey != null)
                {
                    value = rkey.GetValue(sKeyName);
                    rkey.Close();
                    if (value != null)
                        return value;
                }

                sSubKey = @"software\" + _appname + @"\solidworks 2006\" + _subkey;
                rkey = Registry.CurrentUser.OpenSubKey(sSubKey, !bReadOnly);
                if (rkey != null)
                {
                    value = rkey.GetValue(sKeyName);
                    rkey.Close();
                    if (value != null)
                        return value;
                }

                sSubKey = @"software\" + _appname + @"\solidworks 2005\" + _subkey;
                rkey = Registry.CurrentUser.OpenSubKey(sSubKey, !bReadOnly);
                if (rkey != null)
                {
                    value = rkey.GetValue(sKeyName);
                    rkey.Close();
                    if (value != null)
                        return value;
                }

            }
            catch (System.Exception)
            {
            }
            return null;
        }

        public bool GetStringValue(string sKeyName, ref string sValue)
        {
            // sValue is left unchanged when nothing is found, so the caller's value acts as the
            // default.
            Object value = GetVersionKey(sKeyName, true);
            if (value != null)
            {
                sValue = value.ToString();
                return true;
            }
            return false;
        }

        public bool GetBoolValue(string sKeyName, ref bool bValue)
        {
            Object value = GetVersionKey(sKeyName, true);
            if (value != null)
            {
                // Any value whose text is not exactly "0" reads as true, matching the "1" or "0"
                // that SetValue(bool) writes.
                bValue = value.ToString() == "0" ? false : true;
                return true;
            }
            return false;
        }

        public bool GetIntValue(string sKeyName, ref int nValue)
        {
            Object value = GetVersionKey(sKeyName, true);
            if (value != null)
            {
                // A value that is found but does not parse returns false and sets nValue to 0,
                // because TryParse writes its out argument either way; the caller's default is
                // lost in that case.
                try { return Int32.TryParse(value.ToString(), out nValue); }
                catch (System.Exception)
                { }
            }
            return false;
        }

        public bool GetDoubleValue(string sKeyName, ref double nValue)
        {
            Object value = GetVersionKey(sKeyName, true);
            if (value != null)
            {

                try
                {
                    // Behaves the same way for doubles, parsed with the current culture, which is
                    // also what SetValue(double) uses to write.
                    return double.TryParse(value.ToString(), out nValue);
                }
                catch (System.Exception)
                { }
            }
            return false;
        }

        /// <summary>
        /// Creates the current-version key under the current user when it is missing. Every
        /// overload stores text, so values are read back through the string-parsing getters.
        /// </summary>
        public void SetValue(string sKeyName, string sValue)
        {
            string sSubKey = @"software\" + _appname + @"\" + _version + @"\" + _subkey;
            RegistryKey rkey = Registry.CurrentUser.OpenSubKey(sSubKey, true);
            if (rkey == null)
                rkey = Registry.CurrentUser.CreateSubKey(sSubKey);
            rkey.SetValue(sKeyName, sValue);
            rkey.Close();
        }

        public void SetValue(string sKeyName, int nValue)
        {
            SetValue(sKeyName, nValue.ToString());
        }

        public void SetValue(string sKeyName, double nValue)
        {
            SetValue(sKeyName, nValue.ToString());
        }

        public void SetValue(string sKeyName, bool bValue)
        {
            SetValue(sKeyName, (bValue) ? "1" : "0");
        }

        /// <summary>
        /// Returns a writable key, or null when the key does not exist; the caller must close it.
        /// </summary>
        public RegistryKey GetKey()
        {
            string sSubKey = @"software\" + _appname + @"\" + _version + @"\" + _subkey;
            return Registry.CurrentUser.OpenSubKey(sSubKey, true);
        }

        /// <summary>
        /// Changes the subkey used by every later read and write.
        /// </summary>
        public string SubKey
        {
            set { _subkey = value; }
        }

    }
}
