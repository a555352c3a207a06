// Stand-in for the native compiler wrapper (SwCompilerManager.BinaryCodeGen) and the controller behind it:
// the IO-scanner structures of its interface, in the marshalable shape of the service's worker structures.
// A plain stand-in that keeps what it is told and answers from it; it opens no port and sends nothing over a network.
using System.Runtime.InteropServices;

namespace JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SwCompilerStruct_INIT_REQUEST
    {
        public byte functionCode;
        public byte length;
        public ushort registerOffset;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] initValue;
        public byte bufferedInitRequest;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SwCompilerStruct_CHANNEL
    {
        public byte functionCode;
        public byte triggerType;
        public ushort triggerValue;
        public ushort firstReadObject;
        public byte readQuantity;
        public byte bKeepLastValue;
        public uint ptrDigitalInput;
        public uint ptrRegisterInput;
        public ushort firstWriteObject;
        public byte writeQuantity;
        public byte reserved3;
        public uint ptrDigitalOutput;
        public uint ptrRegisterOutput;
        public uint pQNfallback;
        public uint pQWNfallback;
    }
}
