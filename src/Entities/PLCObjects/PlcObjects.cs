using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// The objects of the controller that the program can address, found by their address.
    /// </summary>
    public class PlcObjects
    {
        /// <summary>
        /// An input/output of a module behind a bus coupler, in the user's form "%I2.1.0" (t = I, Q, IW or QW; d = the
        /// number of the coupler's IO scanner address %DRV2; m = 1-based module; c = channel) or in the compiler's form
        /// "%IN0.0.0" (n = N; d = the coupler's device id; m = 0-based module). Numbers have no leading zero.
        /// </summary>
        private static readonly Regex BusCouplerAddress = new Regex(@"%(?<t>IW|QW|I|Q)(?<n>N?)(?<d>0|[1-9]\d*)\.(?<m>0|[1-9]\d*)\.(?<c>0|[1-9]\d*)(?![\d.])");

        private static readonly Regex DriveAddress = new Regex(@"^%DRV(\d{1,9})$");

        public List<BasePlcObject> Objects { get; } = new List<BasePlcObject>();

        /// <summary>
        /// The object whose address is the given one (compared ignoring case unless caseSensitive); with includeMembers,
        /// an address of a member of an object ("%TM0.P", "%MW2:X3") gives that object. Null when there is none.
        /// </summary>
        public BasePlcObject GetPlcObject(string address, bool caseSensitive, bool includeMembers)
        {
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var found = Objects.FirstOrDefault(o => string.Equals(o.Address, address, comparison));
            int cut = address.LastIndexOfAny(new[] { '.', ':' });
            return found != null || !includeMembers || cut <= 0 ? found : GetPlcObject(address.Substring(0, cut), caseSensitive, true);
        }

        /// <summary>
        /// Converts the bus-coupler addresses of an IL instruction to the compiler's form (see <see cref="BusCouplerAddress"/>).
        /// The bus couplers are the IO scanner devices of the controller's serial lines that hold expansion modules.
        /// The conversion exchanges the two forms, so a compiler-form address of an existing coupler written by the user
        /// is turned into the user's form: it is its own inverse and ConvertBack(Convert(x)) == x for every instruction.
        /// Addresses of couplers or modules the project does not hold stay as they are.
        /// </summary>
        public static string ConvertInstructionFromBusCoupler(ProjectDescriptor project, string instruction)
        {
            return ExchangeBusCouplerAddresses(project, instruction);
        }

        /// <summary>
        /// Converts the compiler-form bus-coupler addresses of an instruction back to the user's form (the same exchange).
        /// </summary>
        public static string ConvertBackInstructionFromBusCoupler(ProjectDescriptor project, string instruction)
        {
            return ExchangeBusCouplerAddresses(project, instruction);
        }

        private static string ExchangeBusCouplerAddresses(ProjectDescriptor project, string instruction)
        {
            if (project == null || string.IsNullOrEmpty(instruction) || instruction.IndexOf('%') < 0)
            {
                return instruction;
            }

            // "coupler.module" keys: user form -> compiler form and back
            var toCompiler = new Dictionary<string, string>();
            var toUser = new Dictionary<string, string>();
            var devices = project.HardwareConfiguration.Plc.Cpu.SerialLines
                .Where(line => line.IoScannerEntity != null)
                .SelectMany(line => line.IoScannerEntity.Devices);
            foreach (var device in devices)
            {
                var drive = DriveAddress.Match(device.Address ?? string.Empty);
                for (int m = 0; drive.Success && m < device.ModulesExtensionObject.Count; m++)
                {
                    string user = int.Parse(drive.Groups[1].Value) + "." + (m + 1);
                    string compiler = device.DeviceId + "." + m;
                    if (!toCompiler.ContainsKey(user) && !toUser.ContainsKey(compiler))
                    {
                        toCompiler.Add(user, compiler);
                        toUser.Add(compiler, user);
                    }
                }
            }

            return BusCouplerAddress.Replace(instruction, match =>
            {
                bool isCompilerForm = match.Groups["n"].Length > 0;
                string other;
                if (!(isCompilerForm ? toUser : toCompiler).TryGetValue(match.Groups["d"].Value + "." + match.Groups["m"].Value, out other))
                {
                    return match.Value;
                }

                return "%" + match.Groups["t"].Value + (isCompilerForm ? string.Empty : "N") + other + "." + match.Groups["c"].Value;
            });
        }
    }
}
