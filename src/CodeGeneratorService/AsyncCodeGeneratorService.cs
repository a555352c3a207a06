using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Practices.ServiceLocation;
using System.Configuration;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Events;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;

#pragma warning disable 168

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// Provides services for compiling SoMachine Basic projects
    /// </summary>
    public partial class AsyncCodeGeneratorService : IAsyncCodeGeneratorService, IDisposable
    {
        /// <summary>
        /// The maximum size of the worker thread stack, in bytes
        /// </summary>
        private const int MaxStackSize = 3000000;

        /// <summary>
        /// The maximum length of an SMS phone number in the phone buffer
        /// </summary>
        private const int MaxSmsPhoneLength = 32;

        /// <summary>
        /// The CLI Catalog service instance
        /// </summary>
        private readonly ICliCatalogService _cliCatalogService;

        /// <summary>
        /// The thread which calls <c>CodeGenerator.dll</c> methods
        /// </summary>
        private readonly Worker _worker;

        /// <summary>
        /// The thread which would call Compiler methods
        /// </summary>
        private Thread _workerThread;

        /// <summary>
        /// The application user notification service.
        /// </summary>
        private readonly INotifyUser _userNotification;

        /// <summary>
        /// Gets the list of all Pou ordered by Section.
        /// </summary>
        /// <remarks>
        /// Used when generate Binary File
        /// </remarks>
        public List<ProgramOrganizationUnits> PouSectionsOrdering
        {
            get
            {
                return CodeGeneratorHelper.PouSectionsOrdering;
            }
        }

        /// <summary>
        /// Gets the list of all PouGrafcet and <see cref="GrafcetNodeStep"/> sections.
        /// </summary>
        public Dictionary<Guid, GrafcetNodeStep> GrafcetStepSections
        {
            get
            {
                return CodeGeneratorHelper.GrafcetStepSections;
            }
        }

        /// <summary>
        /// Gets the list of all <see cref="IlLadderPou"/> sections.
        /// </summary>
        public Dictionary<Guid, IlLadderPou> IlLadderSections
        {
            get
            {
                return CodeGeneratorHelper.IlLadderSections;
            }
        }

        /// <summary>
        /// Gets an instance of <see cref="IAsyncCodeGeneratorService"/>
        /// </summary>
        /// <returns>an instance of the new code generator service</returns>
        public static IAsyncCodeGeneratorService CreateInstance(INotifyUser userNotification, ProjectDescriptor project)
        {
            return new AsyncCodeGeneratorService(userNotification);
        }

        /// <summary>
        /// Fatal error callback from C++ to inform that something crash in C++ layer
        /// </summary>
        private void FatalErrorCallback()
        {
            if (_userNotification != null)
            {
                _userNotification.Display(LocalizationResources.CompilerMessage42001410, InformationLevel.Error);
            }
        }

        /// <summary>
        /// Show logs depending on configuration info comming from .cfg files
        /// </summary>
        /// <param name="comLog"></param>
        private void ShowComLogFromConfig(ref bool comLog)
        {
            bool.TryParse(ConfigurationManager.AppSettings["LogLevel.ShowComLog"], out comLog);
        }

        /// <summary>
        /// Shows the message question callback.
        /// </summary>
        /// <param name="idError">The id error.</param>
        /// <param name="argArray">The argument array.</param>
        /// <param name="btnCode">The button code.</param>
        /// <param name="errorLevel">The error level.</param>
        /// <returns></returns>
        private int ShowMessageQuestionCallBack(int idError,string[] argArray, int btnCode, int errorLevel)
        {
            // result of user notification request
            QuestionResponses result = QuestionResponses.Unknown;

            Thread.CurrentThread.CurrentCulture = SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture;
            Thread.CurrentThread.CurrentUICulture = SoMachineBasicContext.Instance.ApplicationContext.ApplicationUiCulture;

            if (_userNotification != null)
            {
                // generate the message question string
                string message = MessageHelper.GetMessage(idError, argArray);
                if (btnCode == 2)
                {
                    message += "\n" + Common.CommonResources.LocalizationResources.lblRetry;
                }

                // request user notification instance to ask result
                // result is the user response received from user - adapt response to compiler compliant response
                result = _userNotification.Ask(message, ConversionHelper.IntToQuestionResponse(btnCode), idError);
            }

            return ConversionHelper.QuestionResponseToInt(result, btnCode);
        }

        /// <summary>
        /// Initializes a new instance of <see cref="AsyncCodeGeneratorService"/> class
        /// </summary>
        private AsyncCodeGeneratorService(INotifyUser userNotification)
        {
            _cliCatalogService = ServiceLocator.Current.GetInstance<ICliCatalogService>();

            _worker = new Worker();
            _workerThread = new Thread(_worker.StartWorker, MaxStackSize);
            _workerThread.SetApartmentState(ApartmentState.STA);
            _workerThread.Name = "WorkerThread";
            _workerThread.Start();

            InitEventsListener();

            _userNotification = userNotification;

            AsyncResultBase<object> tempAsyncResult = new AsyncResultBase<object>(t => { }, null);
            _worker.RequestActionExecute(new CreateNewProject(tempAsyncResult));
            tempAsyncResult.AsyncWaitHandle.WaitOne();
        }

        /// <summary>
        /// Gets an asynchronous result that indicate the beginning of the image generation.
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation.
        /// </param>
        /// <returns></returns>
        public IAsyncResult BeginGetDisplayBuffer(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetDisplayBuffer(result));

            return result;
        }

        /// <summary>
        /// Asynchro. method to get Q_falback for a module
        /// </summary>
        /// <param name="moduleIndex">The module index.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginGetQFallbackModuleConf(int moduleIndex, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetQFallbackModuleConf(moduleIndex, result));
            return result;
        }

        /// <summary>
        /// Asynchroneous Connect to Plc
        /// </summary>
        /// <param name="progressChanged">event to get change progress of long process</param>
        /// <param name="callback">Asynchro. call back</param>
        /// <param name="userState">user state (can be null) set in AsyncResult object</param>
        /// <returns>Code generator Async result object</returns>
        public IAsyncResult BeginConnect(EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }
            _worker.RequestActionExecute(new ConnectAction(result));
            return result;
        }

        /// <summary>
        /// Get Io Scan Buffers for Modbus Scanner
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetModbusIoScannerBuffers(IoScannerEntityBase ioScanner, int type, AsyncCallback callback, object userState)
        {
            var result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetModbusIoScannerBuffers(ioScanner, type, result));

            return result;
        }

        /// <summary>
        /// Asynchronous method to get the motion task table
        /// </summary>
        /// <param name="tableIndex">The table Index to Read.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginGetMotionTaskTable(int tableIndex, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetMotionTaskTable(result, tableIndex));

            return result;
        }

        /// <summary>
        /// Asynchronous method to set the compiler is in charge of Reading the memories (Reading buffers)
        /// </summary>
        /// <param name="memories">The list of the buffers names to read.</param>
        /// <param name="progressChanged">The progress changed.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginSetReadMemories(IEnumerable<string> memories, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }
            _worker.RequestActionExecute(new SetReadMemories(memories, result));

            return result;
        }

        /// <summary>
        /// Asynchronous method to Read the memories (Reading buffers)
        /// </summary>
        /// <param name="progressChanged">The progress changed.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginReadMemories(EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }
            _worker.RequestActionExecute(new ReadMemories(result));

            return result;
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginGetFirmwareVersion(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetFirmwareVersion(result));

            return result;
        }

        /// <summary>
        /// Gets the Expander index.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginGetExpanderIndex(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetExpanderIndex(result));

            return result;
        }

        /// <summary>
        /// Gets the connected devices.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginGetConnectedDevices(ManagementLevel maxLevelSupportedByPlc, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetDevices(maxLevelSupportedByPlc, result));

            return result;
        }

        public IAsyncResult BeginSetScanList(IEnumerable<string> listOfIoObjectsToRead, IEnumerable<string> listOfObjectsToRead, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SetScanList(listOfIoObjectsToRead, listOfObjectsToRead, result));

            return result;
        }
        
        /// <summary>
        /// Sets the RTC time.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginSetRtcTime(string seconds, string hoursMinutes, string monthDays, string centuryYears, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SetRtcTime(seconds, hoursMinutes, monthDays, centuryYears, result));

            return result;
        }

        /// <summary>
        /// Update ScanList and Read the ScanList.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginUpdateAndReadScanList(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new UpdateAndReadScanList(result));

            return result;
        }

        public IAsyncResult BeginWriteObjectsOnline(Dictionary<string, string> objects, AsyncCallback callback, object userState)
        {
            var result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new WriteObjectOnline(objects, result));

            return result;
        }

        public IAsyncResult BeginWriteObjectsOnline(Dictionary<string, string> objects, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new WriteObjectOnline(objects, result));

            return result;
        }

        public IAsyncResult BeginWriteObjectOnline(string address, string value, AsyncCallback callback, object userState)
        {
            var objects = new Dictionary<string, string>();
            objects.Add(address, value);

            return this.BeginWriteObjectsOnline(objects, callback, userState);
        }

        public IAsyncResult BeginAddObjectToScanList(string adress, bool isIo, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new AddObjectToScanList(adress, isIo, result));

            return result;
        }

        public IAsyncResult BeginForceOnlineIo(ForceIoEnum forceIoEnum, string address, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new ForceOnlineIo(forceIoEnum, address, result));

            return result;
        }

        /// <summary>
        /// Gets the plc state.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginGetPlcState(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetPlcState(result));

            return result;
        }

        /// <summary>
        /// Determines whether the current ApplicationExecutable is identical to the one loaded on the PLC.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginIsLocalAppEqualPlcAppAction(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new IsLocalAppEqualPlcAppAction(result));

            return result;
        }

        /// <summary>
        /// Closes the current project.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginCloseCurrentProject(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new CloseProject(result));

            return result;
        }

        /// <summary>
        /// Creates the new project.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginCreateNewProject(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new CreateNewProject(result));

            return result;
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginSaveProject(string fileName, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SaveProject(fileName, result));

            return result;
        }

        /// <summary>
        /// Begins the open project.
        /// </summary>
        /// <param name="project">The project descriptor instance containing all elements of the opened project.</param>
        /// <param name="projectCatalogVersion">The version of the opened project's Catalog - some new Catalogs can be embed either to SBM compiler or to project files.</param>
        /// <param name="callback">The callback that will be called at the end of the "open" task.</param>
        /// <param name="userState">The user state to be used for this "open" task.</param>
        /// <returns></returns>
        public IAsyncResult BeginOpenProject(ProjectDescriptor project, Version projectCatalogVersion, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new OpenProject(project, projectCatalogVersion, result));

            return result;
        }

        /// <summary>
        /// Begins the project compilation.
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="project">The project descriptor instance containing all elements of the opened project.</param>
        /// <param name="projectMetadata">
        /// It is called projectMetadata but it's just the informations of the target to optimize FW version incompatibility management.
        /// If product version is not needed, it can set to null.
        /// </param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the project compilation.
        /// </returns>
        public AsyncResultWithProgress<object> BeginCompileProject(ProjectDescriptor project, byte[] projectMetadata, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new CompileProject(project, projectMetadata, result));

            return result;
        }

        /// <summary>
        /// Gets asynchronously the messages issued by the last successful project compilation.
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the compilation messages retrieving.
        /// </returns>
        public IAsyncResult BeginGetCompilationMessages(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetCompilationMessages(result));

            return result;
        }

        /// <summary>
        /// Sets the serial communication parameters.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <param name="project">The project descriptor instance containing all elements of the opened project.</param>
        /// <param name="portNumber">The port number</param>
        /// <param name="pUnitAddress">The Psx unit address</param>
        /// <param name="baudRate">The baud rate</param>
        /// <param name="dataBits">The data bits</param>
        /// <param name="parity">The parity</param>
        /// <param name="stopBits">The stop bits</param>
        /// <param name="globalTimeout">The global time out</param>
        /// <param name="interCarTimeout">The Intercar time out</param>
        /// <param name="phoneNumber">The phone number</param>
        /// <param name="atInitCommand">The AT init command</param>
        /// <param name="escapeChars">The escape characters</param>
        /// <param name="keepModbusParameters">Defines if the Modbus Parameters have to be kept unchanged</param>
        /// <param name="automaticInterCarTimeout">Defines if the Inter-Car Timeout has to be computed automatically</param>
        /// <returns></returns>
        public AsyncResultWithProgress<object> BeginSetSerialConnection(ProjectDescriptor project, string portNumber, string pUnitAddress, string baudRate, string dataBits, string parity, string stopBits, string globalTimeout, string interCarTimeout, string phoneNumber, string atInitCommand, string escapeChars, bool keepModbusParameters, bool automaticInterCarTimeout, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new SetSerialConnection(project,
                                                                    portNumber,
                                                                    pUnitAddress,
                                                                    baudRate,
                                                                    dataBits,
                                                                    parity.ToString(CultureInfo.InvariantCulture),
                                                                    stopBits,
                                                                    globalTimeout,
                                                                    interCarTimeout,
                                                                    phoneNumber,
                                                                    atInitCommand,
                                                                    escapeChars,
                                                                    keepModbusParameters,
                                                                    automaticInterCarTimeout,
                                                                    result));

            return result;
        }

        /// <summary>
        /// Sets USB communication parameters.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <param name="project">The project descriptor instance containing all elements of the opened project.</param>
        /// <param name="symbolicName"></param>
        /// <param name="timeout"></param>
        /// <param name="unitId"></param>
        /// <param name="progressChanged"></param>
        /// <returns>Code generator Async result object></returns>
        public AsyncResultWithProgress<object> BeginSetUsbConnection(ProjectDescriptor project, string symbolicName, string timeout, string unitId, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new SetUsbConnection(project,
                                                                symbolicName,
                                                                timeout,
                                                                unitId,
                                                                result));

            return result;
        }

        /// <summary>
        /// Sets the ethernet communication parameters.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <param name="project">The project descriptor instance containing all elements of the opened project</param>
        /// <param name="ipAddress"></param>
        /// <param name="pUnitAddress"></param>
        /// <param name="tcpIpTimeout"></param>
        /// <param name="tcpIpBreakTimeout"></param>
        /// <returns></returns>
        public AsyncResultWithProgress<object> BeginSetEthernetConnection(ProjectDescriptor project, string ipAddress, string pUnitAddress, string tcpIpTimeout, string tcpIpBreakTimeout, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new SetEthernetConnection(project, ipAddress, pUnitAddress, tcpIpTimeout, tcpIpBreakTimeout, result));

            return result;
        }

        /// <summary>
        /// Disconnects from the PLC.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <param name="doBackup"></param>
        /// <returns></returns>
        public IAsyncResult BeginDisconnectFromPlc(bool doBackup, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new DisconnectFromPlc(doBackup, result));

            return result;
        }
        /// <summary>
        /// Begins the delete line.
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="sectionNumber">index of the section where line(s) is deleting</param>
        /// <param name="numLine">index of line to be deleted</param>
        /// <param name="progress">the user progress at this time</param>
        /// <param name="isRungValid">save of the validation of the rung before delete</param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of deleting a line.
        /// </returns>
        public IAsyncResult BeginDeleteLine(int sectionNumber, int numLine, int progress, bool isRungValid, AsyncCallback callback, object userState)
        {
            return BeginDeleteLines(sectionNumber, numLine, numLine, progress, isRungValid, callback, userState);
        }

        /// <summary>
        /// Begins the delete line.
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="sectionNumber">index of the section where lines are deleting</param>
        /// <param name="startLine">index of the first line to be deleted</param>
        /// <param name="endLine">index of the last line to be deleted</param>
        /// <param name="progress">the user progress at this time</param>
        /// <param name="isRungValid">save of the validation of the rung before delete</param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of deleting a line.
        /// </returns>
        public IAsyncResult BeginDeleteLines(int sectionNumber, int startLine, int endLine, int progress, bool isRungValid, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new DeleteLines(sectionNumber, startLine, endLine, progress, isRungValid, result));

            return result;
        }

        /// <summary>
        /// is the PLC connected? 
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginIsPlcConnected(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new IsPlcConnected(result));

            return result;
        }

        /// <summary>
        /// Launches the binary parser.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <param name="filePath"></param>
        /// <param name="cpuRef"></param>
        /// <param name="fileName"></param>
        /// <param name="destFolder"></param>
        /// <param name="printConsoleResult"></param>
        /// <returns></returns>
        public IAsyncResult BeginLaunchBinaryParser(string filePath, string cpuRef, string fileName, string destFolder, bool printConsoleResult, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new LaunchBinaryParser(filePath, cpuRef, fileName, destFolder, printConsoleResult, result));

            return result;
        }

        /// <summary>
        /// Generates the binary file.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <param name="outputfolderPath"></param>
        /// <returns></returns>
        public IAsyncResult BeginGenerateBinaryFile(string outputfolderPath, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GenerateBinaryFile(outputfolderPath, result));

            return result;
        }

        /// <summary>
        /// Begins the transfert application from the PC to the controller.
        /// </summary>
        /// <param name="project">The project descriptor instance containing all elements of the opened project</param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="progressChanged">progress changed event (change progress bar state during long time connexion</param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the transfert.
        /// </returns>
        public AsyncResultWithProgress<object> BeginPcToPlcTransfert(ProjectDescriptor project, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new PcToPlcTransfert(project, result));

            return result;
        }

        /// <summary>
        /// Begins the transfert application from the PC to the controller.
        /// </summary>
        /// <param name="project">The project descriptor instance containing all elements of the opened project</param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the transfert.
        /// </returns>
        public AsyncResultWithProgress<object> BeginPcToPlcTransfert(ProjectDescriptor project, AsyncCallback callback, object userState)
        {
            return BeginPcToPlcTransfert(project, callback, userState, null);
        }

        /// <summary>
        /// Begins the transfert application from the controller to the PC.
        /// </summary>
        /// <param name="projectLevel">The management level of the project</param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the transfert.
        /// </returns>
        public AsyncResultWithProgress<object> BeginPlcToPcTransfert(ManagementLevel projectLevel, AsyncCallback callback, object userState)
        {
            return BeginPlcToPcTransfert(projectLevel, callback, userState, null);
        }

        /// <summary>
        /// Begins the transfert application from the controller to the PC.
        /// </summary>
        /// <param name="projectLevel">The management level of the project</param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="progressChanged">progress changed event (change progress bar state during long time connexion</param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the transfert.
        /// </returns>
        public AsyncResultWithProgress<object> BeginPlcToPcTransfert(ManagementLevel projectLevel, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);

            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new PlcToPcTransfert(projectLevel, result));

            return result;
        }

        /// <summary>
        /// Begins the replacement of an existing ILLadder line.
        /// </summary>
        /// <param name="ilLadderPou"></param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="sectionNumber">index of the Section where ILLadder line has to be edited</param>
        /// <param name="lineIndex">index of Line containing ILLadder to be modified</param>
        /// <param name="newValue">the content of the new line</param>
        /// <param name="isRungValid">save section validity</param>
        /// <returns>
        /// An asynchronous result that indicate the replacement of a line.
        /// </returns>
        public IAsyncResult BeginReplaceLine(IlLadderPou ilLadderPou, int sectionNumber, int lineIndex, string newValue, bool isRungValid, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new ReplaceLine(ilLadderPou, sectionNumber, lineIndex, newValue, isRungValid, result));

            return result;
        }

        /// <summary>
        /// Begins the insert line.
        /// </summary>
        /// <param name="ilLadderPou"></param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="sectionNumber">index of the Section where line is adding</param>
        /// <param name="lineIndex">index of Line to be added</param>
        /// <param name="newValue">the content of the new line</param>
        /// <param name="progress">the user progress at this time</param>
        /// <param name="rungSize">number of lines of the Section before adding the new line</param>
        /// <param name="isRungValid">save of the validation of the Section before adding the new line</param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of adding a line.
        /// </returns>
        public IAsyncResult BeginInsertLine(IlLadderPou ilLadderPou, int sectionNumber, int lineIndex, string newValue, int progress, int rungSize, bool isRungValid, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new InsertLine(ilLadderPou, sectionNumber, lineIndex, newValue, progress, rungSize, isRungValid, result));

            return result;
        }

        /// <summary>
        /// Runs the PLC.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginRunPlc(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new RunPlc(result));

            return result;
        }

        /// <summary>
        /// Begins the generation of the simulator exchange file.
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="progressChanged"></param>
        /// <param name="filePath">
        /// The file path.
        /// </param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the generation 
        /// of the simulator exchange file.
        /// </returns>
        public IAsyncResult BeginGenerateSimulatorExchangeFile(string filePath, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }
            _worker.RequestActionExecute(new GenerateSimulatorExchangeFile(filePath, result));

            return result;
        }

        /// <summary>
        /// Begins the initialization of the PLC.
        /// </summary>
        /// <param name="doBackup"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginInitializePlc(bool doBackup, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new InitializePlc(doBackup, result));

            return result;
        }

        /// <summary>
        /// Begins the stopping of the PLC.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="userState">State of the user.</param>
        /// <returns></returns>
        public IAsyncResult BeginStopPlc(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new StopPlc(result));

            return result;
        }

        /// <summary>
        /// Begins the generation of configuration for a analog special module.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetSpecialConfBufferForAnalogModule(int index, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetSpecialConfBufferForAnalogModule(index, result));

            return result;
        }

        /// <summary>
        /// Begins the generation of configuration buffer for a special Digital module.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetSpecialConfBufferForDigitalModule(int index, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetSpecialConfBufferForDigitalModule(index, result));

            return result;
        }

        /// <summary>
        /// Begins the functional mode for a special Digital module.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetFunctionalModeForDigitalModule(int index, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetFunctionalModeForDigitalModule(index, result));

            return result;
        }

        /// <summary>
        /// Begins the protections definition.
        /// </summary>
        /// <param name="isProtected"></param>
        /// <param name="isDownloadProtected"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginSetAppProtection(bool isProtected, bool isDownloadProtected, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SetAppProtection(isProtected, isDownloadProtected, result));

            return result;
        }

        /// <summary>
        /// Begins the passwords definition.
        /// </summary>
        /// <param name="activePassword"></param>
        /// <param name="password"></param>
        /// <param name="downloadActive"></param>
        /// <param name="downloadPassword"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginSetPassword(bool activePassword, string password, bool downloadActive, string downloadPassword, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SetPassword(activePassword, password, downloadActive, downloadPassword, result));

            return result;
        }

        /// <summary>
        /// Get the plc application protection state.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetPlcAppProtection(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetPlcAppProtection(result));

            return result;
        }

        /// <summary>
        /// Get the if the plc application is compatible with the SoMachine Basic version.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetPlcAppCompatibility(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetPlcAppCompatibility(result));

            return result;
        }

        /// <summary>
        /// Get the if the plc running flags.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetMaxCompFlagOfPlc(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetMaxCompFlagOfPlc(result));

            return result;
        }

        /// <summary>
        /// Gets the plc application password.
        /// </summary>
        /// <param name="passwordType"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetPlcAppPassword(PasswordType passwordType, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetPlcAppPassword(passwordType, result));

            return result;
        }

        /// <summary>
        /// Begins the generation of application/configuration/display binaries.
        /// </summary>
        /// <param name="project">The project descriptor instance containing all elements of the SM basic/machine project</param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="progressChanged"></param>
        /// <returns>
        /// An asynchronous result that indicate the generation of the application/configuration/display binaries
        /// </returns>
        public AsyncResultWithProgress<object> BeginSetCodeIl(ProjectDescriptor project, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);

            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new SetIl(project, result));

            return result;
        }

        /// <summary>
        /// Sets the modem init command
        /// </summary>
        /// <param name="initCommand"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginSetModemCommand(string initCommand, AsyncCallback callback, object userState)
        {
            if (initCommand == null)
            {
                throw new ArgumentNullException(nameof(initCommand));
            }

            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SetModemCommand(initCommand, result));

            return result;
        }

        /// <summary>
        /// Sends the modem command
        /// </summary>
        /// <param name="initCommand"></param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginSendModemCommand(string initCommand, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SendModemCommand(initCommand, result));

            return result;
        }

        /// <summary>
        /// Gets the state of the PLC current application.
        /// </summary>
        /// <param name="callback">The callback that allow the caller to get notified of the operation. </param>
        /// <param name="userState">The user state of the operation. This parameter can be null. </param>
        /// <returns>An asynchronous result that indicate the state of the PLC current application.</returns>
        /// <remarks>This process communicates with the PLC. The PLC "OnLineMode" has to be "Connected".</remarks>
        public IAsyncResult BeginGetPlcSynchronizationWithMetadata(byte[] projectMetadata, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetPlcSynchronizationWithMetadata(projectMetadata, result));

            return result;
        }

        /// <summary>
        /// Asynchronous method to get the size of the buffers
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns>An asynchronous result that indicate the sizes of the buffers.</returns>
        public IAsyncResult BeginGetBuffersSizes(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetBuffersSizes(result));

            return result;
        }

        /// <summary>
        /// Asynchronous method to SetCatalogVersion
        /// </summary>
        /// <param name="catalogVersion">The version of the Catalog - some new Catalogs can be embed to SBM compiler providing implementation matching with this version. Catalog version will determine the version of new project's contents.</param>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns>An asynchronous result that indicate the setting of the Catalog version.</returns>
        public IAsyncResult BeginSetCatalogVersion(Version catalogVersion, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new SetCatalogVersion(catalogVersion, result));

            return result;
        }

        /// <summary>
        /// Back up the PLC configuration
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginBackUpPlc(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new BackUpPlc(result));

            return result;
        }

        /// <summary>
        /// Gets the program line info.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetProgramLineInfo(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetProgramLineInfo(result));

            return result;
        }

        /// <summary>
        /// Gets the application memory usage.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetAppMemUsage(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetAppMemUsage(result));

            return result;
        }

        /// <summary>
        /// Get the Ethernet/IP fallback.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetQFallbackEthernetIp(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetQFallbackEthernetIp(result));

            return result;
        }


        /// <summary>
        /// Get the Modbus fallback.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetQFallbackModbusMapping(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetQFallbackModbusMapping(result));

            return result;
        }

        /// <summary>
        /// Get the SMS configuration for Modbus mapping
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="userState"></param>
        /// <returns></returns>
        public IAsyncResult BeginGetSmsConf(AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new GetSmsConf(result));
            
            return result;
        }

        /// <summary>
        /// Backups from the controller.
        /// </summary>
        /// <param name="destSourceType">Destination source type</param>
        /// <param name="optionMask">The option mask for the image backup</param>
        /// <param name="path">The filePath</param>
        /// <param name="progressChanged">The progress change event handler</param>
        /// <param name="callback">the call back</param>
        /// <param name="userState">the user state</param>
        /// <returns>And asynchronous result that indicate the backup.</returns>
        public AsyncResultWithProgress<object> BeginBackupFromController(LocationFileTypeEnum destSourceType, uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new BackupFromController(destSourceType, optionMask, path, result));

            return result;
        }

        /// <summary>
        /// Restores to the controller.
        /// </summary>
        /// <param name="destSourceType">Destination source type</param>
        /// <param name="optionMask">The option mask for the image restore</param>
        /// <param name="path">The file to restore</param>
        /// <param name="progressChanged">The progress change event handler</param>
        /// <param name="callback">the call back</param>
        /// <param name="userState">the user state</param>
        /// <returns>And asynchronous result that indicate the restore.</returns>
        public AsyncResultWithProgress<object> BeginRestoreToController(LocationFileTypeEnum destSourceType, uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new RestoreToController(destSourceType, optionMask, path, result));

            return result;
        }

        /// <summary>
        /// Erases on controller.
        /// </summary>
        /// <param name="optionMask">The option mask for the image erase</param>
        /// <param name="progressChanged">The progress change event handler</param>
        /// <param name="callback">the call back</param>
        /// <param name="userState">the user state</param>
        /// <returns>And asynchronous result that indicate the erase.</returns>
        public AsyncResultWithProgress<object> BeginEraseOnController(uint optionMask, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new EraseOnController(optionMask, result));

            return result;
        }

        /// <summary>
        /// Creates the controller image.
        /// </summary>
        /// <param name="optionMask">The option mask for the image creation</param>
        /// <param name="path">The path where to save the Controller image</param>
        /// <param name="progressChanged">The progress change event handler</param>
        /// <param name="callback">the call back</param>
        /// <param name="userState">the user state</param>
        /// <returns>And asynchronous result that indicate the backup.</returns>
        public AsyncResultWithProgress<object> BeginCreateControllerImage(uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new CreateControllerImage(optionMask, path, result));

            return result;
        }

        /// <summary>
        ///  Read image from controller.
        /// </summary>
        /// <param name="optionMask">The option mask for the image creation</param>
        /// <param name="path">The path where to save the Controller image</param>
        /// <param name="progressChanged">The progress change event handler</param>
        /// <param name="callback">the call back</param>
        /// <param name="userState">the user state</param>
        /// <returns>And asynchronous result that indicate the backup.</returns>
        public AsyncResultWithProgress<object> BeginReadImage(uint optionMask, string path, EventHandler<ProgressChangeEventArgs> progressChanged, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new ReadImage(optionMask, path, result));

            return result;
        }

        /// <summary>
        /// Begins the asynchronous download of the metadata to the PLC. 
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="progressChanged"></param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the preparation of meta data download on PLC.
        /// </returns>
        public AsyncResultWithProgress<object> BeginPcToPlcTransfertMetadata(byte[] projectMetadatas, AsyncCallback callback, object userState, EventHandler<ProgressChangeEventArgs> progressChanged)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            if (progressChanged != null)
            {
                result.ProgressChanged += progressChanged;
            }

            _worker.RequestActionExecute(new DownloadMetadata(projectMetadatas, result));

            return result;
        }

        public AsyncResultWithProgress<object> BeginSetMetadataDesynchroWithApp(bool isDesynchro, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            _worker.RequestActionExecute(new SetMetadataDesynchroWithApp(isDesynchro, result)); 
            return result;
        }

        public AsyncResultWithProgress<object> BeginGetMetadataDesynchroWithApp(AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);
            _worker.RequestActionExecute(new GetMetadataDesynchroWithApp(result));
            return result;
        }

        /// <summary>
        /// Begins the modification online.
        /// </summary>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <param name="project">The project descriptor instance containing all elements of the opened project.</param>
        /// <param name="objects">The objects to modify.</param>
        /// <returns>
        /// An asynchronous result that indicate the beginning of the preparation of the modification online associated objects.
        /// </returns>
        public AsyncResultWithProgress<object> BeginSetOnlineConfiguration(ProjectDescriptor project, IEnumerable<BasePlcObject> objects, AsyncCallback callback, object userState)
        {
            AsyncResultWithProgress<object> result = new AsyncResultWithProgress<object>(callback, userState);

            _worker.RequestActionExecute(new SetOnlineModification(project, objects, result));

            return result;
        }

        /// <summary>
        /// Begins the plc cpu application password verification.
        /// </summary>
        /// <param name="passwordType">The type of the password (Upload/Download).</param>
        /// <param name="password">The password to verify.</param>
        /// <param name="callback">
        /// The callback that allow the caller to get notified of the operation. 
        /// </param>
        /// <param name="userState">
        /// The user state of the operation. This parameter can be null. 
        /// </param>
        /// <returns>An asynchronous result that indicate the beginning of the verification.</returns>
        public IAsyncResult BeginVerifyPlcApplicationPassword(PasswordType passwordType, string password, AsyncCallback callback, object userState)
        {
            AsyncResultBase<object> result = new AsyncResultBase<object>(callback, userState);

            _worker.RequestActionExecute(new VerifyPlcApplicationPassword(passwordType, password, result));

            return result;
        }

        /// <summary>
        /// Ends the asynchronous method of getting the size of the buffers
        /// </summary>
        /// <param name="result">The asynchronous result used to synchronize the asynchronous operation that have been called.</param>
        /// <returns>if the result is null, an exception is thrown.</returns>
        public ActionResult EndGetBuffersSizes(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the asynchronous method of getting get the motion task table configuration
        /// </summary>
        /// <param name="result">The asynchronous result used to synchronize the asynchronous operation that have been called.</param>
        /// <returns>if the result is null, an exception is thrown.</returns>
        public ActionResult EndGetMotionTaskTable(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the asynchronous method of get Q falback for module
        /// </summary>
        /// <param name="result">The asynchronous result used to synchronize the asynchronous operation that have been called.</param>
        /// <returns>if the result is null, an exception is thrown.</returns>
        public ActionResult EndGetQFallbackModuleConf(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the getting of the display buffer.
        /// </summary>
        /// <param name="result">
        /// The AsyncCallBack informations 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates display configuration.
        /// </returns>
        public ActionResult EndGetDisplayBuffer(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the configuration of USB communication parameters.
        /// </summary>
        /// <param name="result">The AsyncCallBack informations.</param>
        /// <returns>An asynchronous result that generates Usb configuration.</returns>
        public ActionResult EndSetUsbConnection(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the configuration of serial communication parameters.
        /// </summary>
        /// <param name="result">The AsyncCallBack informations.</param>
        /// <returns>An asynchronous result that generates Serial configuration.</returns>
        public ActionResult EndSetSerialConnection(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the configuration of Ethernet connection.
        /// </summary>
        /// <param name="result">The AsyncCallBack informations.</param>
        /// <returns>An asynchronous result that generates ethernet configuration.</returns>
        public ActionResult EndSetEthernetConnection(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the determination of whether the current ApplicationExecutable is identical to the one loaded on the PLC.
        /// </summary>
        /// <param name="result">The asynchronous result.</param>
        /// <returns></returns>
        public ActionResult EndIsLocalAppEqualPlcAppAction(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the generation of the il code.
        /// </summary>
        /// <param name="result">The <see cref="IAsyncResult"/> corresponding to this operation.</param>
        /// <returns>An asynchronous result that generates the il code of the SBM project.</returns>
        public ActionResult EndSetCodeIl(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the "close" process.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndCloseCurrentProject(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the "create" process.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndCreateNewProject(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the "save" process.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndSaveProject(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the "open" process.
        /// </summary>
        public ActionResult EndOpenProject(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the project "compilation" process.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndCompileProject(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the PLC disconnection.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        public ActionResult EndDisconnectFromPlc(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the "connect" process 
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndConnect(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the line deletion.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndDeleteLine(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the Set RTC time.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        public ActionResult EndSetRtcTime(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the lines deletion.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndDeleteLines(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the plc connection query.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that indicates if the product is connected to the PC.
        /// </returns>
        public ActionResult EndIsPlcConnected(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the launching of the binary parser corresponding with the connected PLC
        /// </summary>
        /// <param name="result">The result of the asynchronous operation</param>
        /// <returns>An asynchronous result that generates the state of the generator</returns>
        public ActionResult EndLaunchBinaryParser(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the generation of the binary file
        /// </summary>
        /// <param name="result">The result of the asynchronous operation</param>
        /// <returns>An asynchronous result that generates the state of the generator</returns>
        public ActionResult EndGenerateBinaryFile(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the transfert application from the PC to the controller.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the transfert.
        /// </returns>
        public ActionResult EndPcToPlcTransfert(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the transfert application from the controller to the PC.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the transfert.
        /// </returns>
        public ActionResult EndPlcToPcTransfert(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the rung replacement.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndReplaceLine(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the Line addition.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndInsertLine(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the run plc.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndRunPlc(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the generation of the simulator exchange file.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndGenerateSimulatorExchangeFile(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the Plc initialization.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndInitializePlc(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the stop plc.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndStopPlc(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the Setting of Scanlist.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndSetScanList(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the Update and Read Scanlist.
        /// </summary>
        /// <param name="result">
        /// The result of the asynchronous operation. 
        /// </param>
        /// <returns>
        /// An asynchronous result that generates the state of the generator.
        /// </returns>
        public ActionResult EndUpdateAndReadScanList(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndWriteObjectsOnline(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndWriteObjectOnline(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndAddObjectToScanList(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndForceOnlineIo(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the Getting of Plc Status.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndGetPlcState(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the get compilation messages.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndGetCompilationMessages(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the set app protection.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndSetAppProtection(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the set password.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndSetPassword(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the get plc app protection.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndGetPlcAppProtection(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the get plc app compatibility.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndGetPlcAppCompatibility(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the get plc running flags.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndGetMaxCompFlagOfPlc(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the get plc app password.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public ActionResult EndGetPlcAppPassword(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the editing if the current project has to be synchronized with the PLC.
        /// </summary>
        /// <param name="result">The result of the asynchronous operation.</param>
        /// <returns>An asynchronous result that generates the state of the the current project synchronisation with application.</returns>
        public ActionResult EndGetPlcSynchronizationWithMetadata(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndSetModemCommand(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndSendModemCommand(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetConnectedDevices(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetSpecialConfBufferForAnalogModule(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetFunctionalModeForDigitalModule(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetSpecialConfBufferForDigitalModule(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndReadMemories(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndSetReadMemories(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetFirmwareVersion(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetExpanderIndex(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndSetCatalogVersion(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndBackUpPlc(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetAppMemUsage(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetProgramLineInfo(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetQFallbackEthernetIp(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetQFallbackModbusMapping(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetSmsConf(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndBackupFromController(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndRestoreToController(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndEraseOnController(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndCreateControllerImage(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndReadImage(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndPcToPlcTransfertMetadata(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndSetMetadataDesynchroWithApp(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetMetadataDesynchroWithApp(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndSetConfigurationOnline(IAsyncResult result)
        {
            return EndMethod(result);
        }

        public ActionResult EndGetModbusIoScannerBuffers(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the plc cpu application password verification.
        /// </summary>
        /// <param name="result"></param>
        /// <returns>An asynchronous result that generates the password verification result.</returns>
        public ActionResult EndVerifyPlcApplicationPassword(IAsyncResult result)
        {
            return EndMethod(result);
        }

        /// <summary>
        /// Ends the a method.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">result</exception>
        private static ActionResult EndMethod(IAsyncResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            ActionResult actionResult;

            AsyncResultBase<object> codeGeneratorResult = (AsyncResultBase<object>)result;
            if (codeGeneratorResult.Error != null)
            {
                actionResult = new ActionResult();
                actionResult.Success = false;
                actionResult.ExecutionErrors.Add(codeGeneratorResult.Error);
            }
            else
            {
                actionResult = codeGeneratorResult.Result as ActionResult;
            }

            codeGeneratorResult.Dispose();

            return actionResult;
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes the current instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the current instance.
        /// </summary>
        /// <param name="needDisconnect"></param>
        public void Dispose(bool needDisconnect)
        {
            if (needDisconnect)
            {
                IAsyncResult res = BeginDisconnectFromPlc(false, arg => { }, null);
                res.AsyncWaitHandle.WaitOne();
            }

            _worker.StopScheduler();
            int numberOfRemainingActions = _worker.ReleaseRemainingActions();
            LoggerExtension.LogDebug(this, "{0} remaining actions found", numberOfRemainingActions);

            _worker.RequestActionExecute(new EmptyAction());
            _workerThread.Join();
            _workerThread = null;
            _worker.Dispose();

            CodeGeneratorHelper.CloseProject();
            CodeGeneratorHelper.DisposeNativeRessources();

            RemoveEventsListener();
            GC.SuppressFinalize(this);
        }
        #endregion

        #region CompilerDelegate methods

        /// <summary>
        /// Sets the CATALOG version.
        /// </summary>
        /// <param name="inFctLevel">Upgrade or downgrade the project to the specified Function Level.</param>
        /// <param name="oldFunctionnalLevel">Returns the old Functionnal Level.</param>
        /// <returns></returns>
        private bool OnCompilerDelegateOnSetCatalogVersion(UInt16 inFctLevel, ref UInt16 oldFunctionnalLevel)
        {
            oldFunctionnalLevel = (UInt16)ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.ManagementLevel;
            ServiceLocator.Current.GetInstance<IManagementLevelService>().Load((ManagementLevel)(inFctLevel));
            return true;
        }

        /// <summary>
        /// Callback to get the connection timeout associated to the communication mode.
        /// </summary>
        /// <param name="out_timeoutsec">The connection timeout in s part.</param>
        /// <param name="out_timeoutusec">The connection timeout in us part.</param>
        private void CompilerDelegate_OnGetMakeConnectionTimeout(ref int out_timeoutsec, ref int out_timeoutusec)
        {
            int timeout;
            int.TryParse(ConfigurationManager.AppSettings["Timeout.MakeConnection"], out timeout);

            out_timeoutsec = timeout / 1000;
            out_timeoutusec = (timeout - (out_timeoutsec * 1000)) * 1000;
        }

        /// <summary>
        /// Callback to get the umas code request timeout.
        /// </summary>
        /// <param name="in_umasrequestcode">The umas code of the request.</param>
        /// <param name="out_timeoutsec">The umas code request timeout in s part.</param>
        /// <param name="out_timeoutusec">The umas code request timeout in us part.</param>
        private void CompilerDelegate_OnGetUmasRequestTimeout(int in_umasrequestcode, ref int out_timeoutsec, ref int out_timeoutusec)
        {
            int timeout;
            switch (in_umasrequestcode)
            {
                case 0x01:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasGetCommInfo"], out timeout);
                        break;
                    }

                case 0x02:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasGetDeviceInfo"], out timeout);
                        break;
                    }

                case 0x03:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasGetAppInfo"], out timeout);
                        break;
                    }

                case 0x04:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasGetDeviceStatus"], out timeout);
                        break;
                    }

                case 0x10:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasGetReservation"], out timeout);
                        break;
                    }

                case 0x11:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasReleaseReservation"], out timeout);
                        break;
                    }

                case 0x12:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasKeepReservation"], out timeout);
                        break;
                    }

                case 0x24:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasReadObjectList"], out timeout);
                        break;
                    }

                case 0x25:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasWriteObjectList"], out timeout);
                        break;
                    }

                case 0x28:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasReadPhysMemory"], out timeout);
                        break;
                    }

                case 0x29:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasWritePhysMemory"], out timeout);
                        break;
                    }

                case 0x36:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasBackupRestore"], out timeout);
                        break;
                    }

                case 0x40:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasRun"], out timeout);
                        break;
                    }

                case 0x41:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasStop"], out timeout);
                        break;
                    }

                case 0x42:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasInitialize"], out timeout);
                        break;
                    }

                case 0x6D:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasExtendedModifyInstruction"], out timeout);
                        break;
                    }

                case 0x74:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasReadIOObject"], out timeout);
                        break;
                    }

                case 0x75:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasWriteIOObject"], out timeout);
                        break;
                    }

                case 0x80:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasStartKampaiDwnld"], out timeout);
                        break;
                    }

                case 0x81:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasEndKampaiDwnld"], out timeout);
                        break;
                    }

                case 0x82:
                    {
                        int.TryParse(ConfigurationManager.AppSettings["Timeout.umasModifyInstruction"], out timeout);
                        break;
                    }

                default:
                    {
                        throw new ArgumentOutOfRangeException(nameof(in_umasrequestcode));
                    }
            }

            out_timeoutsec = timeout / 1000;
            out_timeoutusec = (timeout - (out_timeoutsec * 1000)) * 1000;
        }

        /// <summary>
        /// Gets the default plc part number and the default plc hardware id.
        /// </summary>
        /// <param name="outDefaultPlcPartNumber">The out default PLC part number.</param>
        /// <param name="outDefaultPlcHardwareId">The out default PLC hardware id.</param>
        private void OnCompilerDelegateOnGetDefaultPlc(ref string outDefaultPlcPartNumber, ref UInt16 outDefaultPlcHardwareId)
        {
            ISettingsService settingsService = ServiceLocator.Current.GetInstance<ISettingsService>();
            ICatalogueService catalogueService = ServiceLocator.Current.GetInstance<ICatalogueService>();
            ICliCatalogService cliCatalogService = ServiceLocator.Current.GetInstance<ICliCatalogService>();

            if (catalogueService.IsFamilyAllowed(FamilyType.M221))
            {
                outDefaultPlcPartNumber = settingsService.GetValue<string>("DefaultM221CPUReference");
            }
            else if (catalogueService.IsFamilyAllowed(FamilyType.Xintu))
            {
                outDefaultPlcPartNumber = settingsService.GetValue<string>("DefaultXintuCPUReference");
            }
            else
            {
                throw new InvalidOperationException(string.Format("The family type is unknown"));
            }

            cliCatalogService.GetUshortProperty(outDefaultPlcPartNumber, "PlcType", ref outDefaultPlcHardwareId);
        }

        /// <summary>
        /// Gets if given family is activated.
        /// </summary>
        /// <param name="familyNumber">The family number.</param>
        /// <returns></returns>
        private bool CompilerDelegate_OnGetIsFamilyActivated(Int32 familyNumber)
        {
            ICatalogueService cataService = ServiceLocator.Current.GetInstance<ICatalogueService>();
            FamilyType familyType = ConversionHelper.IntToFamilyTypeConverter(familyNumber);
            bool isActived = cataService.IsFamilyAllowed(familyType);

            if (!isActived)
            {
                string errorMessage;
                switch (familyType)
                {
                    case FamilyType.M221:
                        errorMessage = Resources.LocalizationResources.lblM221NotActivated;
                        break;
                    case FamilyType.Xintu:
                        errorMessage = Resources.LocalizationResources.lblXintuNotActivated;
                        break;
                    default:
                        errorMessage = Resources.LocalizationResources.CompilerMessage42000079;
                        break;
                }

                _userNotification.Display(errorMessage, InformationLevel.Warning);
            }

            return isActived;
        }

        /// <summary>
        /// Gets the fallback value
        /// </summary>
        /// <param name="moduleIndex">The module index</param>
        /// <param name="pqfallback">The fallback value buffer</param>
        /// <param name="sizeqfallback">The size of fallback value buffers</param>
        private static void CompilerDelegate_OnGetQFallBackForSpecialModule(int moduleIndex, ref byte[] pqfallback, ref int sizeqfallback)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();

            ModuleExtensionObject cpuExpander = context.CurrentProject.HardwareConfiguration.Plc.Extensions.FirstOrDefault(d => d.IsExpander);
            int lastExpanderIndex = cpuExpander != null ? context.CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(cpuExpander) : -1;

            bool bLastExpanderFound = lastExpanderIndex != -1 && lastExpanderIndex < moduleIndex;
            int configurationIndex = bLastExpanderFound ? moduleIndex : (moduleIndex - 1);

            if (moduleIndex <= context.CurrentProject.HardwareConfiguration.Plc.Extensions.Count)
            {
                ModuleExtensionObject currentModule = context.CurrentProject.HardwareConfiguration.Plc.Extensions[configurationIndex];
                int analogOutputsCount = currentModule.AnalogOutputs.Count;
                sizeqfallback = analogOutputsCount * 2;

                byte[] tempBuffer = new byte[sizeqfallback];

                for (int i = 0; i < analogOutputsCount; i++)
                {
                    byte[] valueAsBytes = BitConverter.GetBytes(currentModule.AnalogOutputs[i].FallbackValue);
                    tempBuffer[2 * i] = valueAsBytes[0];
                    tempBuffer[2 * i + 1] = valueAsBytes[1];
                }

                pqfallback = tempBuffer;
            }
        }

        /// <summary>
        /// Last local module Index.
        /// </summary>
        /// <returns>the Index</returns>
        private static int CompilerDelegate_OnGetLastLocalModuleIndex()
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            int result = 0xFF; // not found

            if (context != null)
            {
                ModuleExtensionObject cpuExpander = context.CurrentProject.HardwareConfiguration.Plc.Extensions.SingleOrDefault(ext => ext.IsExpander);
                if (cpuExpander != null)
                {
                    result = cpuExpander.Index;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the conf module.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="isOutput">The is output.</param>
        /// <param name="isInput">The is input.</param>
        private static void CreateConfModule(ModuleExtensionObject device, List<byte> buffer, bool isOutput, bool isInput)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();

            if (isOutput)
            {
                byte holdupTime = (byte)device.HoldupTime;
                if (context.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback)
                {
                    buffer.Add((byte)0);
                }
                else
                {
                    buffer.Add(holdupTime);
                }

                for (int i = 0; i < device.DigitalOutputs.Count;)
                {
                    if (i > 0 && (isOutput && isInput))
                    {
                        break;
                    }

                    byte conf = (byte)(device.DigitalOutputs[i].FallbackValue ? 1 : 0);
                    i++;
                    for (; i % 8 != 0 && i < device.DigitalOutputs.Count; i++)
                    {
                        conf |= (byte)((device.DigitalOutputs[i].FallbackValue ? 1 : 0) << (i % 8));
                    }

                    buffer.Add(conf);

                    if (context.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback)
                    {
                        buffer.Add((byte)0);
                    }
                    else
                    {
                        buffer.Add((byte)0xFF);
                    }
                }
            }

            if (isInput)
            {
                for (int i = 0; i < device.DigitalInputs.Count; i++)
                {
                    byte latchConfig = 0x00;
                    switch (device.DigitalInputs[i].DILatch)
                    {
                        case DILatch.HighSpeed:
                            latchConfig = 0x01;
                            break;
                        case DILatch.PositiveEdge:
                            latchConfig = 0x02;
                            break;
                        case DILatch.NegativeEdge:
                            latchConfig = 0x03;
                            break;
                        case DILatch.BothEdges:
                            latchConfig = 0x04;
                            break;
                        default:
                            throw new Exception("Internal Error");
                    }

                    byte filterConfig = 0x00;
                    switch (device.DigitalInputs[i].DIFiltering)
                    {
                        case DIFilterings.NoFiltering:
                            filterConfig = 0x00;
                            break;
                        case DIFilterings.Filtering3ms:
                            filterConfig = 0x13;
                            break;
                        case DIFilterings.Filtering5ms:
                            filterConfig = 0x15;
                            break;
                        case DIFilterings.Filtering12ms:
                            filterConfig = 0x01;
                            break;
                        case DIFilterings.Filtering20ms:
                            filterConfig = 0x02;
                            break;
                        case DIFilterings.SlowFiltering:
                            filterConfig = 0x04;
                            break;
                        case DIFilterings.VerySlowFiltering:
                            filterConfig = 0x0C;
                            break;
                        default:
                            throw new Exception("Internal Error");
                    }

                    byte conf = (byte)(latchConfig << 5 | filterConfig);

                    buffer.Add(conf);
                }
            }
        }

        /// <summary>
        /// Gets the conf for digital module.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="functionalMode">The functional mode.</param>
        /// <param name="addr">The addr.</param>
        public static void CompilerDelegate_OnGetConfForDigitalModule(ModuleExtensionObject device, ref byte[] buffer, ref int functionalMode, ref int addr, ref int additionalModuleType)
        {
            ICatalogueService catalogueService = ServiceLocator.Current.GetInstance<ICatalogueService>();
            Device catalogueDevice = catalogueService.GetCatalogueItem(device.Reference);

            switch (device.DIOFunctionalMode)
            {
                case DIOFunctionalMode.Display:
                    {
                        functionalMode = 0;  
                        return;
                    }
                case DIOFunctionalMode.Simple:
                    {
                        functionalMode = 1; 
                        break;
                    }
            }

            additionalModuleType = 0;

            var connector = catalogueDevice.Connectors.FirstOrDefault(item => item.ConnectorId == 1 && item.HostParameterSet != null && item.HostParameterSet.Parameters != null);
            
            if (connector != null)
            {
                var parameter = connector.HostParameterSet.Parameters.FirstOrDefault(item => item.ParameterId == 100000 && item.Custom != null);
                
                if (parameter != null)
                {
                    List<object> parameterConstraints = null;
                    foreach (var custom in parameter.Custom)
                    {
                        if (custom.Key == "ParameterConstraints")
                        {
                            parameterConstraints = (List<object>)((IDictionary<string, object>)custom.Value)["ValueConstraint"];
                            break;
                        }
                    }

                    if(parameterConstraints != null)
                    {
                        Dictionary<string, string> valueConstraint = new Dictionary<string, string>();
                        foreach (IDictionary<string, object> expandedProperties in parameterConstraints)
                        {
                            string moduleType = string.Empty;
                            String value = string.Empty;

                            IDictionary<string, object> xmlAttributes = expandedProperties["XmlAttributes"] as IDictionary<string, object>;
                            if (((String)xmlAttributes["SubElementId"]) == "TM2AnalogModuleType")
                            {
                                moduleType = (String)xmlAttributes["Value"];
                            }

                            IDictionary<string, object> parameterValueStatement = expandedProperties["ParameterValueStatement"] as IDictionary<string, object>;
                            IDictionary<string, object> parameterValueStatementXmlAttributes = parameterValueStatement["XmlAttributes"] as IDictionary<string, object>;

                            if (((String)parameterValueStatementXmlAttributes["ParameterId"]) == "998")
                            {
                                value = (String)parameterValueStatementXmlAttributes["Value"];
                            }
                            if (!String.IsNullOrEmpty(value) && !String.IsNullOrEmpty(moduleType))
                            {
                                valueConstraint[value] = moduleType;
                            }
                        }

                        if (valueConstraint.ContainsKey("1"))
                        {
                            int moduleTypeInt;
                            if (Int32.TryParse(valueConstraint["1"], out moduleTypeInt))
                            {
                                additionalModuleType = moduleTypeInt;
                            }
                        }
                    }
                }
            }

            if (device.DigitalInputs.Count > 0 && device.DigitalOutputs.Count == 0)
            {
                List<byte> tempBuffer = new List<byte>();
                addr = 6;
                CreateConfModule(device, tempBuffer, false, true);
                buffer = tempBuffer.ToArray();
                return;
            }

            if (device.DigitalInputs.Count == 0 && device.DigitalOutputs.Count > 0)
            {
                List<byte> tempBuffer = new List<byte>();

                addr = 3;
                CreateConfModule(device, tempBuffer, true, false);
                buffer = tempBuffer.ToArray();
                return;
            }

            if (device.DigitalInputs.Count > 0 && device.DigitalOutputs.Count > 0)
            {
                List<byte> tempBuffer = new List<byte>();

                addr = 3;
                CreateConfModule(device, tempBuffer, true, true);
                buffer = tempBuffer.ToArray();
            }
        }

        /// <summary>
        /// Gets the conf for digital module.
        /// </summary>
        /// <param name="moduleIndex">Index of the module.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="functionalMode">The functional mode.</param>
        /// <param name="addr">The addr.</param>
        private static void CompilerDelegate_OnGetConfForDigitalModule(int moduleIndex, ref byte[] buffer, ref int functionalMode, ref int addr, ref int additionalModuleType)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            ICatalogueService catalogueService = ServiceLocator.Current.GetInstance<ICatalogueService>();

            ModuleExtensionObject cpuExpander = context.CurrentProject.HardwareConfiguration.Plc.Extensions.FirstOrDefault(d => d.IsExpander);
            int lastExpanderIndex = cpuExpander != null ? context.CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(cpuExpander) : -1;

            bool bLastExpanderFound = lastExpanderIndex != -1 && lastExpanderIndex < moduleIndex;
            int configurationIndex = bLastExpanderFound ? moduleIndex : (moduleIndex - 1);

            if (configurationIndex > -1)
            {
                ModuleExtensionObject currentModule = context.CurrentProject.HardwareConfiguration.Plc.Extensions[configurationIndex];
                CompilerDelegate_OnGetConfForDigitalModule(currentModule, ref buffer, ref functionalMode, ref addr, ref additionalModuleType);
            }
        }

        /// <summary>
        /// Gets the conf for special module.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="sizeBuffer">Size of the buffer.</param>
        public static void CompilerDelegate_OnGetConfForSpecialModule(ModuleExtensionObject device, ref byte[] buffer, ref int sizeBuffer)
        {
            ICatalogueService catalogueService = ServiceLocator.Current.GetInstance<ICatalogueService>();
            Device catalogueDevice = catalogueService.GetCatalogueItem(device.Reference);

            sizeBuffer = int.Parse(catalogueDevice.ConfigurationStructure["ConfForSpecialModuleSize"]);

            bool isIEC = device.Reference.StartsWith("TM3A") || device.Reference.StartsWith("TM3T");
            int nbAnalogInputs = device.AnalogInputs.Count;
            int nbAnalogOutputs = device.AnalogOutputs.Count;

            buffer = new byte[sizeBuffer];
            int i = 0;

            if (catalogueDevice.ConfForSpecialModule == null)
            {
                return;
            }

            int length = catalogueDevice.ConfForSpecialModule.OperationModeSetting.Length;

            // Set operation mode
            for (; i < length; i++)
            {
                buffer[i] = BitConverter.GetBytes(catalogueDevice.ConfForSpecialModule.OperationModeSetting.DefaultValue)[0];
            }

            // Set filters
            if (catalogueDevice.ConfForSpecialModule.InputsToRead != null)
            {
                int data = 0;
                for (int val = 0; val < device.AnalogInputs.Count; val++)
                {
                    AnalogIO input = device.AnalogInputs[val];
                    if (input.Scope.Name != catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param2"])
                    {
                        data += 1 << val;
                    }
                }
                for (int val = 0; val < device.AnalogOutputs.Count; val++)
                {
                    AnalogIO input = device.AnalogOutputs[val];
                    if (input.Scope.Name != catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param2"])
                    {
                        data += 1 << (val + device.AnalogInputs.Count);
                    }
                }
                buffer[i] = BitConverter.GetBytes(data)[0];
                i += catalogueDevice.ConfForSpecialModule.InputsToRead.Length;
                length += catalogueDevice.ConfForSpecialModule.InputsToRead.Length;
            }

            // Set input type
            if (catalogueDevice.ConfForSpecialModule.InputType != null)
            {
                if (catalogueDevice.ConfForSpecialModule.InputType.DefaultValue.HasValue)
                {
                    buffer[i] = BitConverter.GetBytes(catalogueDevice.ConfForSpecialModule.InputType.DefaultValue.Value)[0];
                }
                else if (catalogueDevice.ConfForSpecialModule.InputType.IsModeValue)
                {
                    buffer[i] = BitConverter.GetBytes(device.InputModule.Value)[0];
                }
                // If not a version with inputType but with special specification
                if (catalogueDevice.ConfForSpecialModule.InputType.Custom)
                {
                    switch (device.Reference)
                    {
                        case "TM2AMM6HT":
                            {
                                int data = 0;
                                for (int val = 0; val < device.AnalogInputs.Count; val++)
                                {
                                    AnalogIO input = device.AnalogInputs[val];

                                    if (input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param5"] || input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param4"])
                                    {
                                        data += 1 << val;
                                    }
                                }

                                for (int val = 0; val < device.AnalogOutputs.Count; val++)
                                {
                                    AnalogIO input = device.AnalogOutputs[val];

                                    if (input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param5"] || input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param4"])
                                    {
                                        data += 1 << (val + device.AnalogInputs.Count);
                                    }
                                }

                                buffer[i] = BitConverter.GetBytes(data)[0];
                            }
                            break;
                    }
                }
                i += catalogueDevice.ConfForSpecialModule.InputType.Length;
                length += catalogueDevice.ConfForSpecialModule.InputType.Length;
            }

            length += catalogueDevice.ConfForSpecialModule.DA0CH.Length;

            for (; i < length; i++)
            {
                buffer[i] = BitConverter.GetBytes(catalogueDevice.ConfForSpecialModule.DA0CH.DefaultValue)[0];
            }

            // Set InputLimit
            i = 0;
            for (int val = 0; val < device.AnalogInputs.Count; val++)
            {
                AnalogIO input = device.AnalogInputs[val];
                bool moduleMinMaxIsSigned = false;
                bool isSpecialScope = false;

                if (device.InputModule != null && catalogueDevice.ConfigurationMapping.Modules.ContainsKey(device.InputModule.Name))
                {
                    moduleMinMaxIsSigned = catalogueDevice.ConfigurationMapping.Modules[device.InputModule.Name].Types[input.Type.Name].Scopes[input.Scope.Name].IsMinMaxSigned;
                    isSpecialScope = catalogueDevice.ConfigurationMapping.Modules[device.InputModule.Name].Types[input.Type.Name].Scopes[input.Scope.Name].IsSpecialScope;
                }
                else
                {
                    moduleMinMaxIsSigned = catalogueDevice.ConfigurationMapping.Modules[catalogueDevice.ConfigurationMapping.DefaultInputModuleName].Types[input.Type.Name].Scopes[input.Scope.Name].IsMinMaxSigned;
                    isSpecialScope = catalogueDevice.ConfigurationMapping.Modules[catalogueDevice.ConfigurationMapping.DefaultInputModuleName].Types[input.Type.Name].Scopes[input.Scope.Name].IsSpecialScope;
                }

                byte[] minimum = moduleMinMaxIsSigned ? BitConverter.GetBytes(Convert.ToInt16(input.Minimum)) : BitConverter.GetBytes(Convert.ToUInt16(input.Minimum));
                byte[] maximum = moduleMinMaxIsSigned ? BitConverter.GetBytes(Convert.ToInt16(input.Maximum)) : BitConverter.GetBytes(Convert.ToUInt16(input.Maximum));

                byte[] activation = BitConverter.GetBytes(Convert.ToInt16(input.Activation));
                byte[] reactivation = BitConverter.GetBytes(Convert.ToInt16(input.Reactivation));

                if (isIEC)
                {
                    int scope = input.Scope.Value;
                    if (isSpecialScope)
                    {
                        Device catalogueItem = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(device.Reference);
                        scope = catalogueItem.SupportedInputScopes.Find(s => s.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["paramSC"]).Value;
                    }

                    int data = input.Scope.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param2"] ? scope : ((input.Type.Value) + scope);

                    byte[] newMin = (catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters.ContainsKey("paramScopeThreshold")) && (input.Scope.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["paramScopeThreshold"]) ? reactivation : minimum;
                    byte[] newMax = (catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters.ContainsKey("paramScopeThreshold")) && (input.Scope.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["paramScopeThreshold"]) ? activation : maximum;

                    byte sampling = BitConverter.GetBytes(input.Sampling.Value)[0];
                    byte[] filter = BitConverter.GetBytes(Convert.ToInt16(input.InputFilter));

                    buffer[i] = BitConverter.GetBytes(data)[0];

                    buffer[nbAnalogInputs + (2 * i)] = newMin[0];
                    buffer[nbAnalogInputs + 1 + (2 * i)] = newMin[1];

                    buffer[3 * nbAnalogInputs + (2 * i)] = newMax[0];
                    buffer[3 * nbAnalogInputs + 1 + (2 * i)] = newMax[1];

                    buffer[5 * nbAnalogInputs + (2 * i)] = filter[0];
                    buffer[5 * nbAnalogInputs + 1 + (2 * i)] = filter[1];

                    buffer[7 * nbAnalogInputs + i] = sampling;

                    // For TM3TI8T/G
                    if ("TM3TI8T/G".Equals(device.Reference))
                    {
                        byte[] r = BitConverter.GetBytes(Convert.ToUInt16(input.R));
                        byte[] t = BitConverter.GetBytes(Convert.ToInt16(input.T));
                        byte[] b = BitConverter.GetBytes(Convert.ToInt16(input.B));

                        buffer[8 * nbAnalogInputs + (6 * i)] = r[0];
                        buffer[8 * nbAnalogInputs + (6 * i) + 1] = r[1];
                        buffer[8 * nbAnalogInputs + (6 * i) + 2] = b[0];
                        buffer[8 * nbAnalogInputs + (6 * i) + 3] = b[1];
                        buffer[8 * nbAnalogInputs + (6 * i) + 4] = t[0];
                        buffer[8 * nbAnalogInputs + (6 * i) + 5] = t[1];
                    }
                }
                else
                {
                    int data = input.Type.Value + input.Scope.Value;

                    if (catalogueDevice.ConfForSpecialModule.OperationModeSetting.IsBigBuffer)
                    {
                        if (input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param1"])
                        {
                            data = 0;
                        }
                        else
                        {
                            data = input.Scope.Value >> 4;
                            if (catalogueDevice.ConfForSpecialModule.OperationModeSetting.CopyType)
                            {
                                data += (input.Type.Value << 4);
                            }

                            if (catalogueDevice.ConfForSpecialModule.OperationModeSetting.Custom)
                            {
                                // Temperature input management
                                switch (device.Reference)
                                {
                                    case "TM2AMI4LT":
                                        {
                                            if (device.InputModule.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param3"])
                                            {
                                                data += (input.Type.Value << 4);
                                            }
                                        }
                                        break;
                                    case "TM2AMM6HT":
                                        {
                                            if ((input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param5"]) || (input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param3"]))
                                            {
                                                buffer[catalogueDevice.ConfForSpecialModule.OperationModeSetting.InputIndex + i + 4] = BitConverter.GetBytes(1)[0];
                                            }
                                        }
                                        break;
                                    case "TM2ARI8HT":
                                        {
                                            int firstPacketOffset = int.Parse(catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param4"]);
                                            int packetLen = 2 * device.AnalogInputs.Count;
                                            if (input.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["paramTypeNtc"])
                                            {
                                                int offsetRacO = firstPacketOffset;
                                                int offsetACR = offsetRacO + packetLen;
                                                int offsetb = offsetACR + packetLen;
                                                byte[] rValue = BitConverter.GetBytes(Convert.ToUInt16(input.R));
                                                byte[] tValue = BitConverter.GetBytes(Convert.ToUInt16(input.T));
                                                byte[] bValue = BitConverter.GetBytes(Convert.ToInt16(input.B));
                                                buffer[offsetRacO + i * 2] = rValue[0];
                                                buffer[offsetRacO + 1 + i * 2] = rValue[1];
                                                buffer[offsetACR + i * 2] = tValue[0];
                                                buffer[offsetACR + 1 + i * 2] = tValue[1];
                                                buffer[offsetb + i * 2] = bValue[0];
                                                buffer[offsetb + 1 + i * 2] = bValue[1];
                                            }
                                            else
                                            {
                                                int offset = firstPacketOffset;
                                                int offsetSC = offset + packetLen;
                                                int offsetSt = offsetSC + packetLen;

                                                byte[] stValue = BitConverter.GetBytes(Convert.ToInt16(input.B));
                                                buffer[offset + i * 2] = activation[0];
                                                buffer[offset + 1 + i * 2] = activation[1];

                                                buffer[offsetSC + i * 2] = reactivation[0];
                                                buffer[offsetSC + 1 + i * 2] = reactivation[1];

                                                buffer[offsetSt + i * 2] = stValue[0];
                                                buffer[offsetSt + 1 + i * 2] = stValue[1];
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }

                    buffer[catalogueDevice.ConfForSpecialModule.OperationModeSetting.InputIndex + i] = BitConverter.GetBytes(data)[0];
                    buffer[catalogueDevice.ConfForSpecialModule.InputLimit.Index + (i * 4)] = minimum[0];
                    buffer[catalogueDevice.ConfForSpecialModule.InputLimit.Index + 1 + (i * 4)] = minimum[1];
                    buffer[catalogueDevice.ConfForSpecialModule.InputLimit.Index + 2 + (i * 4)] = maximum[0];
                    buffer[catalogueDevice.ConfForSpecialModule.InputLimit.Index + 3 + (i * 4)] = maximum[1];
                }

                i++;
            }

            // Set OutputLimit
            i = 0;
            int iOffsetAO;
            
            if(device.AnalogOutputs.Count % 2 == 0)
            {
                iOffsetAO = 0;
            }
            else
            {
                iOffsetAO = 1;
            }
            
            for (int val = 0; val < device.AnalogOutputs.Count; val++)
            {
                AnalogIO output = device.AnalogOutputs[val];

                bool moduleMinMaxIsSigned = false;
                if (device.OutputModule != null && catalogueDevice.ConfigurationMapping.Modules.ContainsKey(device.OutputModule.Name))
                {
                    moduleMinMaxIsSigned = catalogueDevice.ConfigurationMapping.Modules[device.OutputModule.Name].Types[output.Type.Name].Scopes[output.Scope.Name].IsMinMaxSigned;
                }
                else
                {
                    moduleMinMaxIsSigned = catalogueDevice.ConfigurationMapping.Modules[catalogueDevice.ConfigurationMapping.DefaultOutputModuleName].Types[output.Type.Name].Scopes[output.Scope.Name].IsMinMaxSigned;
                }

                byte[] minimum = moduleMinMaxIsSigned ? BitConverter.GetBytes(Convert.ToInt16(output.Minimum)) : BitConverter.GetBytes(Convert.ToUInt16(output.Minimum));
                byte[] maximum = moduleMinMaxIsSigned ? BitConverter.GetBytes(Convert.ToInt16(output.Maximum)) : BitConverter.GetBytes(Convert.ToUInt16(output.Maximum));

                if (isIEC)
                {
                    int data = output.Scope.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param2"] ? output.Scope.Value : ((output.Type.Value) + output.Scope.Value);
                    buffer[nbAnalogInputs * 8 + i] = BitConverter.GetBytes(data)[0];

                    buffer[nbAnalogInputs * 8 + iOffsetAO + nbAnalogOutputs + (2 * i)] = minimum[0];
                    buffer[nbAnalogInputs * 8 + iOffsetAO + 1 + nbAnalogOutputs + (2 * i)] = minimum[1];

                    buffer[nbAnalogInputs * 8 + iOffsetAO + 3 * nbAnalogOutputs + (2 * i)] = maximum[0];
                    buffer[nbAnalogInputs * 8 + iOffsetAO + 1 + 3 * nbAnalogOutputs + (2 * i)] = maximum[1];
                }
                else
                {
                    int data = output.Type.Value + output.Scope.Value;
                    if (catalogueDevice.ConfForSpecialModule.OperationModeSetting.IsBigBuffer)
                    {
                        if (output.Type.Name == catalogueDevice.ConfForSpecialModule.OperationModeSetting.Parameters["param1"])
                        {
                            data = 0;
                        }
                        else
                        {
                            data = output.Scope.Value >> 4;
                            if (catalogueDevice.ConfForSpecialModule.OperationModeSetting.CopyType)
                            {
                                data += (output.Type.Value << 4);
                            }
                        }
                    }

                    buffer[catalogueDevice.ConfForSpecialModule.OperationModeSetting.OutputIndex + i] = BitConverter.GetBytes(data)[0];
                    buffer[catalogueDevice.ConfForSpecialModule.OutputLimit.Index + (i * 4)] = minimum[0];
                    buffer[catalogueDevice.ConfForSpecialModule.OutputLimit.Index + 1 + (i * 4)] = minimum[1];
                    buffer[catalogueDevice.ConfForSpecialModule.OutputLimit.Index + 2 + (i * 4)] = maximum[0];
                    buffer[catalogueDevice.ConfForSpecialModule.OutputLimit.Index + 3 + (i * 4)] = maximum[1];
                }

                i++;
            }
        }

        /// <summary>
        /// Gets the conf for special module.
        /// </summary>
        /// <param name="moduleIndex">Index of the module.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="sizeBuffer">Size of the buffer.</param>
        private static void CompilerDelegate_OnGetConfForSpecialModule(int moduleIndex, ref byte[] buffer, ref int sizeBuffer)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            ICatalogueService catalogueService = ServiceLocator.Current.GetInstance<ICatalogueService>();

            ModuleExtensionObject cpuExpander = context.CurrentProject.HardwareConfiguration.Plc.Extensions.FirstOrDefault(d => d.IsExpander);
            int lastExpanderIndex = cpuExpander != null ? context.CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(cpuExpander) : -1;

            bool bLastExpanderFound = lastExpanderIndex != -1 && lastExpanderIndex < moduleIndex;
            int configurationIndex = bLastExpanderFound ? moduleIndex : (moduleIndex - 1);

            ModuleExtensionObject currentModule = context.CurrentProject.HardwareConfiguration.Plc.Extensions[configurationIndex];

            CompilerDelegate_OnGetConfForSpecialModule(currentModule, ref buffer, ref sizeBuffer);
        }

        /// <summary>
        /// Gets the modbus drv path.
        /// </summary>
        /// <param name="modbusDrvPath">The modbus DRV path.</param>
        public static void CompilerDelegate_OnGetModbusDrvPath(ref string modbusDrvPath)
        {
            modbusDrvPath = null;
            string path = ConfigurationManager.AppSettings["ModbusDriverExePath"];
            if (!string.IsNullOrEmpty(path))
            {
                modbusDrvPath = path;
            }
        }

        /// <summary>
        /// Gets the application data directory.
        /// </summary>
        /// <param name="appDataPath">The app data path.</param>
        /// <param name="askLogDir">if set to <c>true</c> [ask log dir].</param>
        public void CompilerDelegate_OnGetAppDataDirectory(ref string appDataPath, bool askLogDir)
        {
            appDataPath = askLogDir ? ApplicationPathHelper.GetApplicationLogsPath() : ApplicationPathHelper.GetApplicationDataPath();
            LoggerExtension.LogDebug(this, "Application data path: " + appDataPath);
        }

        /// <summary>
        /// Get DisplayBuffer
        /// </summary>
        /// <param name="applicationStartAddress">start address of the application buffer</param>
        /// <param name="confStartAddress">start address of the configuration buffer</param>
        /// <param name="memoryStartAddress">start address of the memory buffer</param>
        /// <param name="displayApplicationBuffer">application buffer</param>
        /// <param name="displayApplicationBufferSize">application buffer length</param>
        /// <param name="displayConfigurationBuffer">configuration buffer</param>
        /// <param name="displayConfigurationBufferSize">configuration Buffer Size</param>
        /// <param name="displayMemoryBuffer">current display buffer</param>
        /// <param name="displayMemoryBufferSize">current display buffer size</param>
        private static void CompilerDelegate_OnGetGetDisplayBuffer(
            UInt32 applicationStartAddress,
            UInt32 confStartAddress,
            UInt32 memoryStartAddress,
            ref byte[] displayApplicationBuffer,
            ref int displayApplicationBufferSize, 
            ref byte[] displayConfigurationBuffer,
            ref int displayConfigurationBufferSize, 
            ref byte[] displayMemoryBuffer,
            ref int displayMemoryBufferSize)
        {
            ISoMachineBasicContext soMachineBasicContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            if (soMachineBasicContext != null && soMachineBasicContext.CurrentProject != null && soMachineBasicContext.CurrentProject.DisplayConfiguration != null)
            {
                KP_Application displayConf = soMachineBasicContext.CurrentProject.DisplayConfiguration;
                displayConf.GetExportBuffer(applicationStartAddress, confStartAddress, memoryStartAddress, out displayApplicationBuffer, out displayConfigurationBuffer, out displayMemoryBuffer);
                if (displayApplicationBuffer != null)
                {
                    displayApplicationBufferSize = displayApplicationBuffer.Length;
                }
                else
                {
                    displayApplicationBuffer = new byte[0];
                    displayApplicationBufferSize = 0;
                }

                if (displayConfigurationBuffer != null)
                {
                    displayConfigurationBufferSize = displayConfigurationBuffer.Length;
                }
                else
                {
                    displayConfigurationBuffer = new byte[0];
                    displayConfigurationBufferSize = 0;
                }

                if (displayMemoryBuffer != null)
                {
                    displayMemoryBufferSize = displayMemoryBuffer.Length;
                }
                else
                {
                    displayMemoryBuffer = new byte[0];
                    displayMemoryBufferSize = 0;
                }
            }
            else
            {
                displayApplicationBuffer = new byte[0];
                displayApplicationBufferSize = 0;
                displayConfigurationBuffer = new byte[0];
                displayConfigurationBufferSize = 0;
                displayMemoryBuffer = new byte[0];
                displayMemoryBufferSize = 0;
            }
        }

        /// <summary>
        /// Gets the fallback modbus mapping.
        /// </summary>
        /// <param name="pqfallback">The pqfallback.</param>
        /// <param name="sizeqfallback">The sizeqfallback.</param>
        private void OnCompilerDelegateOnGetFallbackModbusMapping(ref byte[] pqfallback, ref int sizeqfallback)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();

            int nbInputRegisters = context.CurrentProject.HardwareConfiguration.Plc.Cpu.InputRegisters.Count;
            sizeqfallback = nbInputRegisters * 2;

            byte[] tempBuffer = new byte[sizeqfallback];

            for (int i = 0; i < nbInputRegisters; i++)
            {
                byte[] valueAsBytes = BitConverter.GetBytes(context.CurrentProject.HardwareConfiguration.Plc.Cpu.InputRegisters[i].FallbackValue);
                tempBuffer[2 * i] = valueAsBytes[0];
                tempBuffer[2 * i + 1] = valueAsBytes[1];
            }

            pqfallback = tempBuffer;
        }

        /// <summary>
        /// Gets the fallback ethernet IP.
        /// </summary>
        /// <param name="pqfallback">The pqfallback.</param>
        /// <param name="sizeqfallback">The sizeqfallback.</param>
        private void OnCompilerDelegateOnGetFallbackEthIp(ref byte[] pqfallback, ref int sizeqfallback)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();

            int nbOutputRegisters = context.CurrentProject.HardwareConfiguration.Plc.Cpu.OutputAssemblys.Count;
            sizeqfallback = nbOutputRegisters * 2;

            byte[] tempBuffer = new byte[sizeqfallback];

            for (int i = 0; i < nbOutputRegisters; i++)
            {
                byte[] valueAsBytes = BitConverter.GetBytes(context.CurrentProject.HardwareConfiguration.Plc.Cpu.OutputAssemblys[i].FallbackValue);
                tempBuffer[2 * i] = valueAsBytes[0];
                tempBuffer[2 * i + 1] = valueAsBytes[1];
            }

            pqfallback = tempBuffer;
        }

        /// <summary>
        /// Gets the sms phone buffer.
        /// </summary>
        /// <param name="outPSmsPhoneBuffer">The out P SMS phone buffer.</param>
        /// <param name="outSizeSmsPhoneBuffer">The out size SMS phone buffer.</param>
        private void OnCompilerDelegateOnOnGetSmsPhoneBuffer(ref byte[] outPSmsPhoneBuffer, ref int outSizeSmsPhoneBuffer)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            SendRecvSMS sendRecvSms = (SendRecvSMS)context.CurrentProject.SoftwareConfiguration.FunctionBlocks.FirstOrDefault(e => e is SendRecvSMS);

            if (sendRecvSms != null)
            {
                int numberOfPhoneNumbers = sendRecvSms.PhoneNumbers.Count(e => !string.IsNullOrEmpty(e.Content));

                outSizeSmsPhoneBuffer = numberOfPhoneNumbers * MaxSmsPhoneLength;
                
                byte[] tempBuffer = Enumerable.Repeat((byte)0, outSizeSmsPhoneBuffer).ToArray();
                int index = 0;

                foreach (var phoneNumber in sendRecvSms.PhoneNumbers.Where(e => !string.IsNullOrEmpty(e.Content)))
                {
                    string phoneNumberContent = phoneNumber.Content;

                    for (int i = 0; i < MaxSmsPhoneLength; i++)
                    {
                        if (i < phoneNumberContent.Length)
                        {
                            tempBuffer[i + (index * MaxSmsPhoneLength)] = Convert.ToByte(phoneNumberContent[i]);
                        }
                    }

                    index++;
                }

                outPSmsPhoneBuffer = tempBuffer;
            }
        }

        /// <summary>
        /// Gets the sms message buffer.
        /// </summary>
        /// <param name="outEncodingAndLen">The out encoding and length.</param>
        /// <param name="outPSmsMessageBuffer">The out P SMS message buffer.</param>
        /// <param name="outSizeSmsMessageBuffer">The out size SMS message buffer.</param>
        private void OnCompilerDelegateOnOnGetSmsMessageBuffer(ref UInt16[] outEncodingAndLen, ref byte[] outPSmsMessageBuffer, ref int outSizeSmsMessageBuffer)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            SendRecvSMS sendRecvSms = (SendRecvSMS)context.CurrentProject.SoftwareConfiguration.FunctionBlocks.FirstOrDefault(e => e is SendRecvSMS);

            if (sendRecvSms != null)
            {
                outEncodingAndLen = new ushort[sendRecvSms.Messages.Count(e => !string.IsNullOrEmpty(e.Content))]; // bite 0 to 7 = length, bit 8 to 15 = encoding type
                List<byte> tempBytes = new List<byte>();
                int index = 0;

                foreach (var message in sendRecvSms.Messages.Where(e => !string.IsNullOrEmpty(e.Content)))
                {
                    ushort usedEncoding;
                    var temp = SmsHelper.ConvertSmsContentToByte(message.Content, out usedEncoding);

                    tempBytes.AddRange(temp);
                    outSizeSmsMessageBuffer += temp.Length;

                    outEncodingAndLen[index] = (ushort)(message.Content.Length & 0xFF);
                    outEncodingAndLen[index] += (ushort)((usedEncoding << 8) & 0xFF00);
                    index++;
                }
                outPSmsMessageBuffer = tempBytes.ToArray();
            }
        }

        /// <summary>
        /// Gets the sms command buffer.
        /// </summary>
        /// <param name="outEncodingAndLen">The out encoding and length.</param>
        /// <param name="outPSmsCommandBuffer">The out P SMS command buffer.</param>
        /// <param name="outSizeSmsCommandBuffer">The out size SMS command buffer.</param>
        private void OnCompilerDelegateOnOnGetSmsCommandBuffer(ref UInt16[] outEncodingAndLen, ref byte[] outPSmsCommandBuffer, ref int outSizeSmsCommandBuffer)
        {
            ISoMachineBasicContext context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            SendRecvSMS sendRecvSms = (SendRecvSMS)context.CurrentProject.SoftwareConfiguration.FunctionBlocks.FirstOrDefault(e => e is SendRecvSMS);

            if (sendRecvSms != null)
            {
                outEncodingAndLen = new ushort[sendRecvSms.Commands.Count(e => !string.IsNullOrEmpty(e.Content))]; // bite 0 to 7 = length, bit 8 to 15 = encoding type
                List<byte> tempBytes = new List<byte>();
                int index = 0;

                foreach (var command in sendRecvSms.Commands.Where(e => !string.IsNullOrEmpty(e.Content)))
                {
                    ushort usedEncoding;
                    var temp = SmsHelper.ConvertSmsContentToByte(command.Content, out usedEncoding);

                    tempBytes.AddRange(temp);
                    outSizeSmsCommandBuffer += temp.Length;

                    outEncodingAndLen[index] = (ushort)(command.Content.Length & 0xFF);
                    outEncodingAndLen[index] += (ushort)((usedEncoding << 8) & 0xFF00);
                    index++;
                }
                outPSmsCommandBuffer = tempBytes.ToArray();
            }
        }

        /// <summary>
        /// Provides the language in which the SMB simulator has been started.
        /// </summary>
        /// <param name="smbLanguage">The language of the current project.</param>
        public void SmbLanguageCallback(ref string smbLanguage)
        {
            smbLanguage = SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture.Name;
            LoggerExtension.LogDebug(this, "Simulator language: " + smbLanguage);
        }

        /// <summary>
        /// Called when an action has completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void OnActionCompletedEvent(object sender, EventArgs e)
        {
            var actionCompletedEventArgs = (ActionCompletedEventArgs)e;
            var asyncResult = (AsyncResultBase<object>)actionCompletedEventArgs.State;

            if (asyncResult != null)
            {
                asyncResult.Result = actionCompletedEventArgs.Result;
                asyncResult.CompleteCall();
            }
        }

        /// <summary>
        /// Called when an action has failed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void OnActionErrorEvent(object sender, EventArgs e)
        {
            var actionErroredEventArgs = e as ActionErrorEventArgs;
            if (actionErroredEventArgs != null)
            {
                var asyncResult = actionErroredEventArgs.State as AsyncResultBase<object>;
                if (asyncResult != null)
                {
                    asyncResult.Error = actionErroredEventArgs.Error;

                    if (asyncResult.Result != null)
                    {
                        var result = asyncResult.Result as ActionResult;
                        if (result != null)
                        {
                            result.Success = false;
                        }
                    }
                }

                if (asyncResult != null)
                {
                    asyncResult.CompleteCall();
                }
            }
        }
        #endregion
    }
}
