using System;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// The display (keypad) application of a project: an action file (screens and actions) and an images file.
    /// </summary>
    public class KP_Application
    {
        public uint Version { get; set; }

        public uint LabelVersion { get; set; }

        public uint BitmapVersion { get; set; }

        public byte[] ActionFile { get; set; } = new byte[0];

        public byte[] ImagesFile { get; set; } = new byte[0];

        /// <summary>
        /// Sizes of the two files and their checksum: the sum of all their bytes (modulo 2^32).
        /// </summary>
        public void PrepareExportAndGetSize(out uint actionFileSize, out uint imagesFileSize, out uint checkSum)
        {
            var action = ActionFile ?? new byte[0];
            var images = ImagesFile ?? new byte[0];
            actionFileSize = (uint)action.Length;
            imagesFileSize = (uint)images.Length;
            checkSum = action.Concat(images).Aggregate(0u, (sum, b) => unchecked(sum + b));
        }

        /// <summary>
        /// The three zones the controller stores for the display: application = the action file,
        /// memory = the images file, configuration = six little-endian uints (the three start addresses,
        /// the two file sizes and the checksum of <see cref="PrepareExportAndGetSize"/>).
        /// </summary>
        public void GetExportBuffer(uint applicationStartAddress, uint confStartAddress, uint memoryStartAddress, out byte[] application, out byte[] configuration, out byte[] memory)
        {
            uint actionFileSize, imagesFileSize, checkSum;
            PrepareExportAndGetSize(out actionFileSize, out imagesFileSize, out checkSum);
            application = (ActionFile ?? new byte[0]).ToArray();
            memory = (ImagesFile ?? new byte[0]).ToArray();
            configuration = new[] { applicationStartAddress, confStartAddress, memoryStartAddress, actionFileSize, imagesFileSize, checkSum }
                .SelectMany(BitConverter.GetBytes).ToArray();
        }
    }
}
