/*
 * Queues the replacement of one instruction line in a POU. Unlike InsertLine, it carries no
 * progress or rung size, only the rung validity flag. The text is translated against the IL ladder
 * POU at construction, and Execute passes the stored result to CodeGeneratorHelper.ReplaceLine.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore;
    using Entities.Program.Pou.IlLadder;
    using IlInstructionTranslators;


    internal class ReplaceLine : WorkerActionBase
    {
        private readonly int _pouIndex;
        private readonly int _lineIndex;
        private readonly String _newValue;
        private readonly bool _isRungValid;

        internal ReplaceLine(IlLadderPou ilLadderPou, int pouIndex, int lineIndex, string newValue, bool isRungValid, AsyncResultBase<Object> asyncResultBase)
            : base(asyncResultBase)
        {
            _pouIndex = pouIndex;
            _lineIndex = lineIndex;
            _isRungValid = isRungValid;
            // Runs the translator once, at construction, so a failure in translation surfaces when
            // the action is created rather than when it executes.
            _newValue = IlInstructionTranslatorManager.Instance.Translate(ilLadderPou, newValue);
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.ReplaceLine(_pouIndex, _lineIndex, _newValue, _isRungValid);
        }
    }
}
