// Stand-in for the native compiler wrapper (SwCompilerManager.BinaryCodeGen) and the controller behind it:
// the callbacks the native compiler makes into the service. The stand-in raises them on the calling thread
// where the native compiler would; a raise is skipped when nobody listens. It opens no port and sends nothing over a network.
namespace JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.CLIWrapperEvents
{
    public delegate bool SetCatalogVersionHandler(ushort inFctLevel, ref ushort oldFunctionnalLevel);
    public delegate void MakeConnectionTimeoutHandler(ref int timeoutSec, ref int timeoutUsec);
    public delegate void UmasRequestTimeoutHandler(int umasRequestCode, ref int timeoutSec, ref int timeoutUsec);
    public delegate void DefaultPlcHandler(ref string defaultPlcPartNumber, ref ushort defaultPlcHardwareId);
    public delegate bool IsFamilyActivatedHandler(int familyNumber);
    public delegate void ModuleBufferHandler(int moduleIndex, ref byte[] buffer, ref int size);
    public delegate int LastLocalModuleIndexHandler();
    public delegate void ConfForDigitalModuleHandler(int moduleIndex, ref byte[] buffer, ref int functionalMode, ref int addr, ref int additionalModuleType);
    public delegate void ModbusDrvPathHandler(ref string modbusDrvPath);
    public delegate void AppDataDirectoryHandler(ref string appDataPath, bool askLogDir);
    public delegate void DisplayBufferHandler(uint applicationStartAddress, uint confStartAddress, uint memoryStartAddress, ref byte[] app, ref int appSize, ref byte[] conf, ref int confSize, ref byte[] memory, ref int memorySize);
    public delegate void BufferHandler(ref byte[] buffer, ref int size);
    public delegate void EncodedBufferHandler(ref ushort[] encodingAndLen, ref byte[] buffer, ref int size);

    public static class CompilerDelegate
    {
        public static event SetCatalogVersionHandler OnSetCatalogVersion;
        public static event MakeConnectionTimeoutHandler OnGetMakeConnectionTimeout;
        public static event UmasRequestTimeoutHandler OnGetUmasRequestTimeout;
        public static event DefaultPlcHandler OnGetDefaultPlc;
        public static event IsFamilyActivatedHandler OnGetIsFamilyActivated;
        public static event ModuleBufferHandler OnGetQFallBackForSpecialModule;
        public static event LastLocalModuleIndexHandler OnGetLastLocalModuleIndex;
        public static event ConfForDigitalModuleHandler OnGetConfForDigitalModule;
        public static event ModuleBufferHandler OnGetConfForSpecialModule;
        public static event ModbusDrvPathHandler OnGetModbusDrvPath;
        public static event AppDataDirectoryHandler OnGetAppDataDirectory;
        public static event DisplayBufferHandler OnGetGetDisplayBuffer;
        public static event BufferHandler OnGetFallbackModbusMapping;
        public static event BufferHandler OnGetFallbackEthIp;
        public static event BufferHandler OnGetSmsPhoneBuffer;
        public static event EncodedBufferHandler OnGetSmsMessageBuffer;
        public static event EncodedBufferHandler OnGetSmsCommandBuffer;

        /// <summary>true when nobody listens (the native compiler then keeps going).</summary>
        internal static bool RaiseSetCatalogVersion(ushort level, ref ushort oldLevel)
        {
            var h = OnSetCatalogVersion;
            return h == null || h(level, ref oldLevel);
        }

        internal static void RaiseMakeConnectionTimeout(ref int sec, ref int usec) => OnGetMakeConnectionTimeout?.Invoke(ref sec, ref usec);

        internal static void RaiseUmasRequestTimeout(int code, ref int sec, ref int usec) => OnGetUmasRequestTimeout?.Invoke(code, ref sec, ref usec);

        internal static void RaiseDefaultPlc(ref string partNumber, ref ushort hardwareId) => OnGetDefaultPlc?.Invoke(ref partNumber, ref hardwareId);

        /// <summary>true when nobody listens.</summary>
        internal static bool RaiseIsFamilyActivated(int family)
        {
            var h = OnGetIsFamilyActivated;
            return h == null || h(family);
        }

        internal static void RaiseQFallBackForSpecialModule(int module, ref byte[] buffer, ref int size) => OnGetQFallBackForSpecialModule?.Invoke(module, ref buffer, ref size);

        /// <summary>0xFF (no expander) when nobody listens.</summary>
        internal static int RaiseLastLocalModuleIndex()
        {
            var h = OnGetLastLocalModuleIndex;
            return h == null ? 0xFF : h();
        }

        internal static void RaiseConfForDigitalModule(int module, ref byte[] buffer, ref int mode, ref int addr, ref int type) => OnGetConfForDigitalModule?.Invoke(module, ref buffer, ref mode, ref addr, ref type);

        internal static void RaiseConfForSpecialModule(int module, ref byte[] buffer, ref int size) => OnGetConfForSpecialModule?.Invoke(module, ref buffer, ref size);

        internal static void RaiseModbusDrvPath(ref string path) => OnGetModbusDrvPath?.Invoke(ref path);

        internal static void RaiseAppDataDirectory(ref string path, bool askLogDir) => OnGetAppDataDirectory?.Invoke(ref path, askLogDir);

        internal static void RaiseDisplayBuffer(uint appStart, uint confStart, uint memStart, ref byte[] app, ref int appSize, ref byte[] conf, ref int confSize, ref byte[] mem, ref int memSize)
            => OnGetGetDisplayBuffer?.Invoke(appStart, confStart, memStart, ref app, ref appSize, ref conf, ref confSize, ref mem, ref memSize);

        internal static void RaiseFallbackModbusMapping(ref byte[] buffer, ref int size) => OnGetFallbackModbusMapping?.Invoke(ref buffer, ref size);

        internal static void RaiseFallbackEthIp(ref byte[] buffer, ref int size) => OnGetFallbackEthIp?.Invoke(ref buffer, ref size);

        internal static void RaiseSmsPhoneBuffer(ref byte[] buffer, ref int size) => OnGetSmsPhoneBuffer?.Invoke(ref buffer, ref size);

        internal static void RaiseSmsMessageBuffer(ref ushort[] encoding, ref byte[] buffer, ref int size) => OnGetSmsMessageBuffer?.Invoke(ref encoding, ref buffer, ref size);

        internal static void RaiseSmsCommandBuffer(ref ushort[] encoding, ref byte[] buffer, ref int size) => OnGetSmsCommandBuffer?.Invoke(ref encoding, ref buffer, ref size);
    }
}
