namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    public class CompilationError
    {
        public ErrorLevel Level { get; set; }
    
        public int Line { get; set; }
    
        public string Message { get; set; }

        public int PouIndex { get; set; }

        public int ErrorId { get; set; }
    }
}
