using System.Runtime.InteropServices;

namespace WinFormsExtension;

/// <summary>
/// The Fusion ASSEMBLY_INFO structure filled by IAssemblyCache.QueryAssemblyInfo.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct AssemblyInfo {
	public uint cbAssemblyInfo;
	public uint dwAssemblyFlags;
	public ulong uliAssemblySizeInKB;
	[MarshalAs(UnmanagedType.LPWStr)]
	public string pszCurrentAssemblyPathBuf;
	public uint cchBuf;
}
