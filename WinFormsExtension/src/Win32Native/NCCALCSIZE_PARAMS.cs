using System.Runtime.InteropServices;

namespace Win32Native
{
    /// <summary>
    /// Sequential layout keeps fields in declaration order, so the struct matches native memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NCCALCSIZE_PARAMS
    {
        /// <summary>
        /// SizeConst 3 makes the marshaller copy three RECTs inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        private RECT[] rgrc;
        /// <summary>
        /// A pointer to the WINDOWPOS, not the struct itself.
        /// </summary>
        private IntPtr lppos;
    }
}
