/*
 * Pushes PLC function block configuration (PID loops, registers, drums and motion task tables)
 * into the binary code generator, one item at a time, and wraps the outcome in an ActionResult.
 * Each setter follows the same pattern: it walks the entities and calls the matching BinaryCodeGen
 * method. It keeps a running success flag that turns false on any failed call without stopping the
 * loop, and appends GetStatusMessages() after each call. Registers and drums choose which
 * positions to emit from usage flags, the allocation mode, and whether the current management
 * level supports online modification of function block configuration. In that last case an
 * automatic allocation entity is rewritten in place. A last helper maps user-defined function
 * block object addresses to compiled addresses for function block preparation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    public partial class CodeGeneratorHelper
    {
        /// <summary>
        /// Only PIDs whose Type is not None reach the generator; the rest are skipped and add no
        /// messages.
        /// </summary>
        internal static ActionResult SetPids(IEnumerable<Pid> pids)
        {
            var result = new ActionResult();

            var isInitOk = true;
            foreach (var pid in pids)
            {
                if (pid.Type != PidTypeEnum.None)
                {
                    // The ternary latches isInitOk to false once any call fails, so a later
                    // success cannot restore it, while the remaining PIDs are still sent.
                    isInitOk = JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.BinaryCodeGen.SetPid(ConversionHelper.ToUint(pid.Index), pid.Type != PidTypeEnum.None, ConversionHelper.ToOperationModeEnum(pid.Type), pid.WordAddress, pid.PidStatesEnabled, pid.PidStates, pid.Measurement, pid.ConversionAuthorized, pid.ConversionMaxValue, pid.ConversionMinValue, pid.AlarmsActivated, pid.AlarmLowValue, pid.AlarmLowOutput, pid.AlarmHighValue, pid.AlarmHighOutput, pid.Setpoint, pid.ProportionalCoefficient, pid.IntegralActionCoefficient, pid.DerivativeActionCoefficient, pid.SamplingPeriod, pid.CorrectorType.CorrectorTypeToString(pid.Type), pid.AtModeAuthorized, pid.CorrectorDynamic.SwCompilerPidCorrectorDynamicEnumConverter(), pid.CorrectorDynamicWord, pid.Trigger, pid.ActionType.PidActionTypeEnumToSwCompilePidOutputAction(), pid.ActionBit, pid.LimitsModeType.PidCompilerOutputLimitToSwCompilerPidOutputLimit(), pid.LimitsBit, pid.MaxLimit, pid.MinLimit, pid.ManualModeType.PidGenericTypeEnumToSwCompilerPidOutputManualMode(), pid.ManualModeBit, pid.ManualModeOutput, pid.AnalogOutput, pid.PwmOutputEnabled, pid.PwmPeriod, pid.PwmOutputBit, pid.FilterAuthorized, pid.FilterValue, pid.MeasureRangeAuthorized, pid.MeasureRangeMinValue, pid.MeasureRangeMaxValue) ? isInitOk : false;

                    // Status messages are read right after each generator call, so they belong to
                    // that PID.
                    result.ExecutionMessages.AddRange(GetStatusMessages());
                }
            }


            result.Success = isInitOk;
            return result;
        }

        internal static ActionResult SetRegisters(IEnumerable<Register> registers, MemoryAllocationEntity memAlloc)
        {
            var result = new ActionResult();

            var isInitOk = true;
            int index = 0;
            var lastUsedIndex = -1;

            // With online modification supported, the highest used Index is found first. Under
            // automatic allocation it becomes the forced count, so used registers at Index 2 and 5
            // give ForcedCount 6 before SetDeepClean is called on the allocation entity.
            if (Supports.SupportsModifConfigFbOnline(CurrentManagementLevel))
            {
                // The Any check keeps Max from running on an empty sequence; with nothing used,
                // lastUsedIndex stays -1.
                if (registers.Any(t => t.Used))
                {
                    lastUsedIndex = registers.Where(t => t.Used).Max(e => e.Index);
                    if (memAlloc.Allocation == AllocationModeEnum.Automatic)
                    {
                        memAlloc.ForcedCount = lastUsedIndex + 1;
                        memAlloc.SetDeepClean();
                    }
                }
            }

            foreach (var register in registers)
            {
                bool isNeeded;
                if (!Supports.SupportsModifConfigFbOnline(CurrentManagementLevel))
                {
                    // Without online modification, a register is emitted if it is used, or if
                    // forced allocation covers its position. ForcedCount 3 emits positions 0, 1
                    // and 2 even when unused.
                    isNeeded = register.Used || ((memAlloc.Allocation == AllocationModeEnum.Forced) && (memAlloc.ForcedCount > index));
                }
                else
                {
                    // With online modification, every position up to lastUsedIndex is emitted,
                    // unused ones included, so gaps below the highest used register are kept. Here
                    // index is the enumeration position, compared against a value taken from the
                    // Index property.
                    isNeeded = (index <= lastUsedIndex) || ((memAlloc.Allocation == AllocationModeEnum.Forced) && (memAlloc.ForcedCount > index));
                }

                if (isNeeded)
                {
                    var subResult = SetRegister(register);
                    isInitOk = subResult.Success ? isInitOk : false;
                    result.ExecutionMessages.AddRange(subResult.ExecutionMessages);
                }

                // The position counter advances for every register, emitted or not, so it stays
                // aligned with enumeration order.
                index++;
            }

            result.Success = isInitOk;
            return result;
        }

        private static ActionResult SetRegister(Register register)
        {
            // Success is the generator's boolean for this one register; messages are read right
            // after that call.
            var result = new ActionResult { Success = JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.BinaryCodeGen.SetRegister(ConversionHelper.ToUint(register.Index), ConversionHelper.RegisterTypeEnumToSwCompilerRegisterType(register.Type)) };
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Applies the same selection rules as SetRegisters, including the in-place rewrite of an
        /// automatic allocation, to drums.
        /// </summary>
        internal static ActionResult SetDrums(IEnumerable<Drum> drums, MemoryAllocationEntity memAlloc)
        {
            var result = new ActionResult();

            var isInitOk = true;
            int index = 0;
            var lastUsedIndex = -1;

            if (Supports.SupportsModifConfigFbOnline(CurrentManagementLevel))
            {
                if (drums.Any(t => t.Used))
                {
                    lastUsedIndex = drums.Where(t => t.Used).Max(e => e.Index);
                    if (memAlloc.Allocation == AllocationModeEnum.Automatic)
                    {
                        memAlloc.ForcedCount = lastUsedIndex + 1;
                        memAlloc.SetDeepClean();
                    }
                }
            }

            foreach (var drum in drums)
            {
                bool isNeeded;
                if (!Supports.SupportsModifConfigFbOnline(CurrentManagementLevel))
                {
                    isNeeded = drum.Used || ((memAlloc.Allocation == AllocationModeEnum.Forced) && (memAlloc.ForcedCount > index));
                }
                else
                {
                    isNeeded = (index <= lastUsedIndex) || ((memAlloc.Allocation == AllocationModeEnum.Forced) && (memAlloc.ForcedCount > index));
                }

                if (isNeeded)
                {
                    var subResult = SetDrum(drum);
                    isInitOk = subResult.Success ? isInitOk : false;
                    result.ExecutionMessages.AddRange(subResult.ExecutionMessages);
                }

                index++;
            }

            result.Success = isInitOk;
            return result;
        }

        private static ActionResult SetDrum(Drum drum)
        {
            // Sends the drum's step count together with its step values and bit names, both
            // converted by ConversionHelper.
            var result = new ActionResult { Success = JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.BinaryCodeGen.SetDrum(ConversionHelper.ToUint(drum.Index), (uint)drum.StepsNumber, ConversionHelper.GetStepsValueForDrum(drum), ConversionHelper.BitCollectionToStringArray(drum.Bits)) };
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetMotionTaskTable(IEnumerable<MotionTaskTable> motionTaskTables)
        {
            var result = new ActionResult();

            var isInitOk = true;
            foreach (var motionTaskTable in motionTaskTables)
            {
                ushort stepNumber = 0;
                var delays = new List<string>();
                var events = new List<string>();
                var motionTypes = new List<byte>();
                var steps = new List<byte>();
                var ptos = new List<byte>();
                // A table whose steps are all NoUsed makes no generator call and adds no messages.
                if (motionTaskTable.MotionSteps.Any(e => e.Type != MotionStepTypeEnum.NoUsed))
                {
                    // The iteration count is the largest Step among used steps. The loop takes
                    // that many entries in Step order, so NoUsed entries ordered before it are
                    // sent too.
                    for (var i = 0; i < motionTaskTable.MotionSteps.Where(e => e.Type != MotionStepTypeEnum.NoUsed).Max(e => e.Step); i++)
                    {
                        // The ordering is rebuilt on every iteration, and ElementAt picks by
                        // position in that order.
                        var motionStep = motionTaskTable.MotionSteps.OrderBy(e => e.Step).ElementAt(i);
                        delays.Add(motionStep.Delay);
                        // A null event becomes an empty string, so the event array holds no nulls.
                        events.Add(motionStep.Event ?? string.Empty);
                        motionTypes.Add((byte)motionStep.Type);
                        steps.Add((byte)motionStep.Next);
                        // A step with no Pto text contributes PTO number 0.
                        var ptoNumberText = "0";
                        if (!string.IsNullOrEmpty(motionStep.Pto))
                        {
                            // The Pto text loses its "%" signs and every non-empty capture group
                            // of the function block pattern, which is meant to leave only digits.
                            var match = JaldeMex.Automation.SoMachineBasic.Entities.AddressParser.FunctionBlockRegex.Match(motionStep.Pto);
                            ptoNumberText = motionStep.Pto.Replace("%", string.Empty);
                            for (var j = 1; j < match.Groups.Count; j++)
                            {
                                if (!string.IsNullOrEmpty(match.Groups[j].Value))
                                {
                                    ptoNumberText=ptoNumberText.Replace(match.Groups[j].Value, string.Empty);
                                }
                            }
                        }

                        byte ptoNumber;
                        // The TryParse result is ignored; text that does not parse leaves
                        // ptoNumber at 0.
                        byte.TryParse(ptoNumberText, out ptoNumber);
                        ptos.Add(ptoNumber);

                        stepNumber++;
                    }
                }

                // stepNumber equals the loop count, so zero means the table is skipped.
                if (stepNumber > 0)
                {
                    var currentMotionInitOk = JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.BinaryCodeGen.SetMotionTaskTable((ushort)motionTaskTable.Index, stepNumber, motionTaskTable.ProbeEventWindowOnly, motionTaskTable.FirstPosition, motionTaskTable.LastPosition, delays.ToArray(), events.ToArray(), motionTypes.ToArray(), steps.ToArray(), ptos.ToArray());

                    // Messages are gathered only when a call was made; one failed table makes the
                    // whole result fail, while later tables are still sent.
                    result.ExecutionMessages.AddRange(GetStatusMessages());
                    if (!currentMotionInitOk)
                    {
                        isInitOk = false;
                    }

                }
            }

            result.Success = isInitOk;
            return result;
        }

        /// <summary>
        /// The relation map is built once and shared by every block. Blocks that are not
        /// BasePlcObject are skipped silently, and each prepared block's messages are appended
        /// right after its call.
        /// </summary>
        private static ActionResult PrepareFbCollectionConfiguration(ProjectDescriptor projectDescriptor, IEnumerable<IFunctionBlock> functionBlocks, MemoryAllocationEntity memAlloc = null)
        {
            var result = new ActionResult();

            var isInitOk = true;

            var mapRelations = GetRelations(projectDescriptor);

            foreach (var fb in functionBlocks)
            {
                if (fb is BasePlcObject)
                {
                    // Once any block fails, the result stays false, and the remaining blocks are
                    // still prepared.
                    isInitOk = PrepareFbConfiguration(mapRelations, fb) ? isInitOk : false;
                    result.ExecutionMessages.AddRange(GetStatusMessages());
                }
            }

            result.Success = isInitOk;
            return result;
        }

        /// <summary>
        /// Maps keys of the form "&lt;udfb Address&gt;.&lt;DisplayedAddress without its first
        /// character&gt;" to each user function object's compiled address, across all user-defined
        /// function blocks.
        /// </summary>
        private static Dictionary<string, string> GetRelations(ProjectDescriptor projectDescriptor)
        {
            var relationDictionnary = new Dictionary<string, string>();
            foreach (var udfb in projectDescriptor.SoftwareConfiguration.UserDefineFunctionBlocks)
            {
                foreach (var ufo in udfb.UserFunctionObjects)
                {
                    // Dictionary.Add throws on a duplicate key. Two objects yielding the same key
                    // therefore raise an exception instead of overwriting.
                    relationDictionnary.Add(string.Format("{0}.{1}", udfb.Address, ufo.DisplayedAddress.Substring(1)), ufo.CompiledAddress);
                }
            }
            return relationDictionnary;
        }
    }
}
