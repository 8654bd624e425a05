namespace SentinelNET
{
    using System;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum ProductId
    {
        velriZa = 1,
        SintezM = 2,
        CVSpec = 3,
        GFrc = 4,
        NetShock = 5,
        TCalc = 6
    }

    /// <summary>
    /// Flags: values combine bitwise, for example CommonValues | SessionValues = 5.
    /// </summary>
    [Flags]
    public enum KeyInfoMask
    {
        NoData = 0,
        CommonValues = 1,
        MemoryValues = 2,
        SessionValues = 4
    }

    /// <summary>
    /// This KeyType has no Sentinel_HL_Net_10 member, unlike the global KeyType in EnumStringizer;
    /// the two enums are separate types and only share their first seven values.
    /// </summary>
    public enum KeyType
    {
        Undefined = 0,
        SL_UserMode = 1,
        SL_AdminMode = 2,
        Sentinel_HL_Pro = 3,
        HL_Pro = 4,
        HL_Net_10 = 5,
        HL_Net_50 = 6
    }

    public class KeyInfo
    {
        public KeyInfoMask Mask;
        public long Id;
        public KeyType KeyType;
        public string KeyTypeName;
        public DateTime ExpirationDate;
        public int MaxLogins;
        public int CurrentLogins;
        public string CustomerName;
        public HaspStatus haspStatus;
    }

    public class LicenseManagerInfo
    {
        public string HostName;
        public IPAddress HostIP;
    }

    /// <summary>
    /// Several names share a code: ContainerNotFound and HaspNotFound are both 7, so ToString on
    /// the value may return either name.
    /// </summary>
    [Serializable]
    public enum HaspStatus
    {
        AccessDenied = 5,
        AlreadyLoggedIn = 502,
        AlreadyLoggedOut = 503,
        BrokenSession = 0x27,
        BufferTooShort = 8,
        CannotReadFile = 0x48,
        CloneDetected = 0x40,
        ContainerNotFound = 7,
        CorruptStorage = 0x2f,
        DetachDisabled = 0x4a,
        DetachedLicenseFound = 0x4c,
        DeviceError = 0x2b,
        DriverNotFound = 14,
        DriverTooOld = 11,
        DuplicateHostname = 0x4f,
        EmptyScopeResults = 50,
        EncryptionNotSupported = 0x17,
        ExtensionNotAllowed = 0x49,
        FeatureExpired = 0x29,
        FeatureNotFound = 0x1f,
        FeatureNotImplemented = 0x1c,
        HardwareModified = 0x34,
        HaspDotNetDllBroken = 0x28c,
        HaspInactive = 0x42,
        HaspNotFound = 7,
        IncompatibleFeature = 6,
        InternalError = 0x2bb,
        InvalidAddress = 1,
        InvalidDetachAction = 0x3b,
        InvalidDuration = 0x3f,
        InvalidFeature = 2,
        InvalidFile = 10,
        InvalidFormat = 15,
        InvalidHandle = 9,
        InvalidObject = 500,
        InvalidParameter = 0x1f5,
        InvalidPort = 0x28b,
        InvalidPortType = 650,
        InvalidProduct = 0x3d,
        InvalidRecipient = 0x3a,
        InvalidSignature = 30,
        InvalidTime = 0x18,
        InvalidUpdateCounter = 0x15,
        InvalidUpdateData = 0x13,
        InvalidUpdateObject = 0x11,
        InvalidVendorCode = 0x16,
        InvalidVendorLib = 0x31,
        InvalidXmlScope = 0x24,
        InvalidXmlSpec = 0x23,
        InvApiDylib = 0x191,
        KeyIdNotFound = 0x12,
        LicenseRehosted = 70,
        LocalCommErr = 0x21,
        MissingLM = 80,
        NoApiDylib = 400,
        NoBatteryPower = 0x19,
        NoDetachableFeature = 0x43,
        NoExtensionBlock = 0x258,
        NoLog = 0x20,
        NotEnoughMemory = 3,
        NoTime = 12,
        NotImplemented = 0x2ba,
        OperationFailed = 0x20d,
        RecipientOldLm = 0x4d,
        RehostAlreadyApplied = 0x47,
        RehostDisabled = 0x4b,
        RehostNotAllowed = 0x45,
        RemoteCommErr = 40,
        RequestNotSupported = 0x10,
        SecureChannelError = 0x2e,
        SecureStoreIdMismatch = 0x4e,
        StatusOk = 0,
        SystemError = 13,
        TerminalServiceDetected = 0x1b,
        TimeError = 0x2d,
        TooManyHosts = 0x44,
        TooManyKeys = 0x25,
        TooManyOpenFeatures = 4,
        TooManyProducts = 60,
        TooManyUsers = 0x26,
        TooOldLM = 0x2a,
        UnknownAlgorithm = 0x1d,
        UnknownRecipient = 0x3e,
        UnknownVcode = 0x22,
        UpdateAlreadyAdded = 0x41,
        UpdateBlocked = 0x2c,
        UpdateNoAckSpace = 0x1a,
        UpdateNotSupported = 0x14,
        UpdateTooNew = 0x37,
        UpdateTooOld = 0x36,
        UploadError = 0x39,
        UserDenied = 0x35,
        VendorLibNotFound = 0x30,
        VendorlibOld = 0x38,
        VMDetected = 0x33
    }

    public sealed class Sentinel
    {
        public static unsafe HaspStatus LastError
        {
            get
            {
                // Casts the native code straight to HaspStatus; a code with no matching member
                // stays a bare number.
                return (HaspStatus) SentinelImport.HASP_getLastError(SentinelImport.__get_interface_instance());
            }
        }

        public static unsafe bool Present
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // A nonzero return from the native login counts as present, so reading this
                // property logs in as a side effect.
                return (SentinelImport.HASP_login(SentinelImport.__get_interface_instance()) != 0);
            }
        }

        public static unsafe long KeyId
        {
            get
            {
                // The key identifier is read as a 64-bit value at byte offset 0x18 of the native
                // interface object; this relies on that object's native field layout.
                IntPtr obj1 = (IntPtr) SentinelImport.__get_interface_instance();
                return *((long*) (obj1 + 0x18).ToPointer());
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool UpdateKey(string strV2C)
        {
            // The V2C text is marshalled to a native ANSI buffer. A null string gives a null
            // pointer.
            IntPtr ptr1 = Marshal.StringToHGlobalAnsi(strV2C);
            sbyte* numPtr1 = (sbyte*) ptr1.ToPointer();
            int num1 = SentinelImport.HASP_updateKey(SentinelImport.__get_interface_instance(), numPtr1);
            // The buffer is freed right after the call, so the native side must not keep the
            // pointer. If HASP_updateKey throws, this line is never reached.
            Marshal.FreeHGlobal((IntPtr) numPtr1);
            // Only success or failure is returned; read LastError for the reason.
            return (num1 != 0);
        }

        public static unsafe void Logout()
        {
            // The native result is discarded, so logout failures are not reported here.
            int num1 = SentinelImport.HASP_logout(SentinelImport.__get_interface_instance());
        }
    }
}
