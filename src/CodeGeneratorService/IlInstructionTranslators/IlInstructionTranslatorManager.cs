using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IlInstructionTranslators
{
    /// <summary>
    /// Runs the IL instruction translators of the current project over the lines sent to the compiler.
    /// </summary>
    public class IlInstructionTranslatorManager
    {
        private static readonly IlInstructionTranslatorManager _instance = new IlInstructionTranslatorManager();

        private readonly object _lock = new object();
        private ProjectDescriptor _project;
        private List<IIlInstructionTranslator> _translators;

        public static IlInstructionTranslatorManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Clears the context of every translator before the lines of a whole program are translated.
        /// </summary>
        public void ClearContext()
        {
            lock (_lock)
            {
                foreach (var translator in GetTranslators())
                {
                    translator.ClearContext();
                }
            }
        }

        /// <summary>
        /// Gives the instruction to every translator in turn, each one working on what the previous ones made of it;
        /// the instruction comes back unchanged when no translator changes it.
        /// </summary>
        public string Translate(IlLadderPou ilLadderPou, string userIlInstruction)
        {
            lock (_lock)
            {
                string instruction = userIlInstruction;
                foreach (var translator in GetTranslators())
                {
                    string translatedIlInstruction;
                    if (translator.TryTranslate(ilLadderPou, instruction, out translatedIlInstruction))
                    {
                        instruction = translatedIlInstruction;
                    }
                }

                return instruction;
            }
        }

        /// <summary>
        /// Builds the translators from the current project, again when the project changes
        /// (the rising/falling translator numbers the edges of the whole project when it is built).
        /// The bus coupler translator accepts every line, so it runs last.
        /// </summary>
        private List<IIlInstructionTranslator> GetTranslators()
        {
            var context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            if (_translators == null || _project != context.CurrentProject)
            {
                _project = context.CurrentProject;
                _translators = new List<IIlInstructionTranslator>
                {
                    new RisingFallingTranslator(context.PlcObjects, _project),
                    new SmsInputTranslator(context.PlcObjects, _project),
                    new TemplateFunctionBlockTranslator(context.PlcObjects, _project),
                    new UdfObjectTranslator(context.PlcObjects, _project),
                    new DriveAxisRefTranslator(context.PlcObjects, _project),
                    new PtoMotionTaskTranslator(context.PlcObjects, _project),
                    new BusCouplerTranslator(context.PlcObjects, _project)
                };
            }

            return _translators;
        }
    }
}
