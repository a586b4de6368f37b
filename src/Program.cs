/*
 * Chooses the starting window: the settings window when the saved license matches the key derived
 * from this machine's BIOS serial number, otherwise the activation window.
 */
using Partial_Key_Verification_Lib;
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace WelteRen
{
    static class Program
    {
        public const string LICENSE_FILE_PATH = "license.key";
        public const string CONFIG_FILE_PATH = "config.json";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The license file's whole text, untrimmed, must equal the generated key exactly; a
            // missing file goes straight to activation.
            if (File.Exists(LICENSE_FILE_PATH) && File.ReadAllText(LICENSE_FILE_PATH) == iCamKeygen.generateKey(GetBiosInformation()))
            {
                Application.Run(new ConfigForm());
            }
            else
            {
                Application.Run(new ActivateForm());
            }
        }

        /// <summary>
        /// The BIOS serial number from WMI, or "" when WMI gives none or throws (as under Mono).
        /// </summary>
        public static string GetBiosInformation()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS"))
                {
                    // Only the first BIOS entry is read; with none, the loop ends and the empty
                    // string is returned.
                    foreach (ManagementObject bios in searcher.Get())
                    {
                        return Convert.ToString(bios["SerialNumber"]).Trim();
                    }
                }
            }
            catch
            {
            }
            return "";
        }
    }
}
