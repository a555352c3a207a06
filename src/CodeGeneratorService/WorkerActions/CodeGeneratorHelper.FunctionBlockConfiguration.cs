/*
 * Turns one function block from the program model into a configuration call on BinaryCodeGen,
 * choosing the call by the block's ProgramElementType. PrepareFbConfiguration casts the block to
 * its concrete class and converts each parameter value to the integer width that call takes. Most
 * values are narrowed with ToUShort, the drive and clock blocks use bytes, and drive velocities
 * use a short. It returns the call's boolean result. Only the data logging case reads the
 * relations dictionary, which maps its record addresses before the call. An element type with no
 * case raises InvalidOperationException instead of returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager;
using System.Runtime.CompilerServices;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    public partial class CodeGeneratorHelper
    {

        /// <summary>
        /// store the function block configuration in the swcompiler....
        /// </summary>
        /// <param name="relations">address relations used to convert the data logging records</param>
        /// <param name="functionBlock">the function block to configure</param>
        /// <returns>the result of the swcompiler configuration call</returns>
        private static bool PrepareFbConfiguration(Dictionary<String, String> relations, IFunctionBlock functionBlock)
        {
            // Dispatch is on ProgramElementType rather than on the runtime class, so the enum
            // value and the concrete class must agree. Every case ends either in one BinaryCodeGen
            // call, whose result is returned unchanged, or in the throw at the end. Relations is
            // read only by the data logging case, so other blocks are configured the same whatever
            // the dictionary holds.
            switch (functionBlock.ProgramElementType)
            {
                //PTO
                case ProgramElementTypes.McPowerPtoProgramELement:
                    // The PTO and COM cases use `as`, so a block whose class does not match its
                    // element type becomes null here. The next line then throws
                    // NullReferenceException, not the InvalidCastException raised by the direct
                    // casts further down.
                    var mcpp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McPowerPto;
                    // Axis.Value goes through Convert.ToInt32 before ToUShort, so it is first
                    // brought to an int whatever type it is stored as, while Index calls ToUShort
                    // directly. If Value holds a floating number, Convert.ToInt32 rounds to
                    // nearest with ties to even, so 2.5 becomes 2 and 3.5 becomes 4.
                    return BinaryCodeGen.SetMcPowerPto(mcpp.Index.ToUShort(), Convert.ToInt32(mcpp.Axis.Value).ToUShort());

                case ProgramElementTypes.McMoveVelocityPtoProgramELement:
                    var mcmvp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McMoveVelocityPto;
                    // Velocity, Acceleration and Deceleration stay full int values, JerkRatio and
                    // BufferMode are narrowed with ToUShort, and Direction gets a plain int cast
                    // with no narrowing. Arguments are positional and several neighbours share the
                    // type int, so a swapped pair would still compile.
                    return BinaryCodeGen.SetMcMoveVelocityPto(mcmvp.Index.ToUShort(), Convert.ToInt32(mcmvp.Axis.Value).ToUShort(), Convert.ToInt32(mcmvp.Velocity.Value), Convert.ToInt32(mcmvp.Acceleration.Value),
                        Convert.ToInt32(mcmvp.Deceleration.Value), mcmvp.JerkRatio.Value.ToUShort(), (int)mcmvp.Direction.Value, ((int)mcmvp.BufferMode.Value).ToUShort());

                case ProgramElementTypes.McMoveRelativePtoProgramELement:
                    var mcmrp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McMoveRelativePto;
                    // Same layout as the velocity move, with Distance placed before Velocity and
                    // no Direction argument. Both Distance and Velocity are int, so exchanging
                    // them would not be caught by the compiler.
                    return BinaryCodeGen.SetMcMoveRelativePto(mcmrp.Index.ToUShort(), Convert.ToInt32(mcmrp.Axis.Value).ToUShort(), Convert.ToInt32(mcmrp.Distance.Value), Convert.ToInt32(mcmrp.Velocity.Value),
                        Convert.ToInt32(mcmrp.Acceleration.Value), Convert.ToInt32(mcmrp.Deceleration.Value), mcmrp.JerkRatio.Value.ToUShort(), ((int)mcmrp.BufferMode.Value).ToUShort());

                case ProgramElementTypes.McMoveAbsolutePtoProgramELement:
                    var mcmap = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McMoveAbsolutePto;
                    // Position takes the slot that Distance has in the relative move, and the
                    // remaining arguments keep the same order, with JerkRatio before BufferMode.
                    return BinaryCodeGen.SetMcMoveAbsolutePto(mcmap.Index.ToUShort(), Convert.ToInt32(mcmap.Axis.Value).ToUShort(), Convert.ToInt32(mcmap.Position.Value), Convert.ToInt32(mcmap.Velocity.Value),
                        Convert.ToInt32(mcmap.Acceleration.Value), Convert.ToInt32(mcmap.Deceleration.Value), mcmap.JerkRatio.Value.ToUShort(), ((int)mcmap.BufferMode.Value).ToUShort());

                case ProgramElementTypes.McHomePtoProgramELement:
                    var mchpp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McHomePto;
                    // Homing passes eleven values. Position, HighVelocity, LowVelocity,
                    // Acceleration, Deceleration, Offset and Direction stay int, while Mode and
                    // JerkRatio are narrowed. JerkRatio comes last here, after Direction, unlike
                    // its place in the move calls.
                    return BinaryCodeGen.SetMcHomePto(mchpp.Index.ToUShort(), Convert.ToInt32(mchpp.Axis.Value).ToUShort(), Convert.ToInt32(mchpp.Position.Value), Convert.ToInt32(mchpp.HighVelocity.Value),
                        Convert.ToInt32(mchpp.LowVelocity.Value), Convert.ToInt32(mchpp.Acceleration.Value), Convert.ToInt32(mchpp.Deceleration.Value), Convert.ToInt32(mchpp.Offset.Value), ((int)mchpp.Mode.Value).ToUShort(), Convert.ToInt32(mchpp.Direction.Value), mchpp.JerkRatio.Value.ToUShort());

                case ProgramElementTypes.McSetPositionPtoProgramELement:
                    var mcspp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McSetPositionPto;
                    // Setting the position needs only Position as an int after index and axis,
                    // with no speed, jerk or buffer arguments.
                    return BinaryCodeGen.SetMcSetPositionPto(mcspp.Index.ToUShort(), Convert.ToInt32(mcspp.Axis.Value).ToUShort(), Convert.ToInt32(mcspp.Position.Value));

                case ProgramElementTypes.McStopPtoProgramELement:
                    var mcssp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McStopPto;
                    // JerkRatio.Value goes through Convert.ToInt32 before ToUShort here, whereas
                    // the move and homing cases call ToUShort on JerkRatio.Value directly.
                    return BinaryCodeGen.SetMcStopPto(mcssp.Index.ToUShort(), Convert.ToInt32(mcssp.Axis.Value).ToUShort(), Convert.ToInt32(mcssp.Deceleration.Value), Convert.ToInt32(mcssp.JerkRatio.Value).ToUShort());

                case ProgramElementTypes.McHaltPtoProgramELement:
                    var mchapp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McHaltPto;
                    // BufferMode comes before JerkRatio in this call, the reverse of their order
                    // in the move calls. Both are converted through Convert.ToInt32 and then
                    // narrowed.
                    return BinaryCodeGen.SetMcHaltPto(mchapp.Index.ToUShort(), Convert.ToInt32(mchapp.Axis.Value).ToUShort(), Convert.ToInt32(mchapp.Deceleration.Value), Convert.ToInt32(mchapp.BufferMode.Value).ToUShort(), Convert.ToInt32(mchapp.JerkRatio.Value).ToUShort());

                case ProgramElementTypes.McReadActualVelocityPtoELement:
                    var mcraspp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McReadActualVelocityPto;
                    // The read blocks from here through the axis error case pass only the block
                    // index and the axis, both narrowed to ushort.
                    return BinaryCodeGen.SetMcReadActualVelocityPto(mcraspp.Index.ToUShort(), Convert.ToInt32(mcraspp.Axis.Value).ToUShort());

                case ProgramElementTypes.McReadActualPositionPtoELement:
                    var mcrapp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McReadActualPositionPto;
                    return BinaryCodeGen.SetMcReadActualPositionPto(mcrapp.Index.ToUShort(), Convert.ToInt32(mcrapp.Axis.Value).ToUShort());

                case ProgramElementTypes.McReadStsPtoELement:
                    var mcrspp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McReadStsPto;
                    return BinaryCodeGen.SetMcReadStsPto(mcrspp.Index.ToUShort(), Convert.ToInt32(mcrspp.Axis.Value).ToUShort());

                case ProgramElementTypes.McReadMotionStatePtoELement:
                    var mcramspp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McReadMotionStatePto;
                    return BinaryCodeGen.SetMcReadMotionStatePto(mcramspp.Index.ToUShort(), Convert.ToInt32(mcramspp.Axis.Value).ToUShort());

                case ProgramElementTypes.McReadAxisErrorPtoELement:
                    var mcraepp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McReadAxisErrorPto;
                    return BinaryCodeGen.SetMcReadAxisErrorPto(mcraepp.Index.ToUShort(), Convert.ToInt32(mcraepp.Axis.Value).ToUShort());

                case ProgramElementTypes.McResetPtoProgramELement:
                    var mcrsp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McResetPto;
                    // Reset, like the abort trigger case below, takes the same two arguments as
                    // the read blocks.
                    return BinaryCodeGen.SetMcResetPto(mcrsp.Index.ToUShort(), Convert.ToInt32(mcrsp.Axis.Value).ToUShort());

                case ProgramElementTypes.McTouchProbePtoELement:
                    var mctpp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McTouchProbePto;
                    // FirstPosition and LastPosition are both passed as full int values after the
                    // narrowed index and axis.
                    return BinaryCodeGen.SetMcTouchProbePto(mctpp.Index.ToUShort(), Convert.ToInt32(mctpp.Axis.Value).ToUShort(), Convert.ToInt32(mctpp.FirstPosition.Value), Convert.ToInt32(mctpp.LastPosition.Value));

                case ProgramElementTypes.McAbortTriggerPtoELement:
                    var mcttp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McAbortTriggerPto;
                    return BinaryCodeGen.SetMcAbortTriggerPto(mcttp.Index.ToUShort(), Convert.ToInt32(mcttp.Axis.Value).ToUShort());

                case ProgramElementTypes.McReadParameterPtoELement:
                    var mcrwpp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McReadParameterPto;
                    // Only the parameter number is added to index and axis, and it is narrowed to
                    // ushort like them.
                    return BinaryCodeGen.SetMcReadParameterPto(mcrwpp.Index.ToUShort(), Convert.ToInt32(mcrwpp.Axis.Value).ToUShort(), Convert.ToInt32(mcrwpp.ParameterNumber.Value).ToUShort());

                case ProgramElementTypes.McWriteParameterPtoProgramELement:
                    var mcwpp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McWriteParameterPto;
                    // The parameter number is narrowed with ToUShort, but ParameterValue is passed
                    // as a full int, so its range is not tied to that of the number.
                    return BinaryCodeGen.SetMcWriteParameterPto(mcwpp.Index.ToUShort(), Convert.ToInt32(mcwpp.Axis.Value).ToUShort(), Convert.ToInt32(mcwpp.ParameterNumber.Value).ToUShort(), Convert.ToInt32(mcwpp.ParameterValue.Value));

                case ProgramElementTypes.McMotionTaskPtoProgramElement:
                    var mcmtp = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.McMotionTaskPto;
                    // This call is SetMotionTaskPto, without the Mc prefix the other PTO calls
                    // carry. Table, StartStep and EndStep are all narrowed to ushort.
                    return BinaryCodeGen.SetMotionTaskPto(mcmtp.Index.ToUShort(), Convert.ToInt32(mcmtp.Axis.Value).ToUShort(), Convert.ToInt32(mcmtp.Table.Value).ToUShort(),
                        Convert.ToInt32(mcmtp.StartStep.Value).ToUShort(), Convert.ToInt32(mcmtp.EndStep.Value).ToUShort());


                //COM
                case ProgramElementTypes.ReadVarBasicProgramElement:
                    // Every numeric field of the read, including RemoteDeviceId, Timeout, ObjType
                    // and Quantity, goes through Convert.ToInt32 and then ToUShort.
                    var rvb = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.ReadVarBasic;
                    return BinaryCodeGen.SetReadVar(rvb.Index.ToUShort(), Convert.ToInt32(rvb.Link.Value).ToUShort(), Convert.ToInt32(rvb.RemoteDeviceId.Value).ToUShort(), Convert.ToInt32(rvb.Timeout.Value).ToUShort(), Convert.ToInt32(rvb.ObjType.Value).ToUShort(), Convert.ToInt32(rvb.FirstObj.Value).ToUShort(), Convert.ToInt32(rvb.Quantity.Value).ToUShort(), Convert.ToInt32(rvb.IndexData.Value).ToUShort());

                case ProgramElementTypes.WriteVarBasicProgramElement:
                    var wvb = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.WriteVarBasic;
                    // The write call takes exactly the same field list and order as the read call
                    // above.
                    return BinaryCodeGen.SetWriteVar(wvb.Index.ToUShort(), Convert.ToInt32(wvb.Link.Value).ToUShort(), Convert.ToInt32(wvb.RemoteDeviceId.Value).ToUShort(), Convert.ToInt32(wvb.Timeout.Value).ToUShort(), Convert.ToInt32(wvb.ObjType.Value).ToUShort(), Convert.ToInt32(wvb.FirstObj.Value).ToUShort(), Convert.ToInt32(wvb.Quantity.Value).ToUShort(), Convert.ToInt32(wvb.IndexData.Value).ToUShort());

                case ProgramElementTypes.WriteReadVarBasicProgramElement:
                    var wrvb = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.WriteReadVarBasic;
                    // Eleven arguments of the same type are passed. The write group
                    // (FirstWriteObj, WriteQuantity, IndexDataOut) precedes the read group
                    // (FirstReadObj, ReadQuantity, IndexDataIn), so swapping the groups would
                    // still compile.
                    return BinaryCodeGen.SetWriteReadVar(wrvb.Index.ToUShort(), Convert.ToInt32(wrvb.Link.Value).ToUShort(), Convert.ToInt32(wrvb.RemoteDeviceId.Value).ToUShort(), Convert.ToInt32(wrvb.Timeout.Value).ToUShort(), Convert.ToInt32(wrvb.ObjType.Value).ToUShort(), Convert.ToInt32(wrvb.FirstWriteObj.Value).ToUShort(), Convert.ToInt32(wrvb.WriteQuantity.Value).ToUShort(), Convert.ToInt32(wrvb.IndexDataOut.Value).ToUShort(), Convert.ToInt32(wrvb.FirstReadObj.Value).ToUShort(), Convert.ToInt32(wrvb.ReadQuantity.Value).ToUShort(), Convert.ToInt32(wrvb.IndexDataIn.Value).ToUShort());

                case ProgramElementTypes.SendRecvMsgBasicProgramElement:
                    var srmb = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.SendRecvMsgBasic;
                    // QuantityToSend is paired with BufferToSend and SizeRecvBuffer with
                    // BufferToRecv, each size coming before its buffer.
                    return BinaryCodeGen.SetSendRecvMsg(srmb.Index.ToUShort(), Convert.ToInt32(srmb.Link.Value).ToUShort(), Convert.ToInt32(srmb.RemoteDeviceId.Value).ToUShort(), Convert.ToInt32(srmb.Timeout.Value).ToUShort(), Convert.ToInt32(srmb.QuantityToSend.Value).ToUShort(), Convert.ToInt32(srmb.BufferToSend.Value).ToUShort(), Convert.ToInt32(srmb.SizeRecvBuffer.Value).ToUShort(), Convert.ToInt32(srmb.BufferToRecv.Value).ToUShort());

                case ProgramElementTypes.SendRecvSMSProgramElement:
                    var srsms = functionBlock as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.SendRecvSMS;
                    // Unlike the other COM calls, no RemoteDeviceId is passed, and ValueA, ValueB
                    // and MaskPhone stay full int values while Timeout and TableIndex are
                    // narrowed.
                    return BinaryCodeGen.SetSendRecvSms(srsms.Index.ToUShort(), Convert.ToInt32(srsms.Link.Value).ToUShort(), Convert.ToInt32(srsms.Timeout.Value).ToUShort(), Convert.ToInt32(srsms.TableIndex.Value).ToUShort(), Convert.ToInt32(srsms.ValueA.Value), Convert.ToInt32(srsms.ValueB.Value), Convert.ToInt32(srsms.MaskPhone.Value));

                //rtc
                case ProgramElementTypes.RtcProgramElement:
                    // From here on the cases use direct casts, so a mismatched class throws
                    // InvalidCastException at the cast.
                    var rtc = (RtcFunctionBlock)functionBlock;
                    // Index is cast straight to byte; if it is an int, the default unchecked
                    // context keeps only its low 8 bits, so 300 would become 44. The date and time
                    // fields call ToUShort on Value without the Convert.ToInt32 step.
                    return BinaryCodeGen.SetRtc((byte)rtc.Index, rtc.Day.Value.ToUShort(),
                        rtc.Month.Value.ToUShort(), rtc.Year.Value.ToUShort(), rtc.Hours.Value.ToUShort(),
                        rtc.Minutes.Value.ToUShort(), rtc.Seconds.Value.ToUShort());

                //DATALOGGING
                case ProgramElementTypes.DataLoggingProgramElement:
                    var datalog = (JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging.DataLoggingBlock)functionBlock;

                    // Records are mapped through relations once, and this one list feeds all three
                    // data logging arguments below. Each tuple's Item2 becomes an entry of the
                    // address array, and its Item1 drives both the object types and the header.
                    List<Tuple<String, String>> addressConversions = GetAddressConversion(relations, datalog.Records.Select(r => r.Value));

                    // Index goes through Convert.ToInt32 before the byte cast, DataLoggingType is
                    // cast to ushort, and AddDateTime becomes 1 for true and 0 for false. The
                    // three sequences all come from the same list, so they stay aligned by
                    // position. For example, the third address in the array matches the third
                    // entry seen by GetDatalogObjectsType and ComputeDatalogHeader.
                    return BinaryCodeGen.SetDataLog((byte)Convert.ToInt32(datalog.Index),
                        (ushort)datalog.DataLoggingType,
                        datalog.AddDateTime ? (ushort)1 : (ushort)0, datalog.MaxFileSize.ToUShort(),
                        addressConversions.Select(a => a.Item2).ToArray(),
                        GetDatalogObjectsType(addressConversions.Select(a => a.Item1)),
                        ComputeDatalogHeader(datalog, addressConversions.Select(a => a.Item1)));

                //DRIVES
                case ProgramElementTypes.McPowerAtvProgramElement:
                    // Drive blocks narrow both index and axis to byte after Convert.ToInt32. In
                    // the default unchecked context only the low 8 bits survive, so an axis of 257
                    // is passed as 1.
                    var power = (Entities.PLCObjects.FunctionBlocks.Drive.McPowerAtv)functionBlock;
                    return BinaryCodeGen.SetPowerAtv((byte)Convert.ToInt32(power.Index), (byte)Convert.ToInt32(power.Axis.Value));

                case ProgramElementTypes.McResetAtvProgramElement:
                    var reset = (Entities.PLCObjects.FunctionBlocks.Drive.McResetAtv)functionBlock;
                    return BinaryCodeGen.SetResetAtv((byte)Convert.ToInt32(reset.Index), (byte)Convert.ToInt32(reset.Axis.Value));

                case ProgramElementTypes.McJogAtvProgramElement:
                    var jog = (Entities.PLCObjects.FunctionBlocks.Drive.McJogAtv)functionBlock;
                    // Vel uses Convert.ToInt16, which throws OverflowException outside -32768 to
                    // 32767 instead of wrapping as the byte casts do. Negative speeds fit.
                    return BinaryCodeGen.SetJogAtv((byte)Convert.ToInt32(jog.Index), (byte)Convert.ToInt32(jog.Axis.Value), Convert.ToInt16(jog.Vel.Value));

                case ProgramElementTypes.McMoveVelocityAtvProgramElement:
                    var mve = (Entities.PLCObjects.FunctionBlocks.Drive.McMoveVelocityAtv)functionBlock;
                    // The velocity is handled as in the jog case, through Convert.ToInt16 with the
                    // same range.
                    return BinaryCodeGen.SetMoveVelocityAtv((byte)Convert.ToInt32(mve.Index), (byte)Convert.ToInt32(mve.Axis.Value), Convert.ToInt16(mve.Vel.Value));

                case ProgramElementTypes.McStopAtvProgramElement:
                    var stop = (Entities.PLCObjects.FunctionBlocks.Drive.McStopAtv)functionBlock;
                    // Stop, like the two status reads below, takes only the byte index and byte
                    // axis.
                    return BinaryCodeGen.SetStopAtv((byte)Convert.ToInt32(stop.Index), (byte)Convert.ToInt32(stop.Axis.Value));

                case ProgramElementTypes.McReadStatusAtvProgramElement:
                    var readS = (Entities.PLCObjects.FunctionBlocks.Drive.McReadStatusAtv)functionBlock;
                    return BinaryCodeGen.SetReadStatusAtv((byte)Convert.ToInt32(readS.Index), (byte)Convert.ToInt32(readS.Axis.Value));

                case ProgramElementTypes.McReadMotionStateAtvProgramElement:
                    var readM = (Entities.PLCObjects.FunctionBlocks.Drive.McReadMotionStateAtv)functionBlock;
                    return BinaryCodeGen.SetReadMotionStateAtv((byte)Convert.ToInt32(readM.Index), (byte)Convert.ToInt32(readM.Axis.Value));

                //DEFAULT
                default:
                    // An element type with no case ends here, with the enum value in the message,
                    // instead of returning false. A new block kind therefore needs its own case in
                    // this switch before it can be configured.
                    throw new InvalidOperationException(String.Format("The functionBlock of type {0} is not managed",
                        functionBlock.ProgramElementType));
            }
        }

    }
}
