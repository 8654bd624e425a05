/*
 * COM interop views of the Windows global assembly cache interfaces IAssemblyCache and
 * IAssemblyCacheItem, bound by the interface IDs in their Guid attributes. Both derive from
 * IUnknown, so the runtime calls each method through its vtable slot in declaration order, and
 * reordering members would call the wrong native method.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace WinFormsExtension
{
    [ComImport]
    [Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyCache
    {
        /// <summary>
        /// PreserveSig hands back the raw HRESULT as the return value instead of turning failures
        /// into exceptions, so callers must check it themselves.
        /// </summary>
        [PreserveSig]
        unsafe IntPtr UninstallAssembly(uint flags,
            [MarshalAs(UnmanagedType.LPWStr)] string assemblyName,
            ref FusionInstallReference pRefData,
            ulong* pulDisposition);

        [PreserveSig]
        IntPtr QueryAssemblyInfo(uint flags,
            [MarshalAs(UnmanagedType.LPWStr)] string assemblyName,
            ref AssemblyInfo assemblyInfo);

        IntPtr CreateAssemblyCacheItem(uint flags,
            IntPtr reserved,
            out IAssemblyCacheItem assemblyCacheItem,
            [MarshalAs(UnmanagedType.LPWStr)] string assemblyName);

        unsafe IntPtr CreateAssemblyScavenger(void* ppUnkReserved);

        IntPtr InstallAssembly(uint dwFlags,
            [MarshalAs(UnmanagedType.LPWStr)] string pszManifestFilePath,
            ref FusionInstallReference pRefData);
    }

    /// <summary>
    /// Item interface handed out by CreateAssemblyCacheItem, used to create streams and then commit
    /// or abort them.
    /// </summary>
    [ComImport]
    [Guid("9e3aaeb4-d1cd-11d2-bab9-00c04f8eceae")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyCacheItem
    {
        unsafe IntPtr CreateStream(uint dwFlags,
            [MarshalAs(UnmanagedType.LPWStr)] string pszStreamName,
            uint dwFormat,
            uint dwFormatFlags,
            void* ppIStream,
            void* puliMaxSize);

        unsafe IntPtr Commit(uint dwFlags, ulong* pulDisposition);

        IntPtr AbortItem();
    }
}
