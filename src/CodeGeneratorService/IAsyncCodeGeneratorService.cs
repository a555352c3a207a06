using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// The public surface of <see cref="AsyncCodeGeneratorService"/>: every job is a Begin/End pair.
    /// </summary>
    public interface IAsyncCodeGeneratorService : IDisposable
    {
        List<ProgramOrganizationUnits> PouSectionsOrdering { get; }

        Dictionary<Guid, GrafcetNodeStep> GrafcetStepSections { get; }

        Dictionary<Guid, IlLadderPou> IlLadderSections { get; }

        void Dispose(bool needDisconnect);

        IAsyncResult BeginGetDisplayBuffer(AsyncCallback callback, object userState);
        IAsyncResult BeginGetQFallbackModuleConf(int moduleIndex, AsyncCallback callback, object userState);
        IAsyncResult BeginConnect(EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        IAsyncResult BeginGetModbusIoScannerBuffers(IoScannerEntityBase ioScanner, int type, AsyncCallback callback, object userState);
        IAsyncResult BeginGetMotionTaskTable(int tableIndex, AsyncCallback callback, object userState);
        IAsyncResult BeginSetReadMemories(IEnumerable<string> memories, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        IAsyncResult BeginReadMemories(EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        IAsyncResult BeginGetFirmwareVersion(AsyncCallback callback, object userState);
        IAsyncResult BeginGetExpanderIndex(AsyncCallback callback, object userState);
        IAsyncResult BeginGetConnectedDevices(ManagementLevel maxLevelSupportedByPlc, AsyncCallback callback, object userState);
        IAsyncResult BeginSetScanList(IEnumerable<string> listOfIoObjectsToRead, IEnumerable<string> listOfObjectsToRead, AsyncCallback callback, object userState);
        IAsyncResult BeginSetRtcTime(string seconds, string hoursMinutes, string monthDays, string centuryYears, AsyncCallback callback, object userState);
        IAsyncResult BeginUpdateAndReadScanList(AsyncCallback callback, object userState);
        IAsyncResult BeginWriteObjectsOnline(Dictionary<string, string> objects, AsyncCallback callback, object userState);
        IAsyncResult BeginWriteObjectsOnline(Dictionary<string, string> objects, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        IAsyncResult BeginWriteObjectOnline(string address, string value, AsyncCallback callback, object userState);
        IAsyncResult BeginAddObjectToScanList(string adress, bool isIo, AsyncCallback callback, object userState);
        IAsyncResult BeginForceOnlineIo(ForceIoEnum forceIoEnum, string address, AsyncCallback callback, object userState);
        IAsyncResult BeginGetPlcState(AsyncCallback callback, object userState);
        IAsyncResult BeginIsLocalAppEqualPlcAppAction(AsyncCallback callback, object userState);
        IAsyncResult BeginCloseCurrentProject(AsyncCallback callback, object userState);
        IAsyncResult BeginCreateNewProject(AsyncCallback callback, object userState);
        IAsyncResult BeginSaveProject(string fileName, AsyncCallback callback, object userState);
        IAsyncResult BeginOpenProject(ProjectDescriptor project, Version projectCatalogVersion, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginCompileProject(ProjectDescriptor project, byte[] projectMetadata, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged);
        IAsyncResult BeginGetCompilationMessages(AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginSetSerialConnection(ProjectDescriptor project, string portNumber, string pUnitAddress, string baudRate, string dataBits, string parity, string stopBits, string globalTimeout, string interCarTimeout, string phoneNumber, string atInitCommand, string escapeChars, bool keepModbusParameters, bool automaticInterCarTimeout, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginSetUsbConnection(ProjectDescriptor project, string symbolicName, string timeout, string unitId, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginSetEthernetConnection(ProjectDescriptor project, string ipAddress, string pUnitAddress, string tcpIpTimeout, string tcpIpBreakTimeout, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        IAsyncResult BeginDisconnectFromPlc(bool doBackup, AsyncCallback callback, object userState);
        IAsyncResult BeginDeleteLine(int sectionNumber, int numLine, int progress, bool isRungValid, AsyncCallback callback, object userState);
        IAsyncResult BeginDeleteLines(int sectionNumber, int startLine, int endLine, int progress, bool isRungValid, AsyncCallback callback, object userState);
        IAsyncResult BeginIsPlcConnected(AsyncCallback callback, object userState);
        IAsyncResult BeginLaunchBinaryParser(string filePath, string cpuRef, string fileName, string destFolder, bool printConsoleResult, AsyncCallback callback, object userState);
        IAsyncResult BeginGenerateBinaryFile(string outputfolderPath, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginPcToPlcTransfert(ProjectDescriptor project, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged);
        AsyncResultWithProgress<object> BeginPcToPlcTransfert(ProjectDescriptor project, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginPlcToPcTransfert(ManagementLevel projectLevel, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginPlcToPcTransfert(ManagementLevel projectLevel, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged);
        IAsyncResult BeginReplaceLine(IlLadderPou ilLadderPou, int sectionNumber, int lineIndex, string newValue, bool isRungValid, AsyncCallback callback, object userState);
        IAsyncResult BeginInsertLine(IlLadderPou ilLadderPou, int sectionNumber, int lineIndex, string newValue, int progress, int rungSize, bool isRungValid, AsyncCallback callback, object userState);
        IAsyncResult BeginRunPlc(AsyncCallback callback, object userState);
        IAsyncResult BeginGenerateSimulatorExchangeFile(string filePath, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        IAsyncResult BeginInitializePlc(bool doBackup, AsyncCallback callback, object userState);
        IAsyncResult BeginStopPlc(AsyncCallback callback, object userState);
        IAsyncResult BeginGetSpecialConfBufferForAnalogModule(int index, AsyncCallback callback, object userState);
        IAsyncResult BeginGetSpecialConfBufferForDigitalModule(int index, AsyncCallback callback, object userState);
        IAsyncResult BeginGetFunctionalModeForDigitalModule(int index, AsyncCallback callback, object userState);
        IAsyncResult BeginSetAppProtection(bool isProtected, bool isDownloadProtected, AsyncCallback callback, object userState);
        IAsyncResult BeginSetPassword(bool activePassword, string password, bool downloadActive, string downloadPassword, AsyncCallback callback, object userState);
        IAsyncResult BeginGetPlcAppProtection(AsyncCallback callback, object userState);
        IAsyncResult BeginGetPlcAppCompatibility(AsyncCallback callback, object userState);
        IAsyncResult BeginGetMaxCompFlagOfPlc(AsyncCallback callback, object userState);
        IAsyncResult BeginGetPlcAppPassword(PasswordType passwordType, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginSetCodeIl(ProjectDescriptor project, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        IAsyncResult BeginSetModemCommand(string initCommand, AsyncCallback callback, object userState);
        IAsyncResult BeginSendModemCommand(string initCommand, AsyncCallback callback, object userState);
        IAsyncResult BeginGetPlcSynchronizationWithMetadata(byte[] projectMetadata, AsyncCallback callback, object userState);
        IAsyncResult BeginGetBuffersSizes(AsyncCallback callback, object userState);
        IAsyncResult BeginSetCatalogVersion(Version catalogVersion, AsyncCallback callback, object userState);
        IAsyncResult BeginBackUpPlc(AsyncCallback callback, object userState);
        IAsyncResult BeginGetProgramLineInfo(AsyncCallback callback, object userState);
        IAsyncResult BeginGetAppMemUsage(AsyncCallback callback, object userState);
        IAsyncResult BeginGetQFallbackEthernetIp(AsyncCallback callback, object userState);
        IAsyncResult BeginGetQFallbackModbusMapping(AsyncCallback callback, object userState);
        IAsyncResult BeginGetSmsConf(AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginBackupFromController(LocationFileTypeEnum destSourceType, uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginRestoreToController(LocationFileTypeEnum destSourceType, uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginEraseOnController(uint optionMask, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginCreateControllerImage(uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginReadImage(uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginPcToPlcTransfertMetadata(byte[] projectMetadatas, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged);
        AsyncResultWithProgress<object> BeginSetMetadataDesynchroWithApp(bool isDesynchro, AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginGetMetadataDesynchroWithApp(AsyncCallback callback, object userState);
        AsyncResultWithProgress<object> BeginSetOnlineConfiguration(ProjectDescriptor project, IEnumerable<BasePlcObject> objects, AsyncCallback callback, object userState);
        IAsyncResult BeginVerifyPlcApplicationPassword(PasswordType passwordType, string password, AsyncCallback callback, object userState);

        ActionResult EndGetBuffersSizes(IAsyncResult result);
        ActionResult EndGetMotionTaskTable(IAsyncResult result);
        ActionResult EndGetQFallbackModuleConf(IAsyncResult result);
        ActionResult EndGetDisplayBuffer(IAsyncResult result);
        ActionResult EndSetUsbConnection(IAsyncResult result);
        ActionResult EndSetSerialConnection(IAsyncResult result);
        ActionResult EndSetEthernetConnection(IAsyncResult result);
        ActionResult EndIsLocalAppEqualPlcAppAction(IAsyncResult result);
        ActionResult EndSetCodeIl(IAsyncResult result);
        ActionResult EndCloseCurrentProject(IAsyncResult result);
        ActionResult EndCreateNewProject(IAsyncResult result);
        ActionResult EndSaveProject(IAsyncResult result);
        ActionResult EndOpenProject(IAsyncResult result);
        ActionResult EndCompileProject(IAsyncResult result);
        ActionResult EndDisconnectFromPlc(IAsyncResult result);
        ActionResult EndConnect(IAsyncResult result);
        ActionResult EndDeleteLine(IAsyncResult result);
        ActionResult EndSetRtcTime(IAsyncResult result);
        ActionResult EndDeleteLines(IAsyncResult result);
        ActionResult EndIsPlcConnected(IAsyncResult result);
        ActionResult EndLaunchBinaryParser(IAsyncResult result);
        ActionResult EndGenerateBinaryFile(IAsyncResult result);
        ActionResult EndPcToPlcTransfert(IAsyncResult result);
        ActionResult EndPlcToPcTransfert(IAsyncResult result);
        ActionResult EndReplaceLine(IAsyncResult result);
        ActionResult EndInsertLine(IAsyncResult result);
        ActionResult EndRunPlc(IAsyncResult result);
        ActionResult EndGenerateSimulatorExchangeFile(IAsyncResult result);
        ActionResult EndInitializePlc(IAsyncResult result);
        ActionResult EndStopPlc(IAsyncResult result);
        ActionResult EndSetScanList(IAsyncResult result);
        ActionResult EndUpdateAndReadScanList(IAsyncResult result);
        ActionResult EndWriteObjectsOnline(IAsyncResult result);
        ActionResult EndWriteObjectOnline(IAsyncResult result);
        ActionResult EndAddObjectToScanList(IAsyncResult result);
        ActionResult EndForceOnlineIo(IAsyncResult result);
        ActionResult EndGetPlcState(IAsyncResult result);
        ActionResult EndGetCompilationMessages(IAsyncResult result);
        ActionResult EndSetAppProtection(IAsyncResult result);
        ActionResult EndSetPassword(IAsyncResult result);
        ActionResult EndGetPlcAppProtection(IAsyncResult result);
        ActionResult EndGetPlcAppCompatibility(IAsyncResult result);
        ActionResult EndGetMaxCompFlagOfPlc(IAsyncResult result);
        ActionResult EndGetPlcAppPassword(IAsyncResult result);
        ActionResult EndGetPlcSynchronizationWithMetadata(IAsyncResult result);
        ActionResult EndSetModemCommand(IAsyncResult result);
        ActionResult EndSendModemCommand(IAsyncResult result);
        ActionResult EndGetConnectedDevices(IAsyncResult result);
        ActionResult EndGetSpecialConfBufferForAnalogModule(IAsyncResult result);
        ActionResult EndGetFunctionalModeForDigitalModule(IAsyncResult result);
        ActionResult EndGetSpecialConfBufferForDigitalModule(IAsyncResult result);
        ActionResult EndReadMemories(IAsyncResult result);
        ActionResult EndSetReadMemories(IAsyncResult result);
        ActionResult EndGetFirmwareVersion(IAsyncResult result);
        ActionResult EndGetExpanderIndex(IAsyncResult result);
        ActionResult EndSetCatalogVersion(IAsyncResult result);
        ActionResult EndBackUpPlc(IAsyncResult result);
        ActionResult EndGetAppMemUsage(IAsyncResult result);
        ActionResult EndGetProgramLineInfo(IAsyncResult result);
        ActionResult EndGetQFallbackEthernetIp(IAsyncResult result);
        ActionResult EndGetQFallbackModbusMapping(IAsyncResult result);
        ActionResult EndGetSmsConf(IAsyncResult result);
        ActionResult EndBackupFromController(IAsyncResult result);
        ActionResult EndRestoreToController(IAsyncResult result);
        ActionResult EndEraseOnController(IAsyncResult result);
        ActionResult EndCreateControllerImage(IAsyncResult result);
        ActionResult EndReadImage(IAsyncResult result);
        ActionResult EndPcToPlcTransfertMetadata(IAsyncResult result);
        ActionResult EndSetMetadataDesynchroWithApp(IAsyncResult result);
        ActionResult EndGetMetadataDesynchroWithApp(IAsyncResult result);
        ActionResult EndSetConfigurationOnline(IAsyncResult result);
        ActionResult EndGetModbusIoScannerBuffers(IAsyncResult result);
        ActionResult EndVerifyPlcApplicationPassword(IAsyncResult result);
    }
}
