using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.Cryptography;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    /// <summary>
    /// Stopping and backing up the PLC, passwords and protection, expansion module configuration, checksums,
    /// compilation messages and memory reads.
    /// </summary>
    public partial class CodeGeneratorHelper
    {
        internal static ActionResult StopPlc()
        {
            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.StopPLC();
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult BackUpPlc()
        {
            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.BackupPLC();
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetPassword(bool activePassword, string password, bool downloadActive, string downloadPassword)
        {
            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.SetPassword(activePassword, password, downloadActive, downloadPassword);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetAppProtection(bool isProtected, bool isDownloadProtected)
        {
            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.SetAppProtection(isProtected, isDownloadProtected);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Result: Tuple (application protected, download protected) of the application in the PLC.
        /// </summary>
        internal static ActionResult GetPlcAppProtection()
        {
            var result = new ActionResult();
            bool isProtected = false;
            bool isDownloadProtected = false;
            result.Success = SwCompilerManager.BinaryCodeGen.GetPlcAppProtection(ref isProtected, ref isDownloadProtected);
            result.Result = Tuple.Create(isProtected, isDownloadProtected);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Result: the PLC application's password of that type, as the PLC keeps it ("" when none).
        /// </summary>
        internal static ActionResult GetPlcAppPassword(PasswordType passwordType)
        {
            var result = new ActionResult();
            string appPassword = string.Empty;
            string downloadPassword = string.Empty;
            result.Success = SwCompilerManager.BinaryCodeGen.GetPlcAppPassword(ref appPassword, ref downloadPassword);
            result.Result = passwordType == PasswordType.Download ? downloadPassword : appPassword;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Result: whether the clear password matches the PLC's (the application password is hashed as SetProtection does).
        /// </summary>
        internal static ActionResult VerifyPlcApplicationPassword(PasswordType passwordType, string password)
        {
            var result = GetPlcAppPassword(passwordType);
            string expected = passwordType == PasswordType.Download ? password ?? string.Empty : HashApplicationPassword(password);
            bool match = result.Success && expected == (string)result.Result;
            result.Result = match;
            if (result.Success && !match)
            {
                result.Success = false;
                result.ExecutionMessages.Add(new ReportMessage(DeviceMessageLevel.Error, MessageHelper.GetMessage(CompilerMessageId.WrongPassword, null), CompilerMessageId.WrongPassword, true));
            }

            return result;
        }

        private static string HashApplicationPassword(string password)
        {
            if (string.IsNullOrEmpty(password) || CurrentManagementLevel.SupportsCaliforniaRules())
            {
                return password ?? string.Empty;
            }

            return CurrentManagementLevel.SupportsSaltedPassword() ? EncryptionHelper.EncryptSha256Salted(password) : EncryptionHelper.EncryptSha256(password);
        }

        /// <summary>
        /// Result: the functional mode of the digital expansion module (0 display, 1 simple).
        /// </summary>
        internal static ActionResult GetFunctionalModeForDigitalModule(int index)
        {
            return GetDigitalModuleConf(index, false);
        }

        /// <summary>
        /// Result: the configuration buffer of the digital expansion module.
        /// </summary>
        internal static ActionResult GetSpecialConfBufferForDigitalModule(int index)
        {
            return GetDigitalModuleConf(index, true);
        }

        /// <summary>
        /// Result: the configuration buffer of the analog expansion module.
        /// </summary>
        internal static ActionResult GetSpecialConfBufferForAnalogModule(int index)
        {
            var result = new ActionResult();
            var module = GetExtensionModule(index);
            byte[] buffer = new byte[0];
            int size = 0;
            if (module != null)
            {
                AsyncCodeGeneratorService.CompilerDelegate_OnGetConfForSpecialModule(module, ref buffer, ref size);
            }

            result.Success = module != null;
            result.Result = buffer;
            return result;
        }

        private static ActionResult GetDigitalModuleConf(int index, bool returnBuffer)
        {
            var result = new ActionResult();
            var module = GetExtensionModule(index);
            byte[] buffer = new byte[0];
            int functionalMode = 0;
            int addr = 0;
            int additionalModuleType = 0;
            if (module != null)
            {
                AsyncCodeGeneratorService.CompilerDelegate_OnGetConfForDigitalModule(module, ref buffer, ref functionalMode, ref addr, ref additionalModuleType);
            }

            result.Success = module != null;
            result.Result = returnBuffer ? (object)buffer : functionalMode;
            return result;
        }

        /// <summary>
        /// The expansion module of the compiler's module index, found as the compiler callbacks of the service do; null when there is none.
        /// </summary>
        private static ModuleExtensionObject GetExtensionModule(int moduleIndex)
        {
            var extensions = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc.Extensions;
            ModuleExtensionObject cpuExpander = extensions.FirstOrDefault(d => d.IsExpander);
            int lastExpanderIndex = cpuExpander != null ? extensions.IndexOf(cpuExpander) : -1;
            int configurationIndex = lastExpanderIndex != -1 && lastExpanderIndex < moduleIndex ? moduleIndex : moduleIndex - 1;
            return configurationIndex > -1 && configurationIndex < extensions.Count ? extensions[configurationIndex] : null;
        }

        internal static ActionResult GetModbusIoScannerBuffers(ref byte[] scannerBufferMbSl, ref byte[] initRequestsBufferMbSl, ref byte[] channelsBufferMbSl, ref byte[] tmbcBuffer, ref byte[] tmbciBuffer, ref byte[] cfObjBcDioBuffer)
        {
            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.GetModbusIoScannerBuffers(ref scannerBufferMbSl, ref initRequestsBufferMbSl, ref channelsBufferMbSl, ref tmbcBuffer, ref tmbciBuffer, ref cfObjBcDioBuffer);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// The drives (%DRV) are sent per device by SetIoScannerDevice: this only logs them.
        /// </summary>
        private static ActionResult SetDrive(IoScannerEntityBase ioScanner, int portNumber)
        {
            foreach (var device in ioScanner.Devices)
            {
                StaticLogDebug("IO scanner of port {0}: drive {1}", portNumber, device.Address);
            }

            return new ActionResult { Success = true };
        }

        private static void ShowProgram()
        {
            if (DownloadedIlCode != null)
            {
                StaticLogDebug("IL program:{0}{1}", Environment.NewLine, string.Join(Environment.NewLine, DownloadedIlCode.IlLines));
            }
        }

        /// <summary>
        /// CRC-16/MODBUS (reflected polynomial 0xA001, initial value 0xFFFF) of the data.
        /// </summary>
        private static ushort ComputeChecksum(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }

            return crc;
        }

        private static bool IsValidChecksum(byte[] data, ushort crc)
        {
            return ComputeChecksum(data) == crc;
        }

        /// <summary>
        /// The messages of the last compilation; Success when none is an error.
        /// </summary>
        internal static ActionResult GetCompilationMessages()
        {
            var result = new ActionResult();
            result.CompilationErrors.AddRange(GetCompilationErrors());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            result.Success = result.CompilationErrors.All(error => error.Level != ErrorLevel.ProgError);
            return result;
        }

        /// <summary>
        /// Result: the highest ManagementLevel the PLC supports.
        /// </summary>
        internal static ActionResult GetMaxCompFlagOfPlc()
        {
            var result = new ActionResult();
            ushort maxCompFlag = 0;
            result.Success = SwCompilerManager.BinaryCodeGen.GetMaxCompFlag(ref maxCompFlag);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            if (result.Success)
            {
                result.Result = ConversionHelper.ConvertToManagementLevel(maxCompFlag);
            }

            return result;
        }

        /// <summary>
        /// Result: whether the application in the PLC is compatible with this version (bool).
        /// </summary>
        internal static ActionResult GetPlcAppCompatibility()
        {
            var result = new ActionResult();
            bool isCompatible = false;
            result.Success = SwCompilerManager.BinaryCodeGen.GetPlcAppCompatibility(ref isCompatible);
            result.Result = isCompatible;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Result: true when the PLC holds the local application with these metadata and they are not desynchronised from it.
        /// </summary>
        internal static ActionResult GetPlcSynchronizationWithMetadata(byte[] projectMetadata)
        {
            var result = new ActionResult();
            bool hasMetadata = false;
            byte[] plcMetadata = new byte[0];
            uint profilerStructSize = 0;
            ushort crc = 0;
            bool isDesynchro = false;

            bool isAppEqual = SwCompilerManager.BinaryCodeGen.IsLocalAppEqualPlcApp();
            result.ExecutionMessages.AddRange(GetStatusMessages());
            result.Success = SwCompilerManager.BinaryCodeGen.GetMetaData(ref hasMetadata, ref plcMetadata, ref profilerStructSize, ref crc);
            result.ExecutionMessages.AddRange(GetStatusMessages());
            result.Success = result.Success && SwCompilerManager.BinaryCodeGen.GetMetadataDesynchroWithApp(ref isDesynchro);
            result.ExecutionMessages.AddRange(GetStatusMessages());

            result.Result = result.Success && isAppEqual && crc == ComputeChecksum(projectMetadata) && !isDesynchro;
            return result;
        }

        internal static ActionResult SetReadMemories(IEnumerable<string> memories)
        {
            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.SetReadMemories(memories.ToArray());
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        /// <summary>
        /// Result: Dictionary address -> value of the memories set by SetReadMemories.
        /// </summary>
        internal static ActionResult ReadMemories()
        {
            var result = new ActionResult();
            string[] values = new string[0];
            result.Success = SwCompilerManager.BinaryCodeGen.ReadMemories(ref values);
            if (result.Success)
            {
                result.Result = ConversionHelper.StringArrayToObjectValues(values);
            }

            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }
    }
}
