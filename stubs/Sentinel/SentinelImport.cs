// Stand-in for the native HASP licence-key API (SentinelImport) behind SentinelNET.Sentinel.
// No key device or licence service can be had here: this stand-in always answers that no key
// is present, so the licence check stays in force.
using System;
using System.Runtime.InteropServices;

namespace SentinelNET
{
    internal unsafe struct SentinelImport
    {
        // The native interface object; Sentinel.KeyId reads the key id at offset 0x18, which stays 0.
        private static readonly SentinelImport* Instance = (SentinelImport*) Marshal.AllocHGlobal(0x20).ToPointer();

        static SentinelImport()
        {
            for (int i = 0; i < 0x20; i++) ((byte*) Instance)[i] = 0;
        }

        public static SentinelImport* __get_interface_instance() => Instance;

        public static int HASP_getLastError(SentinelImport* self) => (int) HaspStatus.HaspNotFound;

        public static int HASP_login(SentinelImport* self) => 0;

        public static int HASP_logout(SentinelImport* self) => 0;

        public static int HASP_updateKey(SentinelImport* self, sbyte* v2cAnsi) => 0;
    }
}
