using CliEvents;
using JaldeMex.Automation.SoMachineBasic.BinaryCodeGenerator.SwCompilerManager.CLIWrapperEvents;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    public partial class AsyncCodeGeneratorService
    {
        /// <summary>
        /// Connects the worker's completion events and the compiler's callbacks to this service.
        /// </summary>
        private void InitEventsListener()
        {
            _worker.ActionCompletedEvent += OnActionCompletedEvent;
            _worker.ActionErrorEvent += OnActionErrorEvent;
            CompilerDelegate.OnSetCatalogVersion += OnCompilerDelegateOnSetCatalogVersion;
            CompilerDelegate.OnGetMakeConnectionTimeout += CompilerDelegate_OnGetMakeConnectionTimeout;
            CompilerDelegate.OnGetUmasRequestTimeout += CompilerDelegate_OnGetUmasRequestTimeout;
            CompilerDelegate.OnGetDefaultPlc += OnCompilerDelegateOnGetDefaultPlc;
            CompilerDelegate.OnGetIsFamilyActivated += CompilerDelegate_OnGetIsFamilyActivated;
            CompilerDelegate.OnGetQFallBackForSpecialModule += CompilerDelegate_OnGetQFallBackForSpecialModule;
            CompilerDelegate.OnGetLastLocalModuleIndex += CompilerDelegate_OnGetLastLocalModuleIndex;
            CompilerDelegate.OnGetConfForDigitalModule += CompilerDelegate_OnGetConfForDigitalModule;
            CompilerDelegate.OnGetConfForSpecialModule += CompilerDelegate_OnGetConfForSpecialModule;
            CompilerDelegate.OnGetModbusDrvPath += CompilerDelegate_OnGetModbusDrvPath;
            CompilerDelegate.OnGetAppDataDirectory += CompilerDelegate_OnGetAppDataDirectory;
            CompilerDelegate.OnGetGetDisplayBuffer += CompilerDelegate_OnGetGetDisplayBuffer;
            CompilerDelegate.OnGetFallbackModbusMapping += OnCompilerDelegateOnGetFallbackModbusMapping;
            CompilerDelegate.OnGetFallbackEthIp += OnCompilerDelegateOnGetFallbackEthIp;
            CompilerDelegate.OnGetSmsPhoneBuffer += OnCompilerDelegateOnOnGetSmsPhoneBuffer;
            CompilerDelegate.OnGetSmsMessageBuffer += OnCompilerDelegateOnOnGetSmsMessageBuffer;
            CompilerDelegate.OnGetSmsCommandBuffer += OnCompilerDelegateOnOnGetSmsCommandBuffer;
            CliCallbacks.FatalError += FatalErrorCallback;
            CliCallbacks.ShowMessageQuestion += ShowMessageQuestionCallBack;
            CliCallbacks.ShowComLog += ShowComLogFromConfig;
            CliCallbacks.SmbLanguage += SmbLanguageCallback;
            CliCallbacks.UpdateProgressBar += _worker.OnUpdateProgressBar;
        }

        /// <summary>
        /// Undoes <see cref="InitEventsListener"/>.
        /// </summary>
        private void RemoveEventsListener()
        {
            _worker.ActionCompletedEvent -= OnActionCompletedEvent;
            _worker.ActionErrorEvent -= OnActionErrorEvent;
            CompilerDelegate.OnSetCatalogVersion -= OnCompilerDelegateOnSetCatalogVersion;
            CompilerDelegate.OnGetMakeConnectionTimeout -= CompilerDelegate_OnGetMakeConnectionTimeout;
            CompilerDelegate.OnGetUmasRequestTimeout -= CompilerDelegate_OnGetUmasRequestTimeout;
            CompilerDelegate.OnGetDefaultPlc -= OnCompilerDelegateOnGetDefaultPlc;
            CompilerDelegate.OnGetIsFamilyActivated -= CompilerDelegate_OnGetIsFamilyActivated;
            CompilerDelegate.OnGetQFallBackForSpecialModule -= CompilerDelegate_OnGetQFallBackForSpecialModule;
            CompilerDelegate.OnGetLastLocalModuleIndex -= CompilerDelegate_OnGetLastLocalModuleIndex;
            CompilerDelegate.OnGetConfForDigitalModule -= CompilerDelegate_OnGetConfForDigitalModule;
            CompilerDelegate.OnGetConfForSpecialModule -= CompilerDelegate_OnGetConfForSpecialModule;
            CompilerDelegate.OnGetModbusDrvPath -= CompilerDelegate_OnGetModbusDrvPath;
            CompilerDelegate.OnGetAppDataDirectory -= CompilerDelegate_OnGetAppDataDirectory;
            CompilerDelegate.OnGetGetDisplayBuffer -= CompilerDelegate_OnGetGetDisplayBuffer;
            CompilerDelegate.OnGetFallbackModbusMapping -= OnCompilerDelegateOnGetFallbackModbusMapping;
            CompilerDelegate.OnGetFallbackEthIp -= OnCompilerDelegateOnGetFallbackEthIp;
            CompilerDelegate.OnGetSmsPhoneBuffer -= OnCompilerDelegateOnOnGetSmsPhoneBuffer;
            CompilerDelegate.OnGetSmsMessageBuffer -= OnCompilerDelegateOnOnGetSmsMessageBuffer;
            CompilerDelegate.OnGetSmsCommandBuffer -= OnCompilerDelegateOnOnGetSmsCommandBuffer;
            CliCallbacks.FatalError -= FatalErrorCallback;
            CliCallbacks.ShowMessageQuestion -= ShowMessageQuestionCallBack;
            CliCallbacks.ShowComLog -= ShowComLogFromConfig;
            CliCallbacks.SmbLanguage -= SmbLanguageCallback;
            CliCallbacks.UpdateProgressBar -= _worker.OnUpdateProgressBar;
        }
    }
}
