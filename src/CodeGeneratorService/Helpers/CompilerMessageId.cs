namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers
{
    public class CompilerMessageId
    {
        public const int PlcInBootMode = 42000006;
        public const int WrongPassword = 42000745;
        public const int CoilWrittenSeveralTimes = 42000469;
        public const int BackwardJumpInfiniteLoop = 42000493;
        public const int TooMuchMetadata = 42001410;
        public const int OnlineChangeNotAllowed = 42000399;
        public const int OverwriteApplication = 42000087;
    }
}
