/*
 * Wraps the native binary code generator reached through SwCompilerManager.BinaryCodeGen in static
 * helpers that each return an ActionResult. The helpers cover compiling and creating projects,
 * setting up serial, USB and Ethernet links, editing POU lines, querying PLC and line state,
 * reading memory usage and writing binary or simulator files. Most helpers make one generator
 * call, store its boolean in Success, and then append the generator's status messages, read
 * through GetStatusMessages, to ExecutionMessages. CompileProject also reads the current project
 * through the service locator and passes its buffer sizes and metadata settings to the generator
 * before compiling. Some helpers add one to zero-based indexes before calling the generator and
 * others pass them through unchanged, so each call's convention has to be kept as it is.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CliEvents;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Objects;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    public partial class CodeGeneratorHelper
    {
        #region Groupe UndefinedGroup

        /// <summary>
        /// Compile project
        /// </summary>
        internal static ActionResult CompileProject(ProjectDescriptor project, byte[] projectMetadata)
        {
            var result = new ActionResult();

            // Buffer sizes and metadata are passed to the generator only when a project is open,
            // but the compile call further down runs either way.
            if (Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject != null)
            {
                StaticLogDebug("Buffers size :");
                StaticLogDebug("   - InstListBufferSize = {0}", ConversionHelper.ToUint(Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.InstListBufferSize));
                StaticLogDebug("   - ProgramBufferSize = {0}", ConversionHelper.ToUint(Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.ProgramBufferSize));

                // The instruction-list and program buffer sizes come from the project's software
                // configuration and are set on the generator before compiling, converted to uint
                // by ConversionHelper.ToUint.
                SwCompilerManager.BinaryCodeGen.SetOnlineModifBuffers(
                ConversionHelper.ToUint(Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.InstListBufferSize),
                ConversionHelper.ToUint(Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.SoftwareConfiguration.ProgramBufferSize));
                
                // Messages from the buffer setup are collected here, so they come before the
                // messages from the metadata step and the compilation.
                result.ExecutionMessages.AddRange(GetStatusMessages());

                // If metadata is included, SetMetadatas handles the supplied bytes. Otherwise both
                // metadata checksums on the project are set to zero.
                if (Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.IncludeMetadata)
                {
                    SetMetadatas(projectMetadata);
                }
                else
                {
                    Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.MetadataChecksum = 0;
                    Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.MetadataProgramChecksum = 0;
                }
            }
            result.ExecutionMessages.AddRange(GetStatusMessages());

            // Success reflects only the generator's compile call. Buffer setup and metadata
            // handling do not change it.
            result.Success = SwCompilerManager.BinaryCodeGen.CompileProject();
            result.ExecutionMessages.AddRange(GetStatusMessages());

            // Compilation errors are gathered as a separate list from the status messages and keep
            // their line, POU index and level.
            result.CompilationErrors.AddRange(GetCompilationErrors());

            return result;
        }

        /// <summary>
        /// Always returns true and leaves the result untouched, so each connection helper's Success
        /// depends only on its generator call.
        /// </summary>
        private static bool PrepareConnect(ProjectDescriptor project, ActionResult result)
        {
            return true;
        }

        internal static ActionResult SetSerialConnection(ProjectDescriptor project, string portNumber, string pUnitAddress,
            string baudRate, string dataBits, string parity, string stopBits, string globalTimeout, string interCarTimeout,
            string phoneNumber, string atInitCommand, string escapeChars, bool keepModbusParameters, bool automaticInterCarTimeout)
        {
            ActionResult result = new ActionResult();
            bool ret = PrepareConnect(project, result);
            // Because of the short-circuit &&, the generator is called only when ret is true. The
            // generator's argument order differs from this method's: phoneNumber and
            // keepModbusParameters come before dataBits, atInitCommand and escapeChars.
            result.Success = ret && SwCompilerManager.BinaryCodeGen.SetSerialConnection(portNumber, pUnitAddress,
                baudRate, parity, stopBits, globalTimeout, interCarTimeout, phoneNumber, keepModbusParameters,
                dataBits, atInitCommand, escapeChars, automaticInterCarTimeout);
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult SetUsbConnection(ProjectDescriptor project, string symbolic, string timeout, string unitId)
        {
            ActionResult result = new ActionResult();
            bool ret = PrepareConnect(project, result);
            // The symbolic name, timeout and unit id are passed through as strings, with no
            // conversion here.
            result.Success = ret && SwCompilerManager.BinaryCodeGen.SetUSBConnection(symbolic, timeout, unitId);
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult SetEthernetConnection(ProjectDescriptor project, string ipAddress, string pUnitAddress, string tcpIpTimeout, string tcpIpBreakTimeout)
        {
            var result = new ActionResult();
            bool ret = PrepareConnect(project, result);
            // The address and both timeouts are passed as strings. Any parsing or range checking
            // is left to the generator.
            result.Success = ret && SwCompilerManager.BinaryCodeGen.SetEthernetConnection(ipAddress, pUnitAddress, tcpIpTimeout, tcpIpBreakTimeout);
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        /// <summary>
        /// Generate simulator exchange file
        /// </summary>
        internal static ActionResult GenerateSimulatorExchangeFile(string filePath)
        {
            var result = new ActionResult();
            // The path is sent as UTF-16 bytes with its byte count given as the character count
            // times two. For example, a 6-character path gives 12 bytes, matching what
            // Encoding.Unicode produces.
            result.Success = SwCompilerManager.BinaryCodeGen.GenerateSimulatorExchangeFile(Encoding.Unicode.GetBytes(filePath), (uint)filePath.Length * 2);

            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        #endregion Groupe UndefinedGroup

        internal static ActionResult CreateNewProject()
        {
            ActionResult result = new ActionResult();

            // The current project is closed first, and a new one is created only if closing
            // succeeded.
            ActionResult res = CloseProject();
            bool ok = res.Success;

            if (ok)
            {
                SwCompilerManager.BinaryCodeGen.CreateNewProject();
            }

            // Success mirrors the close result, not the creation call. Status messages are
            // collected whether or not a new project was created.
            result.ExecutionMessages.AddRange(GetStatusMessages());
            result.Success = ok;

            return result;
        }

        internal static ActionResult DeleteLine(int sectionNumber, int numLine, int progress = 0, bool isRungValid = true)
        {
            StaticLogDebug("Delete line {0} from POU {1} (progress={2})", numLine, sectionNumber, progress);
            bool hasChange = false;

            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.DeleteLine(
                ConversionHelper.ToUint(sectionNumber),
                ConversionHelper.ToUint(numLine + 1),
                ConversionHelper.OnlineModifProgressToSwCompilerModifOnlineMode(progress),
                isRungValid,
                out hasChange
                );

            // Result carries the generator's hasChange flag, which is separate from whether the
            // call itself succeeded.
            result.Result = hasChange;

            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult DeleteLines(int sectionNumber, int startLine, int endLine, int progress, bool isRungValid)
        {
            StaticLogDebug("Delete lines from {0} to {1} of POU {2} (progress={3})", startLine, endLine, sectionNumber, progress);
            var result = new ActionResult();

            // A one-line range is handled by DeleteLine, which applies progress, isRungValid and
            // the +1 shift. A longer range goes to the generator's DeleteLines with startLine and
            // endLine unshifted and with no progress or rung flag.
            if (startLine == endLine)
            {
                return DeleteLine(sectionNumber, startLine, progress, isRungValid);
            }

            result.Success = SwCompilerManager.BinaryCodeGen.DeleteLines(
                ConversionHelper.ToUint(sectionNumber),
                ConversionHelper.ToUint(startLine),
                ConversionHelper.ToUint(endLine)
                );

            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult DisconnectFromPlc(bool doBackup)
        {
            var result = new ActionResult();
            // If no PLC is connected, the disconnect call is skipped and Success is true.
            // Otherwise Success is the result of DisconnectFromPLC with doBackup passed through.
            result.Success = !SwCompilerManager.BinaryCodeGen.IsPLCConnected() || SwCompilerManager.BinaryCodeGen.DisconnectFromPLC(doBackup);

            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult GetBuffersSizes()
        {
            var result = new ActionResult();
            uint instListBufferSize = 0;
            uint programBufferSize = 0;
            // Both sizes come back as uint out values. Result is set only when the call succeeds,
            // with the sizes cast to int in a BuffersSizes object.
            result.Success = SwCompilerManager.BinaryCodeGen.GetOnlineModifBuffers(out instListBufferSize, out programBufferSize);

            if (result.Success)
            {
                result.Result = new BuffersSizes
                {
                    InstListBufferSize = (int)instListBufferSize,
                    ProgramBufferSize = (int)programBufferSize
                };
                StaticLogDebug("GetBuffersSizes :");
                StaticLogDebug("   - InstListBufferSize = {0}", instListBufferSize);
                StaticLogDebug("   - ProgramBufferSize = {0}", programBufferSize);
            }

            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult SetSignature(uint signature)
        {
            var result = new ActionResult();
            // Unlike most helpers, this one does not collect status messages.
            result.Success = SwCompilerManager.BinaryCodeGen.SetSignature(signature);

            return result;
        }

        internal static ActionResult GetSignature()
        {
            var result = new ActionResult();
            // Success is always true here, and Result holds the signature as the generator returns
            // it.
            result.Result = SwCompilerManager.BinaryCodeGen.GetSignature();
            result.Success = true;

            return result;
        }

        internal static ActionResult GetAppMemUsage()
        {
            var result = new ActionResult();
            ApplicationMemoryUsages usages = new ApplicationMemoryUsages();
            // Each out argument writes straight into a field of usages, in the generator's order.
            // Result receives usages even when success is false, and no status messages are
            // collected.
            var success = SwCompilerManager.BinaryCodeGen.GetAppMemUsage(
                out usages.SizeIntConfigTable,
                out usages.SizeIntFastUserLogic,
                out usages.SizeIntModBuffer,
                out usages.SizeIntReservedArea,
                out usages.SizeIntApplicationTable,
                out usages.SizeExtMetaData,
                out usages.SizeExtMetaDataUsed,
                out usages.SizeExtMemBits,
                out usages.SizeExtMemBitsEdges,
                out usages.SizeExtMemWords,
                out usages.SizeExtConstantWords,
                out usages.SizeExtLabels,
                out usages.SizeExtSrTable,
                out usages.SizeExtFbProcessing,
                out usages.SizeExtGrafcetSteps,
                out usages.SizeExtObjectsRtCfg,
                out usages.SizeExtDisplay,
                out usages.SizeExtMastUserLogic,
                out usages.SizeExtModBuffer,
                out usages.SizeExtBackupTable,
                out usages.SizeExtUdfParams,
                out usages.SizeExtUdfVars,
                out usages.SizeExtUdfRets);

            result.Success = success;
            result.Result = usages;

            return result;
        }

        internal static ActionResult IsLocalAppEqualPlcApp()
        {
            var result = new ActionResult();
            result.Success = SwCompilerManager.BinaryCodeGen.IsLocalAppEqualPlcApp();

            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static void DisposeNativeRessources()
        {
            // Releases the generator's native resources through SwCompilerManager.
            SwCompilerManager.DisposeRessources();
        }

        internal static List<CompilationError> GetCompilationErrors()
        {
            var msg = new List<CompilationError>();
            // Errors are read by index from 0 to count minus 1. For each one, its id and info
            // strings are turned into text by MessageHelper.GetMessage, and the raw level is cast
            // to ErrorLevel.
            int errorsNb = SwCompilerManager.BinaryCodeGen.GetCompilationErrorsNumber();
            for (int i = 0; i < errorsNb; i++)
            {
                int errorId = 0;
                int level = 0;
                int lineNb = 0;
                int pouIndex = 0;
                string[] infos = new string[] { };
                SwCompilerManager.BinaryCodeGen.GetCompilationError(i, out errorId, out level, out lineNb, out pouIndex, out infos);

                string errorTxt = MessageHelper.GetMessage(errorId, infos);
                msg.Add(new CompilationError()
                {
                    Level = (ErrorLevel)level,
                    Line = lineNb,
                    Message = errorTxt,
                    PouIndex = pouIndex,
                    ErrorId = errorId
                });
            }
            return msg;
        }

        internal static List<ReportMessage> GetStatusMessages()
        {
            List<ReportMessage> msg = new List<ReportMessage>();
            // Messages are read by index in the same way as compilation errors, and levels are
            // mapped by ConversionHelper.ErrorLvlConverter.
            int messageCount = SwCompilerManager.BinaryCodeGen.GetBinaryCodeGenStatusNumber();

            for (int i = 0; i < messageCount; i++)
            {
                int messageId = 0;
                string[] messageParams = new string[0];
                SwStatusMessageErrorLevel level = SwStatusMessageErrorLevel.Info;
                SwCompilerManager.BinaryCodeGen.GetBinaryCodeGenStatus(i, out messageId, out messageParams, out level);

                string textMsg = MessageHelper.GetMessage(messageId, messageParams);
                // A message whose text resolves to null or empty is skipped, so the returned list
                // can be shorter than messageCount.
                if (!string.IsNullOrEmpty(textMsg))
                {
                    msg.Add(new ReportMessage(ConversionHelper.ErrorLvlConverter(level), textMsg, messageId, true));
                }
            }

            return msg;
        }

        internal static ActionResult InsertLine(int sectionNumber, int lineIndex, string value)
        {
            // Calls the full overload with progress 0, rungSize 0 and isRungValid true.
            return InsertLine(sectionNumber, lineIndex, value, 0, 0, true);
        }

        internal static ActionResult InsertLine(int sectionNumber, int lineIndex, string value, int progress, int rungSize, bool isRungValid)
        {
            StaticLogDebug("Insert line {0}: {1} of POU {2} (rungSize={3}, progress={4})", lineIndex, value, sectionNumber, rungSize, progress);
            bool hasChange = false;
            var result = new ActionResult();
            // lineIndex is shifted to one-based as in DeleteLine, so index 4 is sent as 5.
            // rungSize is converted with ToUint.
            bool ret = SwCompilerManager.BinaryCodeGen.InsertLine(
                ConversionHelper.ToUint(sectionNumber),
                ConversionHelper.ToUint(lineIndex + 1),
                value,
                ConversionHelper.OnlineModifProgressToSwCompilerModifOnlineMode(progress),
                ConversionHelper.ToUint(rungSize),
                isRungValid,
                out hasChange
                );
            result.Success = ret;
            // Result holds the generator's hasChange flag, and Success holds the insert outcome.
            result.Result = hasChange;
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult IsLineComment(int pouIndex, int lineIndex)
        {
            var result = new ActionResult();
            // The generator takes the line index first and the POU index second, the reverse of
            // this method's parameters, and neither is shifted. Success carries the generator's
            // answer, so a false value cannot be told apart from a failed call.
            result.Success = SwCompilerManager.BinaryCodeGen.IsLineComment(ConversionHelper.ToUint(lineIndex), ConversionHelper.ToUint(pouIndex));
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult IsLineLabel(int pouIndex, int lineIndex)
        {
            var result = new ActionResult();
            // Same argument order and unshifted indexes as IsLineComment. Success is the label
            // test's answer.
            result.Success = SwCompilerManager.BinaryCodeGen.IsLineLabel(ConversionHelper.ToUint(lineIndex), ConversionHelper.ToUint(pouIndex));
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult IsLineModified(int pouIndex, int lineIndex)
        {
            var result = new ActionResult();
            // Same pattern: line index first, POU index second, and Success holds the modified
            // flag.
            result.Success = SwCompilerManager.BinaryCodeGen.IsLineModified(ConversionHelper.ToUint(lineIndex), ConversionHelper.ToUint(pouIndex));
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult IsLineValidated(int pouIndex, int lineIndex)
        {
            var result = new ActionResult();
            // Same pattern again, and Success holds the validated flag.
            result.Success = SwCompilerManager.BinaryCodeGen.IsLineValidated(ConversionHelper.ToUint(lineIndex), ConversionHelper.ToUint(pouIndex));
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult IsPlcConnected()
        {
            var result = new ActionResult();
            // The connection state is returned in Result while Success is always true, unlike the
            // IsLine helpers, which use Success for the answer.
            result.Result = SwCompilerManager.BinaryCodeGen.IsPLCConnected();
            result.Success = true;
            result.ExecutionMessages.AddRange(GetStatusMessages());
            return result;
        }

        internal static ActionResult GetFirmwareVersion()
        {
            ushort majorVersion = 0;
            ushort minorVersion = 0;
            ushort patchNumberType = 0;
            ushort patchNumber = 0;
            var result = new ActionResult();
            // The patch number is read first, and the firmware version is read only if that
            // succeeds. If the patch read fails, Result stays unset.
            result.Success = SwCompilerManager.BinaryCodeGen.GetDevicePatchNumber(out patchNumberType, out patchNumber);
            if (result.Success)
            {
                result.Success = SwCompilerManager.BinaryCodeGen.GetFirmwareVersion(out majorVersion, out minorVersion);
                // If only the version read fails, Result still gets a CpuFirmwareVersion built
                // from the patch values alone, while Success is false.
                result.Result = result.Success ? new CpuFirmwareVersion(patchNumberType, patchNumber, majorVersion, minorVersion) :
                    new CpuFirmwareVersion(patchNumberType, patchNumber);
            }


            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult LaunchBinaryParser(string filePath, string cpuRef, string fileName, string destFolder, bool printConsoleResult)
        {
            var result = new ActionResult();

            // The option string "-all" is fixed here. Success is set to true whatever the
            // generator does, so problems show up only through the collected status messages.
            SwCompilerManager.BinaryCodeGen.LaunchBinaryParser(
                filePath,
                cpuRef,
                fileName,
                "-all",
                destFolder,
                printConsoleResult
                );

            result.Success = true;

            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult GenerateBinaryFile(string outputFolderPath)
        {
            var result = new ActionResult();

            // As with the binary parser, Success is set to true regardless of the generator call,
            // and its outcome is seen only in the status messages.
            SwCompilerManager.BinaryCodeGen.GenerateBinaryFile(outputFolderPath);

            result.Success = true;
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }

        internal static ActionResult MoveExpansionModule(DeviceObject module, int oldAddress, int newAddress)
        {
            var result = new ActionResult();
            // The module is identified by its Reference. Both addresses are shifted to one-based,
            // so moving from slot 0 to slot 2 sends 1 and 3.
            result.Success = SwCompilerManager.BinaryCodeGen.MoveExpansionModule(module.Reference, ConversionHelper.ToUint(oldAddress + 1), ConversionHelper.ToUint(newAddress + 1));
            result.ExecutionMessages.AddRange(GetStatusMessages());

            return result;
        }
    }
}
