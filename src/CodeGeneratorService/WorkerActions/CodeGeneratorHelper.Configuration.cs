/*
 * Most methods here wrap a single call, or a short chain of calls, on the static BinaryCodeGen
 * code generator and report the outcome as an ActionResult. The setters push project settings into
 * the generator: catalog version, compatibility level, protection passwords, per-object memory
 * allocation, task periods, CPU behaviour and digital I/O options. The getters read configuration
 * tables and buffers back out. After almost every generator call, the messages from
 * GetStatusMessages are appended to the result, so the messages follow the order of the calls.
 * SetProtection depends on CurrentManagementLevel to decide how to hash the application password,
 * and it always calls SetPassword before SetAppProtection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Diagnostic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DoblServices;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.LogServer;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.Cryptography;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.BehaviorSettings;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Variable;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Entities.Symbol;
using JaldeMex.Automation.SoMachineBasic.Entities.Symbol.Memory;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    public partial class CodeGeneratorHelper
    {
        /// <summary>
        /// Packs the four components of the version into one uint through ConversionHelper and
        /// hands it to the generator. System.Version reports -1 for Build or Revision when they
        /// were not set, and those values are passed on unchanged.
        /// </summary>
        internal static ActionResult SetCatalogVersion(Version catalogVersion)
        {
            int major = catalogVersion.Major;
            int minor = catalogVersion.Minor;
            int build = catalogVersion.Build;
            int revision = catalogVersion.Revision;

            var ret = new ActionResult();

            ret.Success = BinaryCodeGen.SetCatalogVersion(ConversionHelper.CatalogVersionToUint(major, minor, build, revision)); 

            ret.ExecutionMessages.AddRange(GetStatusMessages());
            return ret;
        }

        /// <summary>
        /// Converts the project's management level to the generator's own level enum and applies
        /// it. Success is exactly the generator's return value.
        /// </summary>
        private static ActionResult SetCompatibilityLevel(ManagementLevel managementLevel)
        {
            var ret = new ActionResult();
            ret.Success = BinaryCodeGen.SetLevelManagement(ConversionHelper.ToSwCompilerLevelManagement(managementLevel));

            ret.ExecutionMessages.AddRange(GetStatusMessages());
            return ret;
        }

        /// <summary>
        /// Sets the application password and the download password, then the two protection
        /// switches. Both steps run even if the first fails, and Success is the AND of both,
        /// starting from true.
        /// </summary>
        private static ActionResult SetProtection(ApplicationProtection applicationProtection)
        {
            var result = new ActionResult();
            result.Success = true;
            var password = string.Empty;
            bool projectProtected = false;
            if (applicationProtection.Active)
            {
                // The stored password is decoded first. A password that decodes to empty counts as
                // unprotected even when Active is set.
                password = SStringHelper.Decode(applicationProtection.Password);
                projectProtected = !string.IsNullOrEmpty(password);
                // Hashing happens only for a non-empty password and only when the level does not
                // support California rules. Otherwise the decoded text is passed through as is.
                if (projectProtected && !CurrentManagementLevel.SupportsCaliforniaRules())
                {
                    // The salted SHA-256 form is used when the level supports it, and plain
                    // SHA-256 otherwise.
                    if (CurrentManagementLevel.SupportsSaltedPassword())
                    {
                        password = EncryptionHelper.EncryptSha256Salted(password);
                    }
                    else
                    {
                        password = EncryptionHelper.EncryptSha256(password);
                    }
                }
            }

            var downloadPassword = string.Empty;
            bool transferProtected = false;
            if (applicationProtection.DownloadActive)
            {
                //Pas de cryptage pour la download password
                downloadPassword = SStringHelper.Decode(applicationProtection.DownloadPassword);
                // As with the application password, an empty decoded download password leaves
                // transfer protection off.
                transferProtected = !string.IsNullOrEmpty(downloadPassword);
            }

            // The protected flags reflect whether the decoded passwords are non-empty, not the raw
            // Active and DownloadActive switches.
            var ret = SetPassword(projectProtected, password, transferProtected, downloadPassword);

            result.Success = result.Success && ret.Success;

            result.ExecutionMessages.AddRange(ret.ExecutionMessages);

            // SetAppProtection receives the raw Active and DownloadActive switches. So an active
            // but empty password still enables protection here, while SetPassword was told the
            // project is unprotected.
            ret = SetAppProtection(applicationProtection.Active, applicationProtection.DownloadActive);
            result.Success = result.Success && ret.Success;
            result.ExecutionMessages.AddRange(ret.ExecutionMessages);
            return result;
        }



        /// <summary>
        /// Applies the object count for each object kind in turn. All calls share one ActionResult,
        /// so a single failure turns Success false for the whole batch.
        /// </summary>
        private static ActionResult SetMemoryAllocations(SoftwareConfiguration softwareConfiguration)
        {
            var ret = new ActionResult();
            ret.Success = true;

            SetMemoryAllocation(SwCompilerObjectsType.CST_WORDS, softwareConfiguration.ConstantWordsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.BIT_WORDS, softwareConfiguration.MemoryBitsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.MEM_WORDS, softwareConfiguration.MemoryWordsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.TMS, softwareConfiguration.TimersMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.CPT, softwareConfiguration.CountersMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.REGCS, softwareConfiguration.RegistersMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.DRMS, softwareConfiguration.DrumsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.SBRS, softwareConfiguration.SbrsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.STEPS, softwareConfiguration.ScsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.FCS, softwareConfiguration.FcsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.SCRPTS, softwareConfiguration.SchsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.HCS, softwareConfiguration.HscsMemoryAllocation, ret);

            SetMemoryAllocation(SwCompilerObjectsType.PTO_CHAN, softwareConfiguration.PtosMemoryAllocation, ret);

            return ret;
        }

        /// <summary>
        /// Only entries whose Allocation is MANUAL are sent. A null entry or any other mode leaves
        /// the result untouched and produces no status messages.
        /// </summary>
        private static void SetMemoryAllocation(SwCompilerObjectsType typeObject, MemoryAllocationEntity memAlloc, ActionResult result)
        {
            if (memAlloc != null)
            {
                if (memAlloc.Allocation == AllocationModeEnum.MANUAL)
                {
                    // Because of short-circuit evaluation, once Success is false the generator
                    // call is skipped for later kinds. Status messages are still appended each
                    // time.
                    result.Success = result.Success && BinaryCodeGen.SetNumberOfObjects(typeObject, memAlloc.TotalObjectNumber.ToUint());
                    result.ExecutionMessages.AddRange(GetStatusMessages());
                }
            }
        }

        /// <summary>
        /// Builds one bitmask with a bit set for each object kind whose allocation is MANUAL. Bit
        /// positions are fixed: memory words 0, constant words 1, timers 2, counters 3, registers
        /// 4, drums 5, SBRs 6, SCs 7, SCHs 8 and memory bits 9. FCs, HSCs and PTOs have no bit.
        /// </summary>
        private static ActionResult SetMemoryAllocationConfigMask(SoftwareConfiguration softwareConfiguration)
        {
            var ret = new ActionResult();
            ret.Success = true;

            uint mask = 0;

            // Example: only memory words and timers set to MANUAL gives 1 | 4 = 5.
            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.MemoryWordsMemoryAllocation, 0);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.ConstantWordsMemoryAllocation, 1);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.TimersMemoryAllocation, 2);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.CountersMemoryAllocation, 3);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.RegistersMemoryAllocation, 4);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.DrumsMemoryAllocation, 5);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.SbrsMemoryAllocation, 6);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.ScsMemoryAllocation, 7);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.SchsMemoryAllocation, 8);

            mask |= GetBitMaskFromMemoryAllocation(softwareConfiguration.MemoryBitsMemoryAllocation, 9);

            ret.Success = ret.Success && BinaryCodeGen.SetObjectMemoryAllocCfgMask(mask);

            ret.ExecutionMessages.AddRange(GetStatusMessages());
            return ret;
        }

        /// <summary>
        /// Returns 1 shifted left by shift when the mode is MANUAL, and 0 otherwise. For example,
        /// MANUAL with shift 3 gives 8. The entity is dereferenced directly, so it must not be
        /// null.
        /// </summary>
        private static uint GetBitMaskFromMemoryAllocation(MemoryAllocationEntity allocationEntity, int shift)
        {
            return (uint)((AllocationModeEnum.MANUAL.Equals(allocationEntity.Allocation)) ? 1 : 0) << shift;
        }

        internal static ActionResult PcToPlcTransfert(ProjectDescriptor project)
        {
            var result = new ActionResult();
            // The flag passed is the inverse of ResetMemories. A project that resets memories
            // passes false.
            result.Success = BinaryCodeGen.PCToPLCTransfert(!project.GlobalProperties.DownloadSettings.ResetMemories);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            // ShowProgram runs whether or not the transfer succeeded.
            ShowProgram();

            return result;
        }

        /// <summary>
        /// Transfers the binary from the PLC, then reads the metadata for the given management
        /// level. Success and Result come from the metadata read.
        /// </summary>
        internal static ActionResult PlcToPcTransfert(ManagementLevel projectLevel)
        {
            var result = new ActionResult();

            var resultBinary = BinaryCodeGen.PLCToPCTransfert();
            result.ExecutionMessages.AddRange(GetStatusMessages());

            // When the binary transfer fails, no metadata is read. Success and Result stay as the
            // new ActionResult set them, and only the transfer's status messages are returned.
            if (resultBinary)
            {
                var resultMetadata = GetMetadatas(projectLevel);
                result.Success = resultMetadata.Success;
                result.Result = resultMetadata.Result;
                result.ExecutionMessages.AddRange(resultMetadata.ExecutionMessages);
            }

            ShowProgram();
            return result;
        }

        internal static ActionResult SetFastTask(FastTaskConfiguration fast)
        {
            var result = new ActionResult();
            // The fast task period is converted to uint and sent alone, without a watchdog value.
            result.Success = BinaryCodeGen.SetFastScanPeriod(fast.Period.ToUint());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetMastTask(MastTaskConfiguration mast, int watchdogPeriod)
        {
            var result = new ActionResult();
            // A master task that is not in periodic mode sends a scan period of 0.
            var scanPeriod = mast.UsePeriodScanMode ? mast.PeriodScan.ToUint() : 0;
            result.Success = BinaryCodeGen.SetScanPeriodAndWatchDog(scanPeriod, watchdogPeriod.ToUint());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Runs three generator calls in order: scan period with watchdog, run mode, then global
        /// flags. Each call runs only if the previous one succeeded. Success is the result of the
        /// last call attempted.
        /// </summary>
        internal static ActionResult SetCpuBehavior(CpuBehaviorConfiguration behavior, MastTaskConfiguration mast)
        {
            var scanPeriod = mast.UsePeriodScanMode ? mast.PeriodScan.ToUint() : 0;
            var result = new ActionResult();

            // The scan period follows the same rule as SetMastTask (0 when not periodic), but the
            // watchdog comes from the behaviour settings.
            var resultBinaryCodeGen = BinaryCodeGen.SetScanPeriodAndWatchDog(scanPeriod,behavior.WatchdogPeriod.ToUint());
            result.ExecutionMessages.AddRange(GetStatusMessages());

            if (resultBinaryCodeGen)
            {
                resultBinaryCodeGen = BinaryCodeGen.SetRunMode(behavior.StartingMode.ToSwCompilerRunMode());
                result.ExecutionMessages.AddRange(GetStatusMessages());

                if (resultBinaryCodeGen)
                {
                    // Bit 0 (value 1) is set by MaintainOnFallback, bit 1 (value 2) by a CR end
                    // character, and bit 2 (value 4) by CR+LF. Example: MaintainOnFallback with
                    // CR+LF gives 1 | 4 = 5. Any end character not listed leaves bits 1 and 2
                    // clear.
                    byte globalFlag = 0;

                    if (behavior.MaintainOnFallback)
                    {
                        globalFlag |= 1;
                    }

                    switch (behavior.StringEndChar)
                    {
                        case StringEndChars.Cr:
                            globalFlag |= 2;
                            break;
                        case StringEndChars.Cr_Lf:
                            globalFlag |= 4;
                            break;
                        case StringEndChars.None:
                            break;
                    }

                    resultBinaryCodeGen = BinaryCodeGen.SetGlobalFlags(globalFlag);
                    result.ExecutionMessages.AddRange(GetStatusMessages());
                }
            }

            result.Success = resultBinaryCodeGen;
            return result;
        }

        /// <summary>
        /// For the CPU, this sets the input filters, then the latch mask, then per-input events and
        /// the run/stop input. Each step is skipped once a previous call has failed. For an
        /// expansion module (isCpu false), no call is made and Success is true.
        /// </summary>
        internal static ActionResult SetDigitalInputs(IEnumerable<DiscretInput> inputs, IEnumerable<EventPou> eventPous, bool isCpu = false)
        {
            var result = new ActionResult();
            var resultBinaryCodegen = true;

            //On ne doit pas observer les flags relatifs aux entree digitales sur les extensions
            if (isCpu)
            {
                // Filter masks are built for inputs 0 to 31 as full values and for inputs 32 to 47
                // cast to ushort. The 3 ms and 12 ms masks are passed side by side for each range.
                resultBinaryCodegen = BinaryCodeGen.SetBaseDigitalInputFilter(ConversionHelper.Create3MsMask(inputs, 0, 31), ConversionHelper.Create12MsMask(inputs, 0, 31), (ushort)ConversionHelper.Create3MsMask(inputs, 32, 47), (ushort)ConversionHelper.Create12MsMask(inputs, 32, 47));
                result.ExecutionMessages.AddRange(GetStatusMessages());

                if (resultBinaryCodegen)
                {
                    resultBinaryCodegen = BinaryCodeGen.SetBaseDigitalInputLatch(ConversionHelper.CreateDigitalInputLatchMask(inputs));
                    result.ExecutionMessages.AddRange(GetStatusMessages());
                }

                // Event slots are numbered from 0 in enumeration order, and only inputs with Index
                // 2 to 5 take a slot. Example: inputs 0 to 7 in order give index 2 slot 0, index 3
                // slot 1, index 4 slot 2 and index 5 slot 3.
                int eventIndice = 0;
                foreach (var discretInput in inputs)
                {
                    // The subroutine name is turned into a number by looking it up in eventPous.
                    // Trigger and priority come from the input itself.
                    if (resultBinaryCodegen && discretInput.Index >= 2 && discretInput.Index <= 5)
                    {
                        resultBinaryCodegen = BinaryCodeGen.SetBaseDigitalInputEvents(eventIndice.ToUint(),
                                                                                        discretInput.Deactivation.TriggerEventTypeEnumToSwCompilerBaseDigitalInputTrigger(),
                                                                                        discretInput.SubroutineNumber.SubroutineNameToNumber(eventPous), discretInput.Priority.ToUint());
                        result.ExecutionMessages.AddRange(GetStatusMessages());
                        eventIndice++;
                    }

                    // Every input flagged RunStop triggers a call with its own index. If several
                    // are flagged, each is sent in order.
                    if (resultBinaryCodegen && discretInput.RunStop)
                    {
                        resultBinaryCodegen = BinaryCodeGen.SetRunStopEntry(discretInput.Index.ToUint());
                        result.ExecutionMessages.AddRange(GetStatusMessages());
                    }
                }
            }

            // Reflects only the last generator call made, because each step overwrites
            // resultBinaryCodegen.
            result.Success = resultBinaryCodegen;
            return result;
        }

        /// <summary>
        /// The generator fills expanderIndex through the ref argument, starting from 0.
        /// </summary>
        public static ActionResult GetExpanderIndex()
        {
            var result = new ActionResult();
            uint expanderIndex = 0;
            result.Success = BinaryCodeGen.GetLastLocalModuleIndex(ref expanderIndex);
            // A reported value of 0xFF is mapped to -1. Any other value is returned as an int.
            result.Result = (expanderIndex != 0xFF) ? (int)expanderIndex : -1;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// The CPU path sets the status output and the fallback values of outputs 0 to 15 and 16 to
        /// 31. The expansion path sets one fallback mask for the module.
        /// </summary>
        internal static ActionResult SetDigitalOutputs(IEnumerable<DiscretOutput> outputs, bool isCpu = false, int index = 0)
        {
            var result = new ActionResult();
            result.Success = true;

            if (isCpu)
            {
                // SingleOrDefault throws InvalidOperationException when more than one output has
                // Status set, so at most one output may be flagged.
                var statusOutput = outputs.SingleOrDefault(o => o.Status);
                // With no status output, 0xFF is sent in place of an index.
                result.Success = result.Success && BinaryCodeGen.SetBaseDigitalOutputStatus(ConversionHelper.ToUint(statusOutput != null ? statusOutput.Index : 0xFF));
                result.ExecutionMessages.AddRange(GetStatusMessages());

                result.Success = result.Success && BinaryCodeGen.SetBaseDigitalOutputsFallbackValues(ConversionHelper.CreateDigitalOutputsFallbackMask(outputs, 0, 15), ConversionHelper.CreateDigitalOutputsFallbackMask(outputs, 16, 31));
                result.ExecutionMessages.AddRange(GetStatusMessages());
            }
            else
            {
                // The generator numbers modules from 1, so index 0 is sent as module 1.
                result.Success = result.Success && BinaryCodeGen.SetDigitalExpansionModuleFallback(ConversionHelper.ToUint(index + 1), ConversionHelper.CreateDigitalExpansionOutputsFallbackMask(outputs));
                result.ExecutionMessages.AddRange(GetStatusMessages());
            }

            return result;
        }

        internal static ActionResult SetAnalogInputs(IEnumerable<AnalogIO> inputs)
        {
            var result = new ActionResult();
            result.Success = true;

            return result;
        }

        internal static ActionResult SetAnalogOutputs(IEnumerable<AnalogIO> outputs)
        {
            var result = new ActionResult();
            result.Success = true;

            return result;
        }

        /// <summary>
        /// The empty array only seeds the ref argument. The generator replaces it, and Result holds
        /// whatever array comes back, even when Success is false.
        /// </summary>
        internal static ActionResult GetQFallbackModuleConf(int moduleIndex)
        {
            var result = new ActionResult();

            var conf = new byte[0];

            result.Success = BinaryCodeGen.GetQFallbackModuleConf(ConversionHelper.ToUint(moduleIndex), ref conf);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            result.Result = conf;
            return result;
        }

        internal static ActionResult GetQFallbackEthernetIpConf()
        {
            var result = new ActionResult();
            var conf = new byte[0];

            result.Success = BinaryCodeGen.GetQFallbackEthIpConf(ref conf);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            result.Result = conf;
            return result;
        }

        internal static ActionResult GetQFallbackModbusMappingConf()
        {
            var result = new ActionResult();
            var conf = new byte[0];
            result.Success = BinaryCodeGen.GetQFallbackModbusMappingConf(ref conf);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            result.Result = conf;
            return result;
        }

        /// <summary>
        /// Reads the SMS configuration. On success, Result is a list of three string lists in this
        /// order: names, data entries and fixed-IP entries. On failure, Result is left unset.
        /// </summary>
        internal static ActionResult GetSmsConf()
        {
            var result = new ActionResult();

            var sizeInfo = new ushort[0];
            var data = new byte[0];
            var fixedIpAddr = new ushort[0];
            var dataFixedIpAddr = new byte[0];
            var names = new byte[0];
            result.Success = BinaryCodeGen.GetSMSConf(ref sizeInfo, ref data, ref fixedIpAddr, ref dataFixedIpAddr, ref names);

            if (result.Success)
            {
                var ret = new List<List<string>>();

                //Recuperation de la table des noms
                var retNames = new List<string>();
                int i;
                // Names are fixed 32-byte records. Integer division drops any trailing partial
                // record; for example, 70 bytes yield 2 names.
                for (i = 0; i < names.Length / 32; i++)
                {
                    var name = new byte[32];
                    Array.Copy(names, 32 * i, name, 0, 32);
                    // Each record is decoded as UTF-8 and every NUL character is removed, not only
                    // the trailing padding.
                    retNames.Add(System.Text.Encoding.UTF8.GetString(name).Replace("\0", string.Empty));
                }
                ret.Add(retNames);

                //Recuperation des donnés des id
                var retData = new List<string>();
                var currentPositionOnByteArray = 0;

                for (i = 0; i < sizeInfo.Length; i++)
                {
                    //Dans le code c on a des short
                    //mais on reporte en octet
                    //il faut donc traiter les short comme 2 octets consécutifs.
                    var subLength = (short)(sizeInfo[i] & 0x00ff);
                    // Each sizeInfo entry holds the string length in its low byte. A nonzero high
                    // byte (isLowByte) selects UTF-16 big-endian; zero selects the GSM encoding.
                    var isLowByte = (short)((sizeInfo[i] & 0xff00) >> 8);
                    var isOddLength = !((subLength % 2) == 0);
                    string tmp;
                    if (isLowByte == 0)
                    {
                        tmp = EncodingHelper.GsmEncoding.GetString(data, currentPositionOnByteArray, subLength);
                        // Each GSM entry plus its terminator takes an even number of bytes in the
                        // data array. Odd length 5 advances the cursor by 6, and even length 4
                        // also advances it by 6.
                        currentPositionOnByteArray += isOddLength ? subLength + 1 : subLength + 2; //+Fin de chaine de car
                    }
                    else
                    {
                        // UTF-16 entries take 2 bytes per character plus a 2-byte terminator. For
                        // example, length 3 reads 6 bytes and advances the cursor by 8.
                        tmp = System.Text.Encoding.BigEndianUnicode.GetString(data, currentPositionOnByteArray, subLength * 2);
                        currentPositionOnByteArray += (subLength * 2) + 2; //+Fin de chaine de car
                    }

                    retData.Add(tmp);
                }
                ret.Add(retData);

                // The cursor restarts at 0 because the fixed-IP strings are read from their own
                // array, dataFixedIpAddr. They use the same length and encoding rules.
                currentPositionOnByteArray = 0;
                var fixedIp = new List<string>();

                for (i = 0; i < fixedIpAddr.Length; i++)
                {
                    //Dans le code c on a des short
                    //mais on reporte en octet
                    //il faut donc traiter les short comme 2 octets consécutifs.
                    var subLength = (short)(fixedIpAddr[i] & 0x00ff);
                    var isLowByte = (short)((fixedIpAddr[i] & 0xff00) >> 8);
                    var isOddLength = !((subLength % 2) == 0);
                    string tmp;
                    if (isLowByte == 0)
                    {
                        tmp = EncodingHelper.GsmEncoding.GetString(dataFixedIpAddr, currentPositionOnByteArray, subLength);
                        currentPositionOnByteArray += isOddLength ? subLength + 1 : subLength + 2; //+Fin de chaine de car
                    }
                    else
                    {
                        tmp = System.Text.Encoding.BigEndianUnicode.GetString(dataFixedIpAddr, currentPositionOnByteArray, subLength * 2);
                        currentPositionOnByteArray += (subLength * 2) + 2; //+Fin de chaine de car
                    }

                    fixedIp.Add(tmp);
                }
                ret.Add(fixedIp);

                result.Result = ret;
            }
            return result;
        }

        internal static ActionResult GetMotionTaskTable(int motionTaskTableIndex)
        {
            var result = new ActionResult();
            var axis = new string[0];
            var lksDesc = new string[0];
            var axisOpt = new byte[0];
            var kineticOpt = new byte[0];
            var lksOpt = new byte[0];
            // The table index is converted to ushort before the call. All five arrays are filled
            // through ref arguments.
            result.Success = BinaryCodeGen.GetMotionTaskTable(ConversionHelper.ToUShort(motionTaskTableIndex), ref axis, ref lksDesc, ref axisOpt, ref kineticOpt, ref lksOpt);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            // Tuple order is axis names, link descriptions, axis options, kinetic options, then
            // link options. Callers must unpack the tuple in this order.
            result.Result = new Tuple<string[], string[], byte[], byte[], byte[]>(axis, lksDesc, axisOpt, kineticOpt, lksOpt);
            return result;
        }

        internal static ActionResult GetDisplayBuffer()
        {
            var result = new ActionResult();
            var screenNameBuf = new byte[0];
            var screenNameLen = 0u;
            var current_screen_content = new byte[0];
            var current_screen_content_len = 0u;
            var last_screen_content = new byte[0];
            var last_screen_content_len = 0u;
            result.Success = BinaryCodeGen.GetDisplayBuffer(ref screenNameBuf, ref screenNameLen,
                                                            ref current_screen_content, ref current_screen_content_len,
                                                            ref last_screen_content, ref last_screen_content_len);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            // Each length in the tuple comes just before its buffer: screen name, then current
            // screen content, then last screen content.
            result.Result = new Tuple<uint, byte[], uint, byte[], uint, byte[]>(screenNameLen, screenNameBuf, current_screen_content_len, current_screen_content, last_screen_content_len, last_screen_content);
            return result;
        }
    }
}
