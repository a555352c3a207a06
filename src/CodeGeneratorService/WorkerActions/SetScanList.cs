/*
 * Stores two name sequences and, when executed, passes them to CodeGeneratorHelper.SetScanList
 * with the IO list first.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;
    using System.Collections.Generic;

    internal class SetScanList : WorkerActionBase
    {
        /// <summary>
        /// The field order differs from the constructor's parameter order, so both the constructor
        /// and Execute must keep the IO list first.
        /// </summary>
        private readonly IEnumerable<string> _listOfObjectsToRead;
        private readonly IEnumerable<string> _listOfIoObjectsToRead;

        public SetScanList(IEnumerable<string> listOfIoObjectsToRead, IEnumerable<string> listOfObjectsToRead, IAsyncResult iar)
            : base(iar)
        {
        	// Only the references are kept, so a lazy sequence is not enumerated here but left for
        	// the helper when the action runs.
        	_listOfIoObjectsToRead = listOfIoObjectsToRead;
        	_listOfObjectsToRead = listOfObjectsToRead;
        }

        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.SetScanList(_listOfIoObjectsToRead, _listOfObjectsToRead);
        }
    }
}
