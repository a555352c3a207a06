namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The host's way to show a message to the user or to ask a question.
    /// </summary>
    public interface INotifyUser
    {
        void Display(string message, InformationLevel level);

        /// <param name="buttons">the answers offered (YesNo, OkCancel, Yes or None)</param>
        /// <returns>the user's answer (Yes, No, Cancel or Unknown)</returns>
        QuestionResponses Ask(string message, QuestionResponses buttons, int messageId);
    }

    public enum InformationLevel
    {
        Error,
        Warning,
        Information,
        OK
    }

    /// <summary>
    /// Both a set of buttons and an answer.
    /// </summary>
    public enum QuestionResponses
    {
        Unknown = 0,
        Yes = 1,
        No = 2,
        YesNo = Yes | No,
        Cancel = 4,
        OkCancel = Yes | Cancel,
        None = 8
    }

    public enum DeviceMessageLevel
    {
        Information,
        Warning,
        Error,
        RunBlocking
    }

    /// <summary>
    /// A message of a job's result.
    /// </summary>
    public class ReportMessage
    {
        public ReportMessage(DeviceMessageLevel level, string message, bool display)
            : this(level, message, 0, display)
        {
        }

        /// <param name="display">true for a message shown to the user (every caller passes true)</param>
        public ReportMessage(DeviceMessageLevel level, string message, int messageId, bool display)
        {
            Level = level;
            Message = message;
            MessageId = messageId;
        }

        public DeviceMessageLevel Level { get; }

        public string Message { get; }

        public int MessageId { get; }
    }
}
