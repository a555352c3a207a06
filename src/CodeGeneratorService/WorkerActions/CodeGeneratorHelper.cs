/*
 * Turns configured PLC peripheral objects (high-speed counters, pulse train outputs, frequency
 * generators, PLS/PWM outputs and schedule blocks) into calls on BinaryCodeGen, and gathers each
 * call's outcome into an ActionResult. Each Set method walks its collection and skips or filters
 * objects by their configuration. It ANDs every call's boolean return into a running status and
 * appends the messages from GetStatusMessages after each call. Static logging wrappers send
 * everything to the logger registered for CodeGeneratorHelper, and CurrentManagementLevel reads
 * the active project through the service locator. Three static collections of POU sections are
 * shared by every user of the class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    /// <summary>
    /// helper for the code generator
    /// </summary>
    public partial class CodeGeneratorHelper
    {
        #region Consts and properties

        private const string LastInstructionBeforeFastTask = "END";
        private const string EmptyRungDefaultInstruction = "LD";

        /// <summary>
        /// Static and readonly, so one list instance is shared by all callers for the life of the
        /// process; only its contents can change, and nothing shown here resets them.
        /// </summary>
        private static readonly List<ProgramOrganizationUnits> _pouSectionsOrdering = new List<ProgramOrganizationUnits>();

        /// <summary>
        /// liste de tous les section dans l'ordre d'apparition dans le code généré
        /// </summary>
        public static List<ProgramOrganizationUnits> PouSectionsOrdering { get { return _pouSectionsOrdering; } }

        /// <summary>
        /// Shared static map from a Guid to its grafcet step section; adding a Guid that is already
        /// present through Add throws, as with any Dictionary.
        /// </summary>
        private static readonly Dictionary<Guid, GrafcetNodeStep> _grafcetStepSections = new Dictionary<Guid, GrafcetNodeStep>();
        /// <summary>
        /// liste des section des steps de grafcet
        /// </summary>
        public static Dictionary<Guid, GrafcetNodeStep> GrafcetStepSections { get { return _grafcetStepSections; } }


        /// <summary>
        /// Shared static map from a Guid to its IL/Ladder POU, with the same process-wide lifetime
        /// as the other two collections.
        /// </summary>
        private static readonly Dictionary<Guid, IlLadderPou> _ilLadderSections = new Dictionary<Guid, IlLadderPou>();
        /// <summary>
        /// liste des section des IlLadderPou
        /// </summary>
        public static Dictionary<Guid, IlLadderPou> IlLadderSections { get { return _ilLadderSections; } }
        #endregion

        #region Log accesors

        /// <summary>
        /// log debug
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        [Conditional("DEBUG")]
        public static void LogDebugOnly(string message, params object[] args)
        {
            // Because of [Conditional("DEBUG")], any call site compiled without the DEBUG symbol
            // drops the whole call, argument evaluation included, so this only runs from DEBUG
            // builds.
            StaticLogDebug(message, args);
        }

        /// <summary>
        /// static log debug
        /// </summary>
        public static void StaticLogDebug(string message, params object[] args)
        {
            // The logger is looked up on every call, and message and args are passed through
            // unchanged as a format string and its arguments.
            LoggerManager.Get<CodeGeneratorHelper>().LogDebug(message, args);
        }

        /// <summary>
        /// static log error
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void StaticLogError(string message, params object[] args)
        {
            LoggerManager.Get<CodeGeneratorHelper>().LogError(message, args);
        }

        /// <summary>
        /// Private overload for report messages: only the Message text is logged, with an empty
        /// argument array.
        /// </summary>
        private static void StaticLogError(ReportMessage executionMessage)
        {
            StaticLogError(executionMessage.Message);
        }

        /// <summary>
        /// static log info
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void StaticLogInfo(string message, params object[] args)
        {
            // Same routing as the other wrappers, at info level.
            LoggerManager.Get<CodeGeneratorHelper>().LogInfo(message, args);
        }
        #endregion

        /// <summary>
        /// The current management level of the current project
        /// </summary>
        public static ManagementLevel CurrentManagementLevel
        {
            // Resolved on every read with no caching, so it reflects whichever project is current
            // in the context at the moment of the call.
            get { return ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.ManagementLevel; }
        }


        #region High Speed Counter

        /// <summary>
        /// Set HSCs
        /// </summary>
        internal static ActionResult SetHscs(IEnumerable<HighSpeedCounter> highSpeedCounters,
                                             IEnumerable<EventPou> eventPous)
        {
            var result = new ActionResult();
            // Starts true and is set to false by the first failed counter call; it becomes the
            // Success of the result.
            var statusResult = true;

            foreach (var hsc in highSpeedCounters)
            {
                // A failure stops processing: later counters are never sent, unlike SetPtos, which
                // keeps going after a failure.
                if (!statusResult) break;
                // Unconfigured counters produce no call and no messages.
                if (!hsc.IsConfigured) continue;

                // Finds the event POU whose Name equals the threshold's SubroutineNumber;
                // FirstOrDefault yields null when none matches and the first match when there are
                // several.
                var hscSubroutineNbr0 = eventPous.FirstOrDefault(s => s.Name == hsc.Thresholds[0].SubroutineNumber);
                var hscSubroutineNbr1 = eventPous.FirstOrDefault(s => s.Name == hsc.Thresholds[1].SubroutineNumber);

                // If the event is not set to None, the associated event POU must exist
                var isHscSubroutine0ConfiguredAndExist = true;
                var isHscSubroutine1ConfiguredAndExist = true;
                if (hsc.Thresholds != null)
                {
                    // A threshold whose type is None needs no subroutine; any other type needs its
                    // event POU to exist, otherwise the flag is cleared.
                    if ((hsc.Thresholds[0] != null) && (hsc.Thresholds[0].ThresholdType != TriggerEventTypeEnum.None) &&
                        (hscSubroutineNbr0 == null))
                    {
                        isHscSubroutine0ConfiguredAndExist = false;
                    }
                    if ((hsc.Thresholds[1] != null) && (hsc.Thresholds[1].ThresholdType != TriggerEventTypeEnum.None) &&
                        (hscSubroutineNbr1 == null))
                    {
                        isHscSubroutine1ConfiguredAndExist = false;
                    }
                }

                // A counter whose required event POU is missing is skipped without a call, without
                // a message and without affecting Success.
                if (!isHscSubroutine0ConfiguredAndExist || !isHscSubroutine1ConfiguredAndExist) continue;
                // The call sits left of && so it always runs; because the loop breaks on false,
                // statusResult is still true here. A threshold with no matching POU (only possible
                // when its type is None) sends subroutine number 0.
                statusResult = BinaryCodeGen.SetHighSpeedCounter(ConversionHelper.ToUint(hsc.Index),
                                                                 ConversionHelper.HscTypeEnumToSwCompilerHighSpeedCounterType(hsc.Type),
                                                                 hsc.Preset,
                                                                 true,
                                                                 ConversionHelper.IsHscPresetInputSelected(hsc.Index, hsc.DedicatedInputs),
                                                                 ConversionHelper.IsHscCatchInputSelected(hsc.Index, hsc.DedicatedInputs),
                                                                 ConversionHelper.HscLessThanS0ToSwCompilerHighSpeedCounterReflexOutput(hsc.ReflexOutputs),
                                                                 ConversionHelper.HscGreaterOrEqualThanS0ToSwCompilerHighSpeedCounterReflexOutput(hsc.ReflexOutputs),
                                                                 ConversionHelper.HscGreaterOrEqualThanS1ToSwCompilerHighSpeedCounterReflexOutput(hsc.ReflexOutputs),
                                                                 hsc.Thresholds[0].ThresholdValue,
                                                                 hsc.Thresholds[1].ThresholdValue,
                                                                 ConversionHelper.HscTriggerEnumToSwCompilerHighSpeedCounterTrigger(hsc.Thresholds[0].ThresholdType),
                                                                 ConversionHelper.HscTriggerEnumToSwCompilerHighSpeedCounterTrigger(hsc.Thresholds[1].ThresholdType),
                                                                 ConversionHelper.ToUint(hscSubroutineNbr0 != null ? hscSubroutineNbr0.Number : 0),
                                                                 ConversionHelper.ToUint(hscSubroutineNbr1 != null ? hscSubroutineNbr1.Number : 0),
                                                                 ConversionHelper.ToUint(hsc.Thresholds[0].Priority),
                                                                 ConversionHelper.ToUint(hsc.Thresholds[1].Priority),
                                                                 ConversionHelper.HscTimeWindowEnumToSwCompilerHighSpeedCounterTimeWindow(hsc.TimeWindow),
                                                                 hsc.UseDoubleWord) && statusResult;
                // Messages are gathered after every attempted counter, including a failing one
                // just before the loop breaks.
                result.ExecutionMessages.AddRange(GetStatusMessages());
            }

            result.Success = statusResult;
            return result;
        }
        #endregion

        #region Pulse Train Output

        /// <summary>
        /// Sends each configured output through one of three BinaryCodeGen calls chosen by its
        /// Type. There is no early exit, so every configured output is attempted, and Success is
        /// false if any call failed.
        /// </summary>
        internal static ActionResult SetPtos(IEnumerable<PulseTrainOutput> pulseTrainOutputs)
        {
            var result = new ActionResult();
            var statusResult = true;

            foreach (var pulseTrainOutput in pulseTrainOutputs)
            {
                // Skip the Ptos that are not configured
                if (!pulseTrainOutput.IsConfigured) continue;

                // Ptoch1 sends the full motion configuration. Enum and velocity values are cast to
                // the integer widths the call takes, and the I/O mappings pass 255 as the second
                // argument for the two outputs and 0 for the three inputs.
                if (pulseTrainOutput.Type == PtoTypeEnum.Ptoch1)
                {
                    statusResult = BinaryCodeGen.SetPto(ConversionHelper.ToUShort(pulseTrainOutput.Index),
                                                        (ushort)pulseTrainOutput.PtoObject.OutputMode,
                                                        pulseTrainOutput.PtoObject.SoftwareLimitsEnable,
                                                        pulseTrainOutput.PtoObject.SoftwareLowLimit,
                                                        pulseTrainOutput.PtoObject.SoftwareHighLimit,
                                                        (int)pulseTrainOutput.PtoObject.MaximumVelocity,
                                                        (int)pulseTrainOutput.PtoObject.StartVelocity,
                                                        (int)pulseTrainOutput.PtoObject.StopVelocity,
                                                        (int)pulseTrainOutput.PtoObject.MaximumAcceleration,
                                                        (int)pulseTrainOutput.PtoObject.MaximumDeceleration,
                                                        (int)pulseTrainOutput.PtoObject.FastStopDeceleration,
                                                        pulseTrainOutput.PtoObject.RefInputEnable,
                                                        (ushort)pulseTrainOutput.PtoObject.RefInputType,
                                                        pulseTrainOutput.PtoObject.ProbeInputEnable,
                                                        pulseTrainOutput.PtoObject.ZPhaseInputEnable,
                                                        pulseTrainOutput.PtoObject.BacklashCompensation,
                                                        (short)pulseTrainOutput.PtoObject.ZPhaseInputType,
                                                        ConversionHelper.ConvertPtoIoMapping(pulseTrainOutput.PtoObject.OutputModeSecondOutput, 255),
                                                        ConversionHelper.ConvertPtoIoMapping(pulseTrainOutput.PtoObject.RefInput, 0),
                                                        ConversionHelper.ConvertPtoIoMapping(pulseTrainOutput.PtoObject.ProbeInput, 0),
                                                        ConversionHelper.ConvertPtoIoMapping(pulseTrainOutput.PtoObject.ZPhaseInput, 0),
                                                        ConversionHelper.ConvertPtoIoMapping(pulseTrainOutput.PtoObject.OutputModeFirstOutput, 255)) && statusResult;
                }
                else if (pulseTrainOutput.Type == PtoTypeEnum.FreqGen)
                {
                    // A frequency generator needs only its index and signal frequency.
                    statusResult = BinaryCodeGen.SetFrequencyGenerator(ConversionHelper.ToUShort(pulseTrainOutput.Index),
                                                                       ConversionHelper.ToUint(pulseTrainOutput.SignalFrequency)) && statusResult;
                }
                else
                {
                    // Every type other than Ptoch1 and FreqGen goes here; the PLS/PWM type sent to
                    // the compiler depends on both Type and UseDoubleWord.
                    statusResult = BinaryCodeGen.SetPlsPwm(ConversionHelper.ToUint(pulseTrainOutput.Index),
                                                           ConversionHelper.PtoTypeEnumToSwCompilerPlsPwmType(pulseTrainOutput.Type, pulseTrainOutput.UseDoubleWord),
                                                           ConversionHelper.PtoTimeBaseEnumToSwCompilerPlsPwmTimeBase(pulseTrainOutput.TimeBase),
                                                           ConversionHelper.ToUint(pulseTrainOutput.Preset),
                                                           pulseTrainOutput.Adjustable) && statusResult;
                }
                // Messages are appended after each attempted output, whichever branch ran.
                result.ExecutionMessages.AddRange(GetStatusMessages());
            }

            result.Success = statusResult;
            return result;
        }

        #endregion

        #region Schedule Block
        /// <summary>
        /// Set ScheduleBlock
        /// </summary>
        internal static ActionResult SetScheduleBlocks(IEnumerable<ScheduleBlock> schs, MemoryAllocationEntity memAlloc)
        {
            var result = new ActionResult();
            var statusResult = true;
            // Counts positions in enumeration order for every block, sent or not; it is compared
            // with ForcedCount and with an Index value.
            var cptFb = 0;
            // Highest Index among configured blocks; it stays 0 when none are configured or online
            // modification is unsupported.
            var lastOnlinedFb = 0;

            // With online configuration change supported, the download range reaches up to the
            // highest configured index. Example: configured blocks at indexes 0 and 3 give
            // lastOnlinedFb 3, and in automatic allocation ForcedCount becomes 4.
            if (Supports.SupportsModifConfigFbOnline(CurrentManagementLevel))
            {
                // Guard needed because Max throws InvalidOperationException on an empty sequence.
                if (schs.Any(t => t.Configured))
                {
                    lastOnlinedFb = schs.Where(t => t.Configured).Max(e => e.Index);
                    if (memAlloc.Allocation == AllocationModeEnum.Automatic)
                    {
                        memAlloc.ForcedCount = lastOnlinedFb + 1;
                        // Called only on the automatic path, right after ForcedCount is rewritten.
                        memAlloc.SetDeepClean();
                    }
                }
            }

            foreach (var obj in schs)
            {
                bool canDownload;
                if (!Supports.SupportsModifConfigFbOnline(CurrentManagementLevel))
                {
                    // Without online support, a block is sent if configured, or in manual
                    // allocation if its position is below ForcedCount. Example: with ForcedCount
                    // 2, positions 0 and 1 are sent even if unconfigured, and position 2 only if
                    // configured.
                    canDownload = obj.Configured || (memAlloc.Allocation == AllocationModeEnum.Manual && memAlloc.ForcedCount > cptFb);
                }
                else
                {
                    // With online support, every position from 0 to lastOnlinedFb is sent,
                    // configured or not, so unconfigured blocks below the highest configured one
                    // still go out with Configured false. Positions line up with indexes only when
                    // schs is enumerated in index order from 0. With nothing configured,
                    // lastOnlinedFb is 0, so position 0 is still sent.
                    canDownload = cptFb <= lastOnlinedFb || (memAlloc.Allocation == AllocationModeEnum.Manual && memAlloc.ForcedCount > cptFb);
                }
                if (canDownload)
                {
                    var status = SetScheduleBlock(obj);
                    // A failure makes the overall result false but does not stop later blocks from
                    // being sent.
                    statusResult = (status.Success) ? statusResult : false;
                    result.ExecutionMessages.AddRange(status.ExecutionMessages);
                }
                // Advances for every block, including skipped ones, so the position stays in step
                // with enumeration order.
                cptFb++;
            }

            result.Success = statusResult;
            return result;
        }

        /// <summary>
        /// Sends a single block and returns the call's own success together with the status
        /// messages produced by that call.
        /// </summary>
        private static ActionResult SetScheduleBlock(ScheduleBlock scheduleBlock)
        {
            var result = new ActionResult();
            // Only month, day and a 24-hour "HH:mm" time are sent for each of start and end, so
            // the year and seconds of the dates are not used. The weekday selection is packed into
            // a mask by ConversionHelper.
            result.Success = BinaryCodeGen.SetScheduleBlock(ConversionHelper.ToUint(scheduleBlock.Index),
                                        scheduleBlock.Configured,
                                        ConversionHelper.ToUint(scheduleBlock.StartDate.Month),
                                        ConversionHelper.ToUint(scheduleBlock.StartDate.Day),
                                        scheduleBlock.StartDate.ToString("HH:mm"),
                                        ConversionHelper.ToUint(scheduleBlock.EndDate.Month),
                                        ConversionHelper.ToUint(scheduleBlock.EndDate.Day),
                                        scheduleBlock.EndDate.ToString("HH:mm"),
                                        scheduleBlock.OutputBit,
                                        ConversionHelper.ScheduleBlockDaysOfTheWeekMaskBuilder(scheduleBlock));
            // Collected straight after the call so the messages belong to this block;
            // SetScheduleBlocks copies them into its own result.
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        #endregion
    }
}
