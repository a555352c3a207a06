/*
 * Wraps controller-side operations of the binary code generator, such as serial-line setup, modem
 * commands, device discovery, clock setting, backup, restore, erase, image and metadata transfer
 * and online object updates, into ActionResult values. Most methods call one BinaryCodeGen
 * function, copy its boolean return into Success and then append the messages returned by
 * GetStatusMessages, so a caller sees the outcome and its diagnostics together. Progress-reporting
 * operations return a boxed object array whose first two slots hold the total and completed step
 * counts. SetOnlineConfiguration and ReadImage chain several helpers and combine their successes
 * and messages into one result.
 */
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Enums;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Objects;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Converters;
using JaldeMex.Automation.SoMachineBasic.NavigationSettings.GraphicComponents;
using JaldeMex.Automation.SoMachineBasic.NavigationSettings.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    /// <summary>
    /// This class offers helper methods to execute basic commands of binary code generator layer
    /// </summary>
    public partial class CodeGeneratorHelper
    {
        internal static ActionResult SetSerialLine(SerialLineEntity serialLine, int portNumber, bool isCartridge)
        {
            // Protocols other than Modbus, Display and IoScanner keep slave id 0 and RTU mode.
            // With Unit addressing the slave id is also forced to 0; for example, Modbus with a
            // SlaveId of 5 and non-Unit addressing sends 5.
            var result = new ActionResult();
            int slaveId = 0;
            TransmissionMode transmissionMode = TransmissionMode.TransmissionModeRtu;
            switch (serialLine.Protocol)
            {
                // Serial Line protocol
                case Protocol.Modbus:
                    slaveId = (serialLine.ModbusEntity.Addressing == Addressing.Unit) ? 0 : (int)serialLine.ModbusEntity.SlaveId;
                    transmissionMode = serialLine.ModbusEntity.TransmissionMode;
                    break;
                // Serial Line protocol
                case Protocol.Display:
                    slaveId = (serialLine.DisplayEntity.Addressing == Addressing.Unit) ? 0 : (int)serialLine.DisplayEntity.SlaveId;
                    transmissionMode = serialLine.DisplayEntity.TransmissionMode;
                    break;
                // Serial Line protocol
                case Protocol.IoScanner:
                    // An IO scanner line keeps slave id 0, and its scanned devices and drives are
                    // configured through SetIoScannerDevice and SetDrive before the line itself is
                    // sent.
                    transmissionMode = serialLine.IoScannerEntity.TransmissionMode;
                    SetIoScannerDevice(serialLine.IoScannerEntity, portNumber);
                    SetDrive(serialLine.IoScannerEntity, portNumber);
                    break;
            }
            // Port 1 maps to SL1 and any other number, including 0 or 3, maps to SL2. Response
            // time is capped at 255, so 300 is sent as 255 while 100 is sent unchanged. The frame
            // timeout comes from the ASCII settings only for the Ascii protocol and from
            // TimeBetweenFrames otherwise. AsciiEntity is read for every protocol, so it must be
            // set even when the line is not ASCII.
            result.Success = BinaryCodeGen.SetSerialLine(
                (portNumber == 1) ? SwCompilerSerialLinePort.SL1 : SwCompilerSerialLinePort.SL2, //SW_COMPILER_SERIALLINE_PORT SlId,
                ConversionHelper.ToUShort(slaveId), // Byte SlaveId,
                ConversionHelper.SerialLineProtocolToUshort(serialLine.Protocol, transmissionMode), // Byte Protocol,
                (ushort)serialLine.Polarization.Value, // Byte Polarization,
                ConversionHelper.ToUShort((serialLine.PhysicalMedium == PhysicalMedium.Rs485) ? 1 : 0), // Byte PhysicalMedium,
                ConversionHelper.BaudRateToUint(serialLine.Baud), // UInt32 BaudRate,
                0, // UInt32 DetectionBaudRate,
                ConversionHelper.DataBitToUInt(serialLine.DataBits), // Byte DataBits,
                ConversionHelper.ParityToUint(serialLine.Parity), // Byte Parity,
                ConversionHelper.StopBitToUInt(serialLine.StopBits), // Byte StopBits,
                ConversionHelper.ToUint((serialLine.ResponseTime <= 255) ? serialLine.ResponseTime : 255), // UInt32 ResponseTimeout,
                ConversionHelper.ToUint((serialLine.Protocol == Protocol.Ascii) ? serialLine.AsciiEntity.FrameReceivedTimeout : serialLine.TimeBetweenFrames), // UInt32 FrameReceivedTimeout,
                ConversionHelper.ToUint(serialLine.AsciiEntity.FirstEndCharacter), // UInt32 AsciiFirstEndCharacter,
                ConversionHelper.ToUint(serialLine.AsciiEntity.StartCharacter), // UInt32 AsciiStartCharacter,
                ConversionHelper.ToUint(serialLine.AsciiEntity.SecondEndCharacter), // UInt32 AsciiSecondEndCharacter,
                ConversionHelper.ToUint(serialLine.AsciiEntity.FrameLengthReceived), // UInt32 AsciiFrameLengthReceived,
                false, // Boolean InhibitSlaveResponse,
                serialLine.AsciiEntity.SendFrameCharacter // Boolean AsciiSendFrameReceivedCharacter
                );
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetModemInitCommand(string initCommand, ushort modemId, ushort serialLineNumber)
        {
            var result = new ActionResult();
            // The command length is derived from the string itself, so initCommand must not be
            // null.
            result.Success = BinaryCodeGen.SetCommandHayes1(initCommand, ConversionHelper.ToUShort(initCommand.Length), modemId, serialLineNumber);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }
		
        internal static ActionResult SendModemInitCommand(string initCommand)
        {
            var result = new ActionResult();
            result.Success = BinaryCodeGen.SendCommandHayes1(initCommand);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Builds the device list in a fixed order: logic cartridge, bus cartridge, the first
        /// expansion ID, then the remaining expansion modules. Result is left unset when the
        /// controller reports no expansion IDs, and Success then reflects only the first query.
        /// </summary>
        internal static ActionResult GetDevices(ManagementLevel maxLevelSupportedByPlc)
        {
            var result = new ActionResult();
            var expansionModuleIDs = new ushort[0];
            var deviceModuleVersions = new ushort[0];
            result.Success = BinaryCodeGen.GetExpModIDs(ref expansionModuleIDs);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            if (expansionModuleIDs.Count() > 0)
            {
                // Each ID returned by the controller is passed through ToUShort before it is used
                // in a DeviceInfo.
                expansionModuleIDs = expansionModuleIDs.Select(id => ConversionHelper.ToUShort(id)).ToArray();
                var devicesInfo = new List<DeviceInfo>();
                ushort logicModuleId = 15;
                ushort busModuleId = 15;
                // Success is combined with &=, so one failed query marks the whole discovery as
                // failed, but later queries still run and add their messages.
                result.Success &= BinaryCodeGen.GetCartridgeIDs(ref logicModuleId, ref busModuleId);
                result.ExecutionMessages.AddRange(GetStatusMessages());
                devicesInfo.Add(new DeviceInfo(logicModuleId));
                devicesInfo.Add(new DeviceInfo(busModuleId));
                // Entry 0 of the expansion list is added without a version, even when firmware
                // versions are supported.
                devicesInfo.Add(new DeviceInfo(expansionModuleIDs[0]));
                if (Supports.SupportsTm3FwVersion(maxLevelSupportedByPlc))
                {
                    var moduleIds = new ushort[0];
                    result.Success &= BinaryCodeGen.GetKampaiModulesInfo(ref moduleIds, ref deviceModuleVersions);
                    result.ExecutionMessages.AddRange(GetStatusMessages());
                    deviceModuleVersions = deviceModuleVersions.Select(moduleVersion => ConversionHelper.ToUShort(moduleVersion)).ToArray();
                    // The version list is aligned with the expansion IDs starting at index 1, so
                    // it must hold exactly one entry fewer. For example, IDs [a, b, c] need two
                    // versions. The exception is not caught here and reaches the caller.
                    if ((expansionModuleIDs.Count() - 1) != deviceModuleVersions.Count())
                    {
                        // Not matching the kampai id list with version list.
                        throw new InvalidOperationException();
                    }
                    // Version index modIndex - 1 pairs with ID index modIndex. With versions [v1,
                    // 0xFFFF], b gets v1 and c is added without a version.
                    for (int modIndex = 1; modIndex < expansionModuleIDs.Count(); ++modIndex)
                    {
                        ushort moduleVersion = deviceModuleVersions[modIndex - 1];
                        // If module versin = 65535 then the module is not a kampai module.
                        if (moduleVersion == 0xFFFF)
                        {
                            devicesInfo.Add(new DeviceInfo(expansionModuleIDs[modIndex]));
                        }
                        else
                        {
                            devicesInfo.Add(new DeviceInfo(expansionModuleIDs[modIndex], deviceModuleVersions[modIndex - 1]));
                        }
                    }
                }
                else
                {
                    // Without firmware version support every remaining module is added with its ID
                    // alone.
                    for (int modIndex = 1; modIndex < expansionModuleIDs.Count(); ++modIndex)
                    {
                        devicesInfo.Add(new DeviceInfo(expansionModuleIDs[modIndex]));
                    }
                }
                result.Result = devicesInfo;
            }
            return result;
        }

        /// <summary>
        /// Writes the four clock words together with %S50 set to 1, keeps %S50 at 1 until at least
        /// 300 ms have passed since the first write began, then writes %S50 back to 0.
        /// </summary>
        internal static ActionResult SetRtcTime(string seconds, string hoursMinutes, string monthDays, string centuryYears)
        {
            var result = new ActionResult();
            Dictionary<string, string> setRtcObjects = new Dictionary<string, string>();
            TimeSpan timeMoreThanOneCycle = new TimeSpan(0, 0, 0, 0, 300);
            setRtcObjects.Add("%S50", "1");
            setRtcObjects.Add("%SW50", seconds);
            setRtcObjects.Add("%SW51", hoursMinutes);
            setRtcObjects.Add("%SW52", monthDays);
            setRtcObjects.Add("%SW53", centuryYears);
            // Only the first write is timed, so the wait covers whatever remains of the 300 ms
            // after it returns.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            var writeResult = WriteObjectOnline(setRtcObjects);
            result.Success = writeResult.Success;
            result.ExecutionMessages.AddRange(writeResult.ExecutionMessages);
            stopwatch.Stop();
            Dictionary<string, string> releaseRtcObjects = new Dictionary<string, string>();
            // If the first write took 120 ms the thread sleeps 180 ms; if it took 350 ms the
            // difference is negative and there is no sleep.
            TimeSpan timeToWait = timeMoreThanOneCycle - stopwatch.Elapsed;
            if (timeToWait.TotalMilliseconds > 0)
            {
                Thread.Sleep(timeToWait);
            }
            releaseRtcObjects.Add("%S50", "0");
            // The reset write runs even when the first write failed, and Success is true only if
            // both writes succeeded. Messages from both writes are kept in order.
            writeResult = WriteObjectOnline(releaseRtcObjects);
            result.Success = result.Success && writeResult.Success;
            result.ExecutionMessages.AddRange(writeResult.ExecutionMessages);
            return result;
        }

        public static ActionResult Connect()
        {
            var result = new ActionResult();
            result.Success = BinaryCodeGen.ConnectToPLC();
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// PrepareExportAndGetSize must run first, because it supplies the action file size, image
        /// file size and checksum that are passed to SetDisplay along with the three application
        /// versions.
        /// </summary>
        private static ActionResult SetDisplay(KP_Application kpApplication)
        {
            var result = new ActionResult { Success = true };
            uint actionFileSize, imagesFileSize, checkSum;
            kpApplication.PrepareExportAndGetSize(out actionFileSize, out imagesFileSize, out checkSum);
            result.Success = result.Success && BinaryCodeGen.SetDisplay(kpApplication.Version, 
                                                                        kpApplication.LabelVersion, 
                                                                        kpApplication.BitmapVersion, 
                                                                        actionFileSize, 
                                                                        imagesFileSize, 
                                                                        checkSum);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Returns the controller's program line counts as a two-element array with the free count
        /// first and the total second, which is the reverse of the order of the ref arguments.
        /// Success is always true, and no status messages are added.
        /// </summary>
        internal static ActionResult GetProgramLineInfo()
        {
            var result = new ActionResult() { Success = true };
            uint mappingMapLineFree = 0;
            uint mappingMapLineTotal = 0;
            BinaryCodeGen.GetProgramLineInfo(ref mappingMapLineTotal, ref mappingMapLineFree);
            result.Result = new uint[2] { mappingMapLineFree, mappingMapLineTotal };
            return result;
        }
        
        /// <summary>
        /// Backup from controller to PC.
        /// </summary>
        /// <param name="destSourceType">Destination type.</param>
        /// <param name="optionMask">Backup option mask.</param>
        /// <param name="path">Destination path.</param>
        /// <returns>ActionResult</returns>
        public static ActionResult BackupFromController(LocationFileTypeEnum destSourceType, uint optionMask, string path)
        {
            // Backup, restore, erase and image creation share one pattern: the step counters are
            // passed by ref, any exception turns into Success = false, and the counters are always
            // reported, even after a failure.
            var result = new ActionResult();

            // Idx 0 - TotalStep.
            // Idx 1 - StepDone.
            object[] wrapperResult = {0, 0};

            uint pnTotalStep = 0;
            uint pnStepDone = 0;

            try
            {
                switch (destSourceType)
                {
                    case LocationFileTypeEnum.BackupFolder:
                        // A folder destination gets a trailing backslash appended before the call,
                        // while a file destination is passed as given.
                        result.Success = BinaryCodeGen.BackupFromController(SwCompilerMemoryManagement_DestSourceType.FOLDER_PATH, optionMask, path + "\\", ref pnTotalStep, ref pnStepDone);
                        break;
                    case LocationFileTypeEnum.BackupFile:
                        result.Success = BinaryCodeGen.BackupFromController(SwCompilerMemoryManagement_DestSourceType.FILE_PATH, optionMask, path, ref pnTotalStep, ref pnStepDone);
                        break;
                }
            }
            catch (Exception)
            {
                result.Success = false;
            }   

            // The int zeros used to build the array are replaced by the uint counters, so callers
            // should read both slots as uint.
            wrapperResult[0] = pnTotalStep;
            wrapperResult[1] = pnStepDone;

            result.Result = wrapperResult;
            // Status messages are appended after both success and failure, so they explain a
            // failed call as well.
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Restore from PC to controller.
        /// </summary>
        /// <param name="destSourceType">Source type.</param>
        /// <param name="optionMask">Restore option mask.</param>
        /// <param name="path">Source path.</param>
        /// <returns>ActionResult</returns>
        public static ActionResult RestoreToController(LocationFileTypeEnum destSourceType, uint optionMask, string path)
        {
            var result = new ActionResult();

            // Idx 0 - TotalStep.
            // Idx 1 - StepDone.
            object[] wrapperResult = {0, 0};

            uint pnTotalStep = 0;
            uint pnStepDone = 0;
            
            try
            {
                // Values other than the two handled cases make no call, leaving Success at its
                // default and both counters at 0.
                switch (destSourceType)
                {
                    case LocationFileTypeEnum.BackupFile:
                        result.Success = BinaryCodeGen.RestoreFromController(SwCompilerMemoryManagement_DestSourceType.FILE_PATH, optionMask, path + "\\", ref pnTotalStep, ref pnStepDone);
                        break;
                    case LocationFileTypeEnum.BackupFolder:
                        result.Success = BinaryCodeGen.RestoreFromController(SwCompilerMemoryManagement_DestSourceType.FOLDER_PATH, optionMask, path + "\\", ref pnTotalStep, ref pnStepDone);
                        break;
                }
            }
            catch (Exception)
            {
                result.Success = false;
            }           

            wrapperResult[0] = pnTotalStep;
            wrapperResult[1] = pnStepDone;

            result.Result = wrapperResult;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Erases the content on the target.
        /// </summary>
        /// <param name="optionMask">the controller erasure option mask</param>
        /// <returns>action result</returns>
        public static ActionResult EraseOnController(uint optionMask)
        {
            var result = new ActionResult();

            // Idx 0 - TotalStep.
            // Idx 1 - StepDone.
            object[] wrapperResult = {0, 0};

            uint pnTotalStep = 0;
            uint pnStepDone = 0;

            try
            {
                // Reports erase progress through the same two-slot array as backup and restore.
                result.Success = BinaryCodeGen.EraseOnController(optionMask, ref pnTotalStep, ref pnStepDone);
            }
            catch (Exception)
            {
                result.Success = false;
            }

            wrapperResult[0] = pnTotalStep;
            wrapperResult[1] = pnStepDone;

            result.Result = wrapperResult;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Creates the controller image.
        /// </summary>
        /// <param name="optionMask">the controller read option mask</param>
        /// <param name="path">the path where the image will be stored</param>
        /// <returns>action result</returns>
        public static ActionResult CreateControllerImage(uint optionMask, string path)
        {
            var result = new ActionResult();

            // Idx 0 - TotalStep.
            // Idx 1 - StepDone.
            object[] wrapperResult = {0, 0};

            uint pnTotalStep = 0;
            uint pnStepDone = 0;

            try
            {
                // The image is written to the given path, and its progress is reported in the
                // first two array slots.
                result.Success = BinaryCodeGen.CreateControllerImage(optionMask, path, ref pnTotalStep, ref pnStepDone);
            }
            catch (Exception)
            {
                result.Success = false;
            }

            wrapperResult[0] = pnTotalStep;
            wrapperResult[1] = pnStepDone;

            result.Result = wrapperResult;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Reads the image.
        /// </summary>
        /// <param name="optionMask">The option mask.</param>
        /// <param name="path">The path.</param>
        /// <returns>ActionResult</returns>
        public static ActionResult ReadImage(uint optionMask, string path)
        {
            var result = new ActionResult();

            // Idx 0 - TotalStep.
            // Idx 1 - StepDone.
            // Idx 2 - Metadatas.
            object[] wrapperResult = {0, 0, null};

            uint pnTotalStep = 0;
            uint pnStepDone = 0;

            bool returnCode;

            try
            {
                returnCode = BinaryCodeGen.ReadControllerImage(optionMask, path, ref pnTotalStep, ref pnStepDone);
            }
            catch (Exception)
            {
                returnCode = false;
            }

            wrapperResult[0] = pnTotalStep;
            wrapperResult[1] = pnStepDone;
            // The read's status messages are collected before metadata is requested, so they come
            // first in ExecutionMessages.
            result.ExecutionMessages.AddRange(GetStatusMessages());

            if (returnCode)
            {
                // The management level passed to GetMetadatas is the one matching the catalog's
                // current version, taken from services resolved through the ServiceLocator.
                var currentManagementLevelService = ServiceLocator.Current.GetInstance<IManagementLevelService>();
                var catalogService = ServiceLocator.Current.GetInstance<ICatalogueService>();

                var metadataResult = GetMetadatas(currentManagementLevelService.
                    GetManagementLevelFollowingCatalogVersion(catalogService.CurrentVersion));
                // After a successful read, overall success depends only on whether the metadata
                // could be obtained.
                result.Success = metadataResult.Success;
                wrapperResult[2] = metadataResult;
                result.ExecutionMessages.AddRange(metadataResult.ExecutionMessages);
            }
            else
            {
                result.Success = false;
            }
            result.Result = wrapperResult;
            return result;
        }

        /// <summary>
        /// Set project metadatas data in read-only memory
        /// </summary>
        /// <param name="projectMetadatas">project metadatas</param>
        /// <returns>result that contains the operation status</returns>
        public static ActionResult DownloadMetadata(byte[] projectMetadatas)
        {
            var result = new ActionResult();

            // The length and checksum are both computed from the same array, so it must not be
            // null, and any change to its contents before the call would change both.
            result.Success = BinaryCodeGen.DownloadMetadata(projectMetadatas, (UInt32)projectMetadatas.Length, ComputeChecksum(projectMetadatas));
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Sets the metadata de-synchronisation flag for SoMachineBasic control.
        /// </summary>
        /// <param name="isDesynchro">The if de-synchro is true indicate a mismatch.</param>
        /// <returns>The <see cref="ActionResult"/>The action result.</returns>
        public static ActionResult SetMetadataDesynchroWithApp(bool isDesynchro)
        {
            var result = new ActionResult();

            result.Success = BinaryCodeGen.SetMetadataDesynchroWithApp(isDesynchro);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        ///  Gets the metadata de-synchronisation flag for SoMachineBasic control.
        /// </summary>
        /// <returns>The isDesynchro true when de-synchronized.</returns>
        public static ActionResult GetMetadataDesynchroWithApp()
        {
            var result = new ActionResult();
            bool isDesynchro = false;

            // The flag starts as false and keeps that value if the controller call does not set
            // it. Result holds the flag, and Success holds the outcome of the call.
            result.Success = BinaryCodeGen.GetMetadataDesynchroWithApp(ref isDesynchro);
            result.Result = isDesynchro;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Prepares and serializes the objects
        /// </summary>
        /// <param name="project">current project</param>
        /// <param name="basePlcObjects">pcl objects to export</param>
        /// <returns>result that contains the operation status</returns>
        public static ActionResult SetOnlineConfiguration(ProjectDescriptor project, IEnumerable<BasePlcObject> basePlcObjects)
        {
            // Each object is tested against the types in the order below, and a match on timer,
            // counter, register, drum or schedule block skips the remaining checks. Objects that
            // match none of the types, and function blocks that are not editable online, are
            // skipped. Processing continues after a failure so that every object's messages are
            // collected, and an empty sequence yields Success = true.
            var result = new ActionResult();
            var success = true;
            foreach (var plcObject in basePlcObjects)
            {
                // Depending of the type set the timer
                var timer = plcObject as TimerTM;
                if (timer != null)
                {
                    var actionResult = SetTimer(timer);
                    success = success && actionResult.Success;
                    result.ExecutionMessages.AddRange(actionResult.ExecutionMessages);
                    continue;
                }
                // Depending of the type set the counter
                var counter = plcObject as Counter;
                if (counter != null)
                {
                    var actionResult = SetCounter(counter);
                    success = success && actionResult.Success;
                    result.ExecutionMessages.AddRange(actionResult.ExecutionMessages);
                    continue;
                }

                // Depending of the type set the register
                var register = plcObject as Register;
                if (register != null)
                {
                    var actionResult = SetRegister(register);
                    success = success && actionResult.Success;
                    result.ExecutionMessages.AddRange(actionResult.ExecutionMessages);
                    continue;
                }


                // Depending of the type set the drum
                var drum = plcObject as Drum;
                if (drum != null)
                {
                    var actionResult = SetDrum(drum);
                    success = success && actionResult.Success;
                    result.ExecutionMessages.AddRange(actionResult.ExecutionMessages);
                    continue;
                }

                // Depending of the type set the schedule block
                var scheduleBlock = plcObject as ScheduleBlock;
                if (scheduleBlock != null)
                {
                    var actionResult = SetScheduleBlock(scheduleBlock);
                    success = success && actionResult.Success;
                    result.ExecutionMessages.AddRange(actionResult.ExecutionMessages);
                    continue;
                }

                // Depending of the type set the constant
                var constant = plcObject as ConstantWord;
                if (constant != null)
                {
                    var actionResult = SetConstant(constant);
                    success = success && actionResult.Success;
                    result.ExecutionMessages.AddRange(actionResult.ExecutionMessages);
                }

                // If the function is an online editable function block
                var functionBlock = plcObject as FunctionBlockBase;
                if (functionBlock != null && functionBlock.IsEditableOnline)
                {
                    // Each editable function block is prepared on its own, wrapped in a
                    // one-element list, with the project passed for context.
                    var preparationActionResult = PrepareFbCollectionConfiguration(project, new List<IFunctionBlock> { functionBlock });
                    result.ExecutionMessages.AddRange(preparationActionResult.ExecutionMessages);
                    success = success && preparationActionResult.Success;
                }
            }
            // Success is the logical AND of every handled object's result.
            result.Success = success;
            return result;
        }

    }
}
