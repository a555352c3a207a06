// Stand-in for the native compiler wrapper (SwCompilerManager.BinaryCodeGen) and the controller behind it:
// the user-interface callbacks the native layer makes (questions, communication log, simulator language, progress).
// The stand-in raises them on the calling thread; a raise is skipped when nobody listens.
// It opens no port and sends nothing over a network.
namespace CliEvents
{
    public delegate void FatalErrorHandler();
    public delegate int ShowMessageQuestionHandler(int idError, string[] argArray, int btnCode, int errorLevel);
    public delegate void ShowComLogHandler(ref bool comLog);
    public delegate void SmbLanguageHandler(ref string smbLanguage);
    public delegate void UpdateProgressBarHandler(int mode, int percentValue, int labelId);

    public static class CliCallbacks
    {
        /// <summary>Raised by the native layer when it crashes; the stand-in has no such crash and never raises it.</summary>
#pragma warning disable 67
        public static event FatalErrorHandler FatalError;
#pragma warning restore 67
        public static event ShowMessageQuestionHandler ShowMessageQuestion;
        public static event ShowComLogHandler ShowComLog;
        public static event SmbLanguageHandler SmbLanguage;
        public static event UpdateProgressBarHandler UpdateProgressBar;

        /// <summary>The answer (IDOK 1, IDCANCEL 2, ...), 0 when nobody listens.</summary>
        internal static int RaiseShowMessageQuestion(int id, string[] args, int btnCode, int level)
        {
            var h = ShowMessageQuestion;
            return h == null ? 0 : h(id, args, btnCode, level);
        }

        internal static void RaiseShowComLog(ref bool comLog) => ShowComLog?.Invoke(ref comLog);

        internal static void RaiseSmbLanguage(ref string language) => SmbLanguage?.Invoke(ref language);

        internal static void RaiseUpdateProgressBar(int mode, int percent, int labelId) => UpdateProgressBar?.Invoke(mode, percent, labelId);
    }
}
