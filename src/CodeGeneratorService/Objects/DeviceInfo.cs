/*
 * Immutable hardware id with an optional version, where HasVersion records whether a version was
 * supplied.
 */
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Objects
{
    public class DeviceInfo
    {
        private readonly ushort _hardwareId;
        private readonly ushort _version;
        private readonly bool _hasVersion;

        public ushort HardwareId { get { return _hardwareId; } }
        public ushort Version { get { return _version; } }
        public bool HasVersion { get { return _hasVersion; } }

        public DeviceInfo(ushort hardwareId, ushort version)
        {
            _hardwareId = hardwareId;
            _version = version;
            _hasVersion = true;
        }

        /// <summary>
        /// Chains to the two-argument constructor, which stores version 0 and sets HasVersion to
        /// true. The body then sets HasVersion to false, so Version reads 0.
        /// </summary>
        public DeviceInfo(ushort hardwareId)
            : this(hardwareId, 0)
        {
            _hardwareId = hardwareId;
            _hasVersion = false;
        }
    }
}
