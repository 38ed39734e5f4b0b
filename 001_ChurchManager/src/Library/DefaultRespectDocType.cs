/*
 * Finds the highest Internet Explorer major version recorded in the registry and writes it, times
 * 1000, as a DWord named after the running executable under the FEATURE_BROWSER_EMULATION key.
 * SetIE_MaxVersion_RegKey supplies the exe name, and SetIE_MAx_KeyforWebBrowserControl calls
 * GetBrowserVersion before writing.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace ChurchManager.Library
{
    class DefaultRespectDocType
    {
        internal void SetIE_MaxVersion_RegKey()
        {
            //'---- app exe name
            string appName = System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe";
            SetIE_MAx_KeyforWebBrowserControl(appName);
        }
        internal int GetBrowserVersion()
        {
            string strKeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer";
            // Several value names are checked, and the largest major number among them wins.
            string[] ls_valueNames = new string[] { "svcVersion", "svcUpdateVersion", "Version", "W2kVersion" };

            int lnResult = 0;
            //--- Looking for the maximum version number available
            for (int i = 0; i < ls_valueNames.Length; i++)
            {
                // A missing value yields "0", so it adds nothing to the maximum.
                object objValNames = Microsoft.Win32.Registry.GetValue(strKeyPath, ls_valueNames[i], "0");
                string str = Convert.ToString(objValNames);

                if (str != null)
                {
                    // For "11.0.9600", pos is 2, giving "11" and then 11; text without a dot is
                    // parsed whole.
                    int pos = str.IndexOf('.');
                    if (pos > 0)
                        str = str.Substring(0, pos);
                    int nVer = 0;
                    if (int.TryParse(str, out nVer))
                        lnResult = Math.Max(lnResult, nVer);
                }
            }
            return lnResult; //--- Returns 9 for IE9, 10 for IE10, and so on
        }

        /// <summary>
        /// Failures come back as a returned Exception instead of being thrown; null means success
        /// or nothing to do.
        /// </summary>
        private Exception SetIE_MAx_KeyforWebBrowserControl(string appName)
        {
            // For example, 11 becomes 11000; 0 means no version was found, and nothing is written.
            int nBrowserVer = GetBrowserVersion() * 1000;
            RegistryKey RegKey = null;
            try
            {
                // A 32-bit process on 64-bit Windows opens the Wow6432Node path instead.
                if (System.Environment.Is64BitOperatingSystem && !System.Environment.Is64BitProcess)
                    RegKey = Registry.LocalMachine.OpenSubKey(
                        @"SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\" +
                        @"FeatureControl\\FEATURE_BROWSER_EMULATION", true);
                else
                    RegKey = Registry.LocalMachine.OpenSubKey(
                        @"SOFTWARE\\Microsoft\\Internet Explorer\\Main\\" +
                        @"FeatureControl\\FEATURE_BROWSER_EMULATION", true);

                if (nBrowserVer > 0)
                {
                    // An absent value converts to 0, so a value is only ever created or raised,
                    // never lowered.
                    if (Convert.ToInt32(RegKey.GetValue(appName)) < nBrowserVer)
                    {
                        RegKey.SetValue(appName, (int)nBrowserVer, RegistryValueKind.DWord);

                        // Reading back confirms the write took effect.
                        int passedValue = Convert.ToInt32(RegKey.GetValue(appName));
                        if (passedValue != (int)nBrowserVer)
                            return new Exception("Application Settings Failed, Ref: " + passedValue.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                return new Exception("Application Settings Failed" + ex.Message);
            }
            finally
            {
                if (RegKey != null)
                    RegKey.Close();
            }
            return null;
        }
    }
}
