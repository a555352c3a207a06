using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    // Modbus communication blocks.
    public class ReadVarBasic : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.ReadVarBasicProgramElement;

        public FbParameterElementBase Link { get; } = Parameter("Link");
        public FbParameterElementBase RemoteDeviceId { get; } = Parameter("RemoteDeviceId");
        public FbParameterElementBase Timeout { get; } = Parameter("Timeout");
        public FbParameterElementBase ObjType { get; } = Parameter("ObjType");
        public FbParameterElementBase FirstObj { get; } = Parameter("FirstObj");
        public FbParameterElementBase Quantity { get; } = Parameter("Quantity");
        public FbParameterElementBase IndexData { get; } = Parameter("IndexData");
    }

    public class WriteVarBasic : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.WriteVarBasicProgramElement;

        public FbParameterElementBase Link { get; } = Parameter("Link");
        public FbParameterElementBase RemoteDeviceId { get; } = Parameter("RemoteDeviceId");
        public FbParameterElementBase Timeout { get; } = Parameter("Timeout");
        public FbParameterElementBase ObjType { get; } = Parameter("ObjType");
        public FbParameterElementBase FirstObj { get; } = Parameter("FirstObj");
        public FbParameterElementBase Quantity { get; } = Parameter("Quantity");
        public FbParameterElementBase IndexData { get; } = Parameter("IndexData");
    }

    public class WriteReadVarBasic : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.WriteReadVarBasicProgramElement;

        public FbParameterElementBase Link { get; } = Parameter("Link");
        public FbParameterElementBase RemoteDeviceId { get; } = Parameter("RemoteDeviceId");
        public FbParameterElementBase Timeout { get; } = Parameter("Timeout");
        public FbParameterElementBase ObjType { get; } = Parameter("ObjType");
        public FbParameterElementBase FirstWriteObj { get; } = Parameter("FirstWriteObj");
        public FbParameterElementBase WriteQuantity { get; } = Parameter("WriteQuantity");
        public FbParameterElementBase IndexDataOut { get; } = Parameter("IndexDataOut");
        public FbParameterElementBase FirstReadObj { get; } = Parameter("FirstReadObj");
        public FbParameterElementBase ReadQuantity { get; } = Parameter("ReadQuantity");
        public FbParameterElementBase IndexDataIn { get; } = Parameter("IndexDataIn");
    }

    public class SendRecvMsgBasic : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.SendRecvMsgBasicProgramElement;

        public FbParameterElementBase Link { get; } = Parameter("Link");
        public FbParameterElementBase RemoteDeviceId { get; } = Parameter("RemoteDeviceId");
        public FbParameterElementBase Timeout { get; } = Parameter("Timeout");
        public FbParameterElementBase QuantityToSend { get; } = Parameter("QuantityToSend");
        public FbParameterElementBase BufferToSend { get; } = Parameter("BufferToSend");
        public FbParameterElementBase SizeRecvBuffer { get; } = Parameter("SizeRecvBuffer");
        public FbParameterElementBase BufferToRecv { get; } = Parameter("BufferToRecv");
    }

    /// <summary>The SMS block %SMSi: sends messages to and receives commands from the phone numbers of its tables.</summary>
    public class SendRecvSMS : FunctionBlockBase
    {
        public override ProgramElementTypes ProgramElementType => ProgramElementTypes.SendRecvSMSProgramElement;

        /// <summary>The send input.</summary>
        public FbInputElement S { get; } = new FbInputElement { VisibleName = "S" };

        public FbParameterElementBase Link { get; } = Parameter("Link");
        public FbParameterElementBase Timeout { get; } = Parameter("Timeout");
        public FbParameterElementBase TableIndex { get; } = Parameter("TableIndex");
        public FbParameterElementBase ValueA { get; } = Parameter("ValueA");
        public FbParameterElementBase ValueB { get; } = Parameter("ValueB");
        public FbParameterElementBase MaskPhone { get; } = Parameter("MaskPhone");

        public List<SmsItem> PhoneNumbers { get; } = new List<SmsItem>();

        public List<SmsItem> Messages { get; } = new List<SmsItem>();

        public List<SmsItem> Commands { get; } = new List<SmsItem>();
    }

    /// <summary>An entry of an SMS table (a phone number, a message or a command); empty entries are not sent.</summary>
    public class SmsItem
    {
        public string Content { get; set; }
    }
}
