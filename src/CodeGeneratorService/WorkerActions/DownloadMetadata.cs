/*
 * Defers a project metadata download as a worker action, keeping the bytes until Execute passes
 * them to the helper and returns its result.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions
{
    using System;

    using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;

    class DownloadMetadata : WorkerActionBase
    {
        private readonly byte[] _projectMetadatas;

        /// <summary>
        /// The base class keeps the async result as State for progress reports and forced
        /// completion.
        /// </summary>
        public DownloadMetadata(byte[] projectMetadatas, IAsyncResult iar)
            : base(iar)
        {
            _projectMetadatas = projectMetadatas;
        }

        /// <summary>
        /// Method to download the metadata
        /// </summary>
        internal override ActionResult Execute()
        {
            return CodeGeneratorHelper.DownloadMetadata(_projectMetadatas);
        }
    }
}
