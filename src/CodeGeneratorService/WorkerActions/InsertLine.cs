/*
 * Queues the insertion of one translated instruction line into a POU. The raw text is translated
 * against the given IL ladder POU in the constructor, along with the positional and rung data.
 * Execute forwards only the stored values to CodeGeneratorHelper.InsertLine.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using Common.CommonCore;
    using Entities.Program.Pou.IlLadder;
    using IlInstructionTranslators;

    internal class InsertLine : WorkerActionBase
    {
        private readonly int _pouIndex;
        private readonly int _lineIndex;
        private readonly String _newValue;
        /// <summary>
        /// Holds the modificationProgress argument, which InsertLine receives as its progress
        /// parameter.
        /// </summary>
        private readonly int _progress;
        private readonly int _rungSize;
        private readonly bool _isRungValid;

        internal InsertLine(IlLadderPou ilLadderPou, int pouIndex, int lineIndex, string newValue, int modificationProgress, int rungSize, bool isRungValid, AsyncResultBase<Object> asyncResultBase)
            : base(asyncResultBase)
        {
            _pouIndex = pouIndex;
            _lineIndex = lineIndex;
            _rungSize = rungSize;
            _progress = modificationProgress;
            _isRungValid = isRungValid;
            // Translation happens when the action is created, not when it runs, and the POU object
            // itself is not kept in a field.
            _newValue = IlInstructionTranslatorManager.Instance.Translate(ilLadderPou, newValue);
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.InsertLine(_pouIndex, _lineIndex, _newValue, _progress, _rungSize, _isRungValid);
        }
    }
}
