/*
 * Install reference record that the assembly cache's install and uninstall calls take by ref.
 */
using System;
using System.Runtime.InteropServices;

namespace WinFormsExtension
{
    public struct FusionInstallReference
    {
        private uint cbSize;
        private uint dwFlags;
        private Guid guidScheme;
        [MarshalAs(UnmanagedType.LPWStr)]
        private string szIdentifier;
        private string szNonCannonicalData;
    }
}
