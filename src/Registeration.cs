/*
 * Keeps the trial and registration state in one registry value, Encrypted, under HKLM
 * SOFTWARE\ALBETIA\TeeGame. CanTry writes a trial end date when the value is absent, Register
 * replaces it with a code whose decrypted text ends in Registered, and the other methods read it
 * back. Writers encrypt with the shared key and IV and store Base64, and readers reverse those
 * steps.
 */
using System;

namespace TeeGame
{
    class Registeration
    {
        /// <summary>
        /// Every encrypt and decrypt call in the class uses both arrays, so a stored value only
        /// decrypts with the same key and IV it was written with.
        /// </summary>
        static byte[] key = lorreza.CryptEx.StringToByteArray("KEYPLACE");
        static byte[] iv = lorreza.CryptEx.StringToByteArray("IV_PLACEHOLDER16");

        public static bool IsRegistered()
        {
            string sEncrypted = string.Empty;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE");

            try
            {
                // OpenSubKey returns null for a missing key, so a missing ALBETIA or TeeGame key
                // makes the next call throw, and the catch reports unregistered.
                Microsoft.Win32.RegistryKey rk2 =  rk.OpenSubKey("ALBETIA");
                Microsoft.Win32.RegistryKey rk3 = rk2.OpenSubKey("TeeGame");
                sEncrypted = (string)rk3.GetValue("Encrypted");
            }
            catch(Exception ex)
            {
               
                return false;
            }
            // Stored values of three characters or fewer count as unregistered without decrypting.
            if (sEncrypted.Length > 3)
            {
                byte[] arr_enc = Convert.FromBase64String(sEncrypted);
                string sDecrypted = lorreza.CryptEx.DecryptString(lorreza.CryptEx.ByteArrayToString(arr_enc), key, iv);
                // A trial value decrypts to a date, which does not end in Registered, so a machine
                // still in trial reads as unregistered.
                if (sDecrypted.EndsWith("Registered"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores the code as "Encrypted" only when it decrypts to a text ending in "Registered".
        /// </summary>
        public static bool Register(string sEncrypted)
        {
            try
            {
                byte[] arr_enc = Convert.FromBase64String(sEncrypted);
                string sDecrypted = lorreza.CryptEx.DecryptString(lorreza.CryptEx.ByteArrayToString(arr_enc), key, iv);
                if (sDecrypted.EndsWith("Registered") == false)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {

                return false;
            }

            // CreateSubKey opens existing keys or creates missing ones, so this works on first
            // registration and overwrites any trial date stored under the same name.
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            rk.CreateSubKey("ALBETIA").CreateSubKey("TeeGame").SetValue("Encrypted", sEncrypted);
            return true;
        }

        public static bool IsExpired()
        {
            string sEncrypted = string.Empty;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE");

            try
            {
                Microsoft.Win32.RegistryKey rk2 = rk.OpenSubKey("ALBETIA");
                Microsoft.Win32.RegistryKey rk3 = rk2.OpenSubKey("TeeGame");
                sEncrypted = (string)rk3.GetValue("Encrypted");
            }
            catch (Exception ex)
            {

                return true;
            }
            if (sEncrypted.Length > 3)
            {
                byte[] arr_enc = Convert.FromBase64String(sEncrypted);
                string sDecrypted = lorreza.CryptEx.DecryptString(lorreza.CryptEx.ByteArrayToString(arr_enc), key, iv);
                DateTime today = DateTime.Now;
                DateTime expires = DateTime.Parse(sDecrypted);
                // TimeSpan.Days truncates toward zero, so expiry shows only after a full day has
                // passed: half a day past the date gives 0 and is not expired, while a day and a
                // half past gives -1.
                TimeSpan ts = new TimeSpan(expires.Ticks - today.Ticks);
                if (ts.Days < 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both the try and the catch return true, and the work is in the finally block, which runs
        /// on either path.
        /// </summary>
        public static bool CanTry()
        {
            string sEncrypted = string.Empty;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE",true);
            Microsoft.Win32.RegistryKey rk3 = null;
            try
            {
                Microsoft.Win32.RegistryKey rk2 = rk.CreateSubKey("ALBETIA");
                rk3 = rk2.CreateSubKey("TeeGame");
                int i =  rk3.GetValue("Encrypted").ToString().Length;

                return true;
            }
            catch (Exception ex)
            {

                return true;
            }
            finally
            {
                // With no stored value, a trial end date 14 days from now is written in the short
                // date format, then encrypted and Base64-encoded, the same form IsExpired and
                // DaysLeft parse back.
                if (rk3.GetValue("Encrypted") == null)
                {
                    DateTime sevenDaysFromToday = DateTime.Now;
                    sevenDaysFromToday = sevenDaysFromToday.AddDays(14);

                    sEncrypted = lorreza.CryptEx.EncryptString(sevenDaysFromToday.ToShortDateString(), key, iv);
                    byte[] arr_enc = lorreza.CryptEx.StringToByteArray(sEncrypted);
                    sEncrypted = Convert.ToBase64String(arr_enc);

                    rk3.SetValue("Encrypted", sEncrypted);
                }
            }
        }

        public static int DaysLeft()
        {
            string sEncrypted = string.Empty;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE");

            try
            {
                Microsoft.Win32.RegistryKey rk2 = rk.OpenSubKey("ALBETIA");
                Microsoft.Win32.RegistryKey rk3 = rk2.OpenSubKey("TeeGame");
                sEncrypted = (string)rk3.GetValue("Encrypted");
            }
            catch (Exception ex)
            {

                return 0;
            }
            if (sEncrypted.Length > 3)
            {
                byte[] arr_enc = Convert.FromBase64String(sEncrypted);
                string sDecrypted = lorreza.CryptEx.DecryptString(lorreza.CryptEx.ByteArrayToString(arr_enc), key, iv);
                DateTime today = DateTime.Now;
                DateTime expires = DateTime.Parse(sDecrypted);
                TimeSpan ts = new TimeSpan(expires.Ticks - today.Ticks);
                // Days truncates, so an expiry 2 days 20 hours away gives 2, and a past date gives
                // a negative count. A missing path or a short value also gives 0.
                return ts.Days;
            }

            return 0;
        }

    }
}
