/*
 * Wraps calls to BinaryCodeGen as ActionResult objects. Each single-call action stores the call's
 * boolean outcome in Success and appends the messages returned by GetStatusMessages. The batch
 * methods for constant words, counters and fast counters decide per element whether to send it,
 * and merge the elements' messages into one result. Constant words and counters follow one of two
 * rules, chosen by Supports.SupportsModifConfigFbOnline for the current management level. Under
 * the second rule, automatic allocation also rewrites the caller's MemoryAllocationEntity.
 * SetCartridge builds fixed-size analog tables from the device and catalogue data, and
 * GetMetadatas converts uploaded metadata only after a checksum check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtilities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.PersistenceLayer;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.CLIWrapperEvents;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    public partial class CodeGeneratorHelper
    {
        #region actions

        internal static ActionResult GetMetadatas(ManagementLevel projectLevel)
        {
            IMetadataPersistence metadataServices = ServiceLocator.Current.GetInstance<IMetadataPersistence>();
            Version projectVersion = ServiceLocator.Current.GetInstance<IManagementLevelService>().GetProjectVersion(projectLevel);
            ActionResult result = new ActionResult();

            // These locals are passed by ref, so they must be initialised first; GetMetaData fills
            // them with the simulation flag, the structure buffer, its size and its CRC.
            bool CpuIsRunningInSimulation = false;
            Byte[] structureDescPou = new byte[0];
            UInt32 profilerStructSize = 0;
            UInt16 StructCrc = 0;
            bool ret = BinaryCodeGen.GetMetaData(ref CpuIsRunningInSimulation, ref structureDescPou,
                ref profilerStructSize, ref StructCrc);

            // Status messages are collected before ret is examined, so they are reported whether
            // or not the call succeeded.
            result.ExecutionMessages.AddRange(GetStatusMessages());
            if (ret)
            {
                // When GetMetaData succeeds but the simulation flag is false, no conversion runs:
                // Success stays true and Result stays unset.
                if (CpuIsRunningInSimulation)
                {
                    // Conversion needs a non-empty buffer whose checksum matches StructCrc; a
                    // null, empty or mismatching buffer makes the action fail without converting.
                    if (structureDescPou != null && structureDescPou.Count() > 0 && IsValidChecksum(structureDescPou, StructCrc))
                    {
                        try
                        {
                            result.Result = metadataServices.ConvertMetadatasCompiloToPc(structureDescPou, projectVersion);
                        }
                        catch (Exception e)
                        {
                            StaticLogError("Metadata upload failure : " + e.Message);
                            // The exception text only goes to the log, while the user gets a
                            // localized error message.
                            result.ExecutionMessages.Add(new ReportMessage(DeviceMessageLevel.Error, LocalizationResources.ExtractMetadataErrorMessage, true));
                        }
                        finally
                        {
                            // The finally block turns Success into "a result was produced", so
                            // both a thrown conversion and a null return end as failure.
                            ret = !(result.Result == null);
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }

            result.Success = ret;

            return result;
        }

        internal static ActionResult ReplaceLine(int pouIndex, int lineIndex, string newValue, bool isRungValid)
        {
            StaticLogDebug("Replace line {0} with {1} of POU {2}", lineIndex, newValue, pouIndex);

            bool RungIsUpToDate = false;
            ActionResult result = new ActionResult();
            // The caller's lineIndex is shifted by one before the call, so line index 0 is sent as
            // 1; RungIsUpToDate is filled through the ref argument.
            result.Success = BinaryCodeGen.ReplaceLine(pouIndex.ToUint(), (lineIndex + 1).ToUint(), newValue, isRungValid, ref RungIsUpToDate);
            // Result carries the boxed RungIsUpToDate flag rather than any converted data.
            result.Result = RungIsUpToDate;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult RunPlc()
        {
            ActionResult result = new ActionResult();
            result.Success = BinaryCodeGen.RunPLC();
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult InitializePlc(bool doBackup)
        {
            ActionResult result = new ActionResult();
            result.Success = BinaryCodeGen.InitPLC(doBackup);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            // The calling thread is blocked for three seconds after initialisation, and after the
            // status messages are gathered, before the result is returned.
            Thread.Sleep(3000);
            return result;
        }

        internal static ActionResult ApplyRtcTime()
        {
            ActionResult result = new ActionResult();
            // Writes the value "1" to object "S59" through the online write call.
            result.Success = BinaryCodeGen.WriteObjectOnline("S59", "1");
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SaveProjectInOldFormat(string fileName)
        {
            ActionResult result = new ActionResult();
            result.Success = BinaryCodeGen.SaveProject_ToXML(fileName);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetConstant(ConstantWord constantWord)
        {
            ActionResult result = new ActionResult();
            // Index and Value are narrowed to uint and ushort before being sent as a constant-word
            // entry.
            result.Success = BinaryCodeGen.SetConstant(SwCompilerConstantType.ConstantWord, constantWord.Index.ToUint(), constantWord.Value.ToUShort());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetConstantWords(IEnumerable<ConstantWord> constants, MemoryAllocationEntity memAlloc)
        {
            ActionResult result = new ActionResult();
            bool success = true;
            int count = 0;
            // A max of -1 means no position satisfies count <= max when no constant is used.
            int max = -1;

            // With online configuration modification supported, max becomes the highest Index
            // among constants marked Used or EqUsed. Under automatic allocation, ForcedCount is
            // set to max + 1 and the entity is flagged with SetDeepClean. For example, used
            // indexes 2 and 7 give max 7 and ForcedCount 8.
            if (Supports.SupportsModifConfigFbOnline(CodeGeneratorHelper.CurrentManagementLevel))
            {
                if (constants.Any(t => t.Used || t.EqUsed))
                {
                    max = constants.Where(t => t.Used || t.EqUsed).Max(e => e.Index);
                    if (memAlloc.Allocation == AllocationModeEnum.Automatic)
                    {
                        memAlloc.ForcedCount = max + 1;
                        memAlloc.SetDeepClean();
                    }
                }
            }

            // count is the element's position in the sequence, not its Index, and it is the value
            // compared with ForcedCount and max.
            foreach (ConstantWord constant in constants)
            {
                bool doIt;
                if (!Supports.SupportsModifConfigFbOnline(CodeGeneratorHelper.CurrentManagementLevel))
                {
                    // Without online modification, a constant is sent if it is used, or it lies
                    // within the first ForcedCount positions in forced mode, or it is unused but
                    // has a nonzero value outside forced mode. With ForcedCount 3, positions 0, 1
                    // and 2 are always sent.
                    doIt = constant.Used || (memAlloc.Allocation == AllocationModeEnum.Forced && memAlloc.ForcedCount > count) ||
                            (!constant.Used && memAlloc.Allocation != AllocationModeEnum.Forced && constant.Value != 0);
                }
                else
                {
                    // With online modification, every position up to max is sent, used or not,
                    // plus the first ForcedCount positions in forced mode. With max 7, positions 0
                    // through 7 are sent.
                    doIt = count <= max || ((memAlloc.Allocation == AllocationModeEnum.Forced && memAlloc.ForcedCount > count));
                }

                if (doIt)
                {
                    ActionResult res = SetConstant(constant);
                    // Success latches to false after the first failed send, but the loop goes on
                    // and keeps the messages from every send.
                    success = res.Success ? success : false;
                    result.ExecutionMessages.AddRange(res.ExecutionMessages);
                }
                count++;
            }
            result.Success = success;
            return result;
        }

        internal static ActionResult SetCounter(Counter counter)
        {
            ActionResult result = new ActionResult();
            // Every counter is sent with the Retentive type, together with its own preset and
            // adjustable flag.
            result.Success = BinaryCodeGen.SetCounter(counter.Index.ToUint(), SwCompilerCounterType.Retentive, counter.Preset, counter.Adjustable);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetCounters(IEnumerable<Counter> counters, MemoryAllocationEntity memAlloc)
        {
            ActionResult result = new ActionResult();
            bool success = true;
            int count = 0;
            int max = -1;

            if (Supports.SupportsModifConfigFbOnline(CodeGeneratorHelper.CurrentManagementLevel))
            {
                if (counters.Any(t => t.Used))
                {
                    // Same rule as for constant words, but only Used counts here. Example: used
                    // indexes 0 and 4 give max 4 and, under automatic allocation, ForcedCount 5.
                    max = counters.Where(t => t.Used).Max(e => e.Index);
                    if (memAlloc.Allocation == AllocationModeEnum.Automatic)
                    {
                        memAlloc.ForcedCount = max + 1;
                        memAlloc.SetDeepClean();
                    }
                }
            }

            foreach (Counter counter in counters)
            {
                bool doIt;
                if (!Supports.SupportsModifConfigFbOnline(CodeGeneratorHelper.CurrentManagementLevel))
                {
                    // Unlike constant words, an unused counter outside the forced range is never
                    // sent, whatever its preset.
                    doIt = counter.Used || (memAlloc.Allocation == AllocationModeEnum.Forced && memAlloc.ForcedCount > count);
                }
                else
                {
                    doIt = count <= max || ((memAlloc.Allocation == AllocationModeEnum.Forced && memAlloc.ForcedCount > count));
                }

                if (doIt)
                {
                    ActionResult res = SetCounter(counter);
                    success = res.Success ? success : false;
                    result.ExecutionMessages.AddRange(res.ExecutionMessages);
                }
                count++;
            }
            result.Success = success;
            return result;
        }

        internal static ActionResult SetEthernetIp(EthernetIpEntity ethernetIp)
        {
            ActionResult result = new ActionResult();
            // The four values are narrowed to ushort and passed in the order: input instance,
            // output instance, input size, output size.
            result.Success = BinaryCodeGen.SetEthernetIp(ethernetIp.InputAssemblyInstance.ToUShort(), ethernetIp.OutputAssemblyInstance.ToUShort(), ethernetIp.InputAssemblySize.ToUShort(), ethernetIp.OutputAssemblySize.ToUShort());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetModbusMapping(ModbusEntity modbusMapping)
        {
            ActionResult result = new ActionResult();
            // A missing UnitId is sent as 0.
            result.Success = BinaryCodeGen.SetModbusMapping((modbusMapping.UnitId.HasValue ? modbusMapping.UnitId.Value : 0).ToUShort(), modbusMapping.HoldingRegister.ToUShort(),
                modbusMapping.InputRegister.ToUShort());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetFastCounters(IEnumerable<FastCounter> counters)
        {
            ActionResult result = new ActionResult();
            bool success = true;
            foreach (FastCounter counter in counters)
            {
                // Only counters with IsConfigured set are sent; the others are skipped without
                // affecting Success.
                if (counter.IsConfigured)
                {
                    ActionResult res = SetFastCounter(counter);
                    success = res.Success ? success : false;
                    result.ExecutionMessages.AddRange(res.ExecutionMessages);
                }
            }
            result.Success = success;
            return result;
        }

        static ActionResult SetFastCounter(FastCounter fastCounter)
        {
            ActionResult result = new ActionResult();
            // The compiler counter type is derived from Configured combined with UseDoubleWord,
            // and the last argument is always true.
            result.Success = BinaryCodeGen.SetFastCounter(fastCounter.Index.ToUint(), fastCounter.Configured.ToSwCompilerFastCounterType(fastCounter.UseDoubleWord), fastCounter.Preset, true);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetCpu(CpuDeviceObject cpu, bool firstSet)
        {
            ActionResult result = new ActionResult();
            // Only the device Reference is passed; firstSet is forwarded unchanged.
            result.Success = BinaryCodeGen.SetBase((cpu as DeviceObject).Reference, firstSet);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetCartridge(CartridgeObject cartridge, uint slot)
        {
            ActionResult result = new ActionResult();

            // Inputs are concatenated before outputs, so input channels take the lower table
            // positions.
            IEnumerable<AnalogIO> analogs = (cartridge as DeviceObject).AnalogInputs.Concat((cartridge as DeviceObject).AnalogOutputs);
            // Type, scope, minimum and maximum tables hold four channels, but the filter and
            // fallback tables hold only two entries.
            ushort[] analogTypeTable = new ushort[4];
            ushort[] analogScopeTable = new ushort[4];
            ushort[] analogMinTable = new ushort[4];
            ushort[] analogMaxTable = new ushort[4];
            ushort[] analogFilterTable = new ushort[2];
            ushort[] analogFallbackTable = new ushort[2];

            ICatalogueService catalogService = ServiceLocator.Current.GetInstance<ICatalogueService>();
            // If the reference has no catalogue entry, every table stays zero and SetCartridge is
            // still called with those zeros.
            JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog.Device catalogueDevice = catalogService.GetCatalogueItem((cartridge as DeviceObject).Reference);
            int count = 0;

            if (catalogueDevice != null)
            {

                foreach (AnalogIO anaio in analogs)
                {
                    // Only the first four analog channels are recorded; any further ones are
                    // ignored.
                    if (count < 4)
                    {
                        int scope = anaio.Scope.Value;
                        if (anaio.IsInput)
                        {
                            // For inputs, the scope is checked in the catalogue under the default
                            // input module, by type name and scope name. A special scope has its
                            // value replaced by the supported input scope whose name equals the
                            // "paramSC" parameter of the operation mode setting.
                            bool isSpecialScope = catalogueDevice.ConfigurationMapping.Modules[catalogueDevice.ConfigurationMapping.DefaultInputModuleName].Types[anaio.Type.Name].Scopes[anaio.Scope.Name].IsSpecialScope;
                            if (isSpecialScope)
                            {
                                var supportedScopes = catalogueDevice.SupportedInputScopes;
                                scope = supportedScopes.Find(s => s.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["paramSC"]).Value;
                            }
                        }
                        analogTypeTable[count] = anaio.Type.Value.ToUShort();
                        analogScopeTable[count] = scope.ToUShort();
                        analogMinTable[count] = anaio.Minimum.ToUShort();
                        analogMaxTable[count] = anaio.Maximum.ToUShort();


                        if (!anaio.IsInput)
                        {
                            // Output fallbacks are offset by the number of inputs. With two inputs
                            // and two outputs, the outputs at positions 2 and 3 go to fallback
                            // slots 0 and 1.
                            if (count >= analogs.Count(a => a.IsInput))
                                analogFallbackTable[count - analogs.Count(a => a.IsInput)] = anaio.FallbackValue.ToUShort();
                            else
                                analogFallbackTable[count] = anaio.FallbackValue.ToUShort();
                        }
                        else
                        {
                            // Filters use the channel position directly, so the first input goes
                            // to slot 0 and the second to slot 1.
                            analogFilterTable[count] = anaio.InputFilter.ToUShort();
                        }
                        count++;
                    }
                }

                foreach (DiscretOutput discretOut in (cartridge as DeviceObject).DigitalOutputs)
                {
                    // Each digital output's fallback is added as bit 2^Index into slot 0. Outputs
                    // 0 and 3 set to true add 1 and 8, giving 9, on top of any analog fallback
                    // already stored there.
                    analogFallbackTable[0] += ((discretOut.FallbackValue ? 1 : 0) << discretOut.Index).ToUShort();
                }
            }

           

            // Type, scope and filter tables go as arrays, while minimums, maximums and the two
            // fallback slots are passed as separate scalars.
            result.Success = BinaryCodeGen.SetCartridge((cartridge as DeviceObject).Reference, slot, analogTypeTable, analogScopeTable,
                analogMinTable[0], analogMinTable[1], analogMinTable[2], analogMinTable[3], analogMaxTable[0],
                analogMaxTable[1], analogMaxTable[2], analogMaxTable[3], analogFilterTable, analogFallbackTable[0], analogFallbackTable[1]);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetTimer(TimerTM timer)
        {
            ActionResult result = new ActionResult();
            // The timer type and time base are mapped through extension methods, and Preset is
            // cast to uint.
            result.Success = BinaryCodeGen.SetTimer(timer.Index.ToUint(),
                                                    timer.Type.TimerTypeEnumToSwCompilerTimerType(),
                                                    timer.Base.TimerTimeBaseEnumToSwCompilerTimerTimeBase(),
                                                    (uint)timer.Preset,
                                                    timer.Adjustable,
                                                    timer.IsRetentive,
                                                    timer.IsDynamicPreset);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        #endregion actions
    }
}
