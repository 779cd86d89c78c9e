/*
 * Wraps native advapi32 registry calls to open a key under a predefined root and read one value.
 * The raw bytes are converted by their registry type code into an int, long, string, string array
 * or byte array. OpenRegistryKey returns a RegistryKey that owns the native handle, or null if the
 * open fails. GetValue queries twice, first for the size and then for the data, and frees its
 * unmanaged buffers before each return. Dispose or Close releases the handle once. The file also
 * defines a serializable holder for a link and a code, and enums for install components and
 * downloader events.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace OnlineInstaller
{
    internal class RegistryKey : IDisposable
    {
        #region Enums

        /// <summary>
        /// Values are the predefined root handles that the native API accepts in place of a handle
        /// it has opened.
        /// </summary>
        public enum ROOT_HANDLE : uint
        {
            HKEY_CLASSES_ROOT = 0x80000000,
            HKEY_CURRENT_USER = 0x80000001,
            HKEY_LOCAL_MACHINE = 0x80000002,
            HKEY_USERS = 0x80000003
        }

        /// <summary>
        /// Access flags can be combined, for example KEY_READ | KEY_WOW64_64KEY to read the 64-bit
        /// view; KEY_READ and KEY_EXECUTE have the same value.
        /// </summary>
        public enum REGSAM : int
        {
            None = 0,
            KEY_QUERY_VALUE = 0x0001,
            KEY_SET_VALUE = 0x0002,
            KEY_CREATE_SUB_KEY = 0x0004,
            KEY_ENUMERATE_SUB_KEYS = 0x0008,
            KEY_NOTIFY = 0x0010,
            KEY_CREATE_LINK = 0x0020,
            KEY_WOW64_64KEY = 0x0100,
            KEY_WOW64_32KEY = 0x0200,
            KEY_WRITE = 0x00020006,
            KEY_READ = 0x00020019,
            KEY_EXECUTE = 0x00020019,
            KEY_ALL_ACCESS = 0x000f003f
        }

        #endregion

        #region Externals

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(ROOT_HANDLE hKey, string subKey, uint options, REGSAM sam, out IntPtr phkResult);

        /// <summary>
        /// Every argument is a raw IntPtr so GetValue can pass IntPtr.Zero for the type and data
        /// outputs on its first, size-only query.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegQueryValueEx(IntPtr hKey, IntPtr lpValueName, IntPtr lpReserved, IntPtr lpType, IntPtr lpData, IntPtr lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegCloseKey(IntPtr hKey);

        #endregion

        private ROOT_HANDLE _hRoot;
        /// <summary>
        /// Native handle owned by this instance; it is IntPtr.Zero after Dispose, which GetValue
        /// checks.
        /// </summary>
        private IntPtr _hKey;
        private string _keyName;
        private REGSAM _sam;

        private bool _disposed = false;

        public string KeyName { get { return _keyName; } }

        private RegistryKey(IntPtr Handle, string Name, ROOT_HANDLE RootHandle, REGSAM sam)
        {
            _hKey = Handle;
            _keyName = Name;
            _hRoot = RootHandle;
            _sam = sam;
            _disposed = false;
        }

        /// <summary>
        /// Returns null rather than throwing when RegOpenKeyEx reports any nonzero status, such as
        /// a missing key or denied access, so callers must check for null. The caller owns the
        /// result and must dispose it to close the handle.
        /// </summary>
        public static RegistryKey OpenRegistryKey(ROOT_HANDLE hRoot, string SubKeyName, REGSAM samDesired)
        {
            IntPtr hKey;

            int error = RegOpenKeyEx(hRoot, SubKeyName, 0, samDesired, out hKey);

            if (error != 0)
                return null;

            return new RegistryKey(hKey, SubKeyName, hRoot, samDesired);
        }

        /// <summary>
        /// Returns null, with valueType null, when either query fails, for example when the value
        /// name does not exist.
        /// </summary>
        public object GetValue(string valueName, out Type valueType)
        {
            object value = null;

            if (_disposed)
                throw new ObjectDisposedException("GetValue: the object has been already disposed");

            if (_hKey == IntPtr.Zero)
                throw new Exception("GetValue: Invalid handle");

            IntPtr pValueNameBuffer = Marshal.StringToCoTaskMemAuto(valueName);
            IntPtr pSizeBuffer = Marshal.AllocCoTaskMem(sizeof(int));
            // The size starts at zero; with a null data pointer, the first query only writes back
            // the byte count needed.
            Marshal.WriteInt32(pSizeBuffer, 0);

            int error = RegQueryValueEx(_hKey, pValueNameBuffer, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, pSizeBuffer);

            if (error != 0)
            {
                Marshal.FreeCoTaskMem(pSizeBuffer);
                Marshal.FreeCoTaskMem(pValueNameBuffer);
                valueType = null;
                return null;
            }

            int valueLength = Marshal.ReadInt32(pSizeBuffer);

            // Sized from the first query's count; the second query reuses the size buffer as the
            // capacity and receives the bytes actually stored.
            IntPtr pDataBuffer = Marshal.AllocCoTaskMem(valueLength);
            IntPtr pTypeBuffer = Marshal.AllocCoTaskMem(sizeof(int));

            error = RegQueryValueEx(_hKey, pValueNameBuffer, IntPtr.Zero, pTypeBuffer, pDataBuffer, pSizeBuffer);

            if (error != 0)
            {
                Marshal.FreeCoTaskMem(pSizeBuffer);
                Marshal.FreeCoTaskMem(pValueNameBuffer);
                Marshal.FreeCoTaskMem(pDataBuffer);
                Marshal.FreeCoTaskMem(pTypeBuffer);
                valueType = null;
                return null;
            }

            int typeCode = Marshal.ReadInt32(pTypeBuffer);
            // Read again because the stored length can be below the capacity, and conversion must
            // use the real length.
            valueLength = Marshal.ReadInt32(pSizeBuffer);

            value = GetValueType(pDataBuffer, valueLength, typeCode, out valueType);

            Marshal.FreeCoTaskMem(pSizeBuffer);
            Marshal.FreeCoTaskMem(pValueNameBuffer);
            Marshal.FreeCoTaskMem(pDataBuffer);
            Marshal.FreeCoTaskMem(pTypeBuffer);

            return value;
        }

        /// <summary>
        /// Unknown type codes yield a new plain object with type object rather than null, so
        /// callers can tell an unsupported type from a failed read.
        /// </summary>
        private object GetValueType(IntPtr valueBuffer, int valueBufferLength, int typeCode, out Type typeOfValue)
        {
            object retVal = null;

            switch (typeCode)
            {
                case 4://REG_DWORD
                    typeOfValue = typeof(int);
                    retVal = Marshal.ReadInt32(valueBuffer);
                    break;
                case 5://REG_DWORD_BIG_ENDIAN
                    typeOfValue = typeof(int);
                    // Reverses the bytes in place so the little-endian ReadInt32 gives the
                    // big-endian number; bytes 00 00 01 02 become 02 01 00 00, read as 0x0102.
                    ReverseUnmanagedBuffer(valueBuffer, valueBufferLength);
                    retVal = Marshal.ReadInt32(valueBuffer);
                    break;
                case 1://REG_SZ
                case 2://REG_EXPAND_SZ
                    typeOfValue = typeof(string);
                    // The length is in bytes, so halving gives UTF-16 characters: 12 bytes holding
                    // "abcde\0" give 6 characters, and the trailing null is then trimmed.
                    retVal = Marshal.PtrToStringAuto(valueBuffer, valueBufferLength / 2);
                    retVal = ((string)retVal).TrimEnd(new char[] { '\0' });
                    break;
                case 6://REG_LINK
                    typeOfValue = typeof(string);
                    retVal = Marshal.PtrToStringUni(valueBuffer, valueBufferLength / 2);
                    retVal = ((string)retVal).TrimEnd(new char[] { '\0' });
                    break;
                case 11://REG_QWORD_LITTLE_ENDIAN
                    typeOfValue = typeof(long);
                    retVal = Marshal.ReadInt64(valueBuffer);
                    break;
                case 3://REG_BINARY
                    typeOfValue = typeof(byte[]);
                    retVal = new byte[valueBufferLength];
                    Marshal.Copy(valueBuffer, (byte[])retVal, 0, valueBufferLength);
                    break;
                case 7://REG_MULTI_SZ      
                    typeOfValue = typeof(string[]);
                    string temp = Marshal.PtrToStringAuto(valueBuffer, valueBufferLength / 2);
                    // The data is null-separated strings ending in a double null; trimming first
                    // keeps Split from adding empty trailing entries, so "a\0b\0\0" becomes
                    // {"a","b"}.
                    temp = temp.TrimEnd(new char[] { '\0' });
                    retVal = temp.Split(new char[] { '\0' });
                    break;
                default:
                    typeOfValue = typeof(object);
                    retVal = new object();
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Swaps byte i with its mirror position over the first half of the buffer; with an odd
        /// size, the middle byte stays where it is.
        /// </summary>
        private void ReverseUnmanagedBuffer(IntPtr Buffer, int BufferSize)
        {
            for (int i = 0; i < BufferSize / 2; i++)
            {
                byte firstHalf = Marshal.ReadByte(Buffer, i);
                Marshal.WriteByte(Buffer, i, Marshal.ReadByte(Buffer, BufferSize - 1 - i));
                Marshal.WriteByte(Buffer, BufferSize - 1 - i, firstHalf);
            }
        }

        public void Close()
        {
            Dispose();
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true); 
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed guard makes repeated calls close the handle only once. The handle is
        /// closed even when disposing is false, because it is unmanaged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    _keyName = null;
                }
                if (_hKey != IntPtr.Zero)
                {
                    RegCloseKey(_hKey);
                    _hKey = IntPtr.Zero;
                }
                _disposed = true;
            }
        }
        #endregion
    }

    /// <summary>
    /// Serializable pair of strings; the properties are virtual and the fields protected, so
    /// subclasses can change how they are stored.
    /// </summary>
    [Serializable]
    public class WebSite
    {
        #region Vars
        protected string _link = null;
        protected string _code = null;
        #endregion

        #region Properties
        public virtual string Link
        {
            get
            {
                return this._link;
            }
            set
            {
                this._link = value;
            }
        }

        public virtual string Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no named member.
    /// </summary>
    [Serializable]
    public enum DownloadAndInstallComponents
    {
        [Description("")]
        Toolbar = 1,
        [Description("")]
        HamsterFreeZipArchiver = 2,
        [Description("")]
        Program = 3
    }

    /// <summary>
    /// Explicit codes for each downloader event, running from 0 to 8.
    /// </summary>
    public enum DownloaderEvents
    {
        DownloadStarted = 0,
        DownloadFinished = 1,
        DownloadFailed = 2,
        MultiPartStarted = 3,
        SinglePartStarted = 4,
        WaitBeforeRetry = 5,
        DownloadPartStarted = 6,
        DownloadPartFinished = 7,
        DownloadPartFailed = 8
    }
}
