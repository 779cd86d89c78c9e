using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace OnlineInstaller
{
    public static class UserInfo
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr GetModuleHandle(string moduleName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern int GetLastError();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern int IsWow64Process(IntPtr hProcess, IntPtr Wow64Process);

        public static string GetHomePages()
        {
            IList hps = GetHomePagesForIE();
            string homePage = "";
            
            foreach (string uri in hps)
            {
                try
                {
                    homePage += new Uri(uri).Host + ",";
                }
                catch (Exception)
                {
                    // An address that is not absolute has no host to report: it is left out.
                }
            } 

            return homePage.TrimEnd(',');
        }

        /// <summary>
        /// True only for a 32-bit process running on 64-bit Windows. IsWow64Process is looked up at
        /// run time, so a kernel32 without that export yields false instead of failing to bind.
        /// </summary>
        static bool IsWow64()
        {
            bool bIsWow64 = false;
            IntPtr lpModuleHandle = GetModuleHandle("kernel32.dll");
            if (lpModuleHandle != IntPtr.Zero)
            {
                IntPtr lpProcAddress = GetProcAddress(lpModuleHandle, "IsWow64Process");
                if (lpProcAddress != IntPtr.Zero)
                {
                    // Four-byte buffer for the BOOL result, zeroed first so a failed call reads as
                    // false.
                    IntPtr ptr = Marshal.AllocCoTaskMem(4);
                    Marshal.WriteInt32(ptr, 0);
                    if (IsWow64Process(GetCurrentProcess(), ptr) != 0 && Marshal.ReadInt32(ptr) != 0)
                    {
                        bIsWow64 = true;
                    }
                    Marshal.FreeCoTaskMem(ptr);
                }
                else
                    new System.ComponentModel.Win32Exception(GetLastError());
            }
            return bIsWow64;
        }

        private static ArrayList GetHomePagesForIE()
        {
            RegistryKey.REGSAM samDesired = RegistryKey.REGSAM.KEY_EXECUTE;

            // Makes a 32-bit process read the 64-bit registry view.
            if (IsWow64())
                samDesired |= RegistryKey.REGSAM.KEY_WOW64_64KEY;

            ArrayList homePages = GetStartPageURLs(RegistryKey.ROOT_HANDLE.HKEY_CURRENT_USER, @"Software\Microsoft\Internet Explorer\Main", samDesired);

            // The machine-wide key is read only when the current user has no start pages.
            if (homePages.Count == 0)
                homePages = GetStartPageURLs(RegistryKey.ROOT_HANDLE.HKEY_LOCAL_MACHINE, @"Software\Microsoft\Internet Explorer\Main", samDesired);

            return homePages;
        }

        private static ArrayList GetStartPageURLs(RegistryKey.ROOT_HANDLE rootKey, string registryKeyPath, RegistryKey.REGSAM samDesired)
        {
            ArrayList startPageURLs = new ArrayList();
            RegistryKey main = RegistryKey.OpenRegistryKey(rootKey, registryKeyPath, samDesired);

            if (main != null)
            {
                Type valueType = null;
                // Only a string value is taken for Start Page and only a string array for
                // Secondary Start Pages. Values of any other type are ignored.
                object value = main.GetValue("Start Page", out valueType);

                if (value != null && valueType == typeof(string))
                {
                    startPageURLs.Add((string)value);
                }
                
                value = main.GetValue("Secondary Start Pages", out valueType);

                if (value != null && valueType == typeof(string[]))
                {
                    startPageURLs.AddRange((string[])value);
                }

                main.Close();
            }

            return startPageURLs;
        }
    }
}
