using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Marks a property of a PLC object that can be read online as "address.Name" ("%TM0.P").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MonitorableValueAttribute : Attribute
    {
        public MonitorableValueAttribute(TypeClass typeClass, string name)
        {
            TypeClass = typeClass;
            Name = name;
        }

        public TypeClass TypeClass { get; }

        public string Name { get; }
    }

    public static class MonitorableValueHelper
    {
        /// <summary>
        /// The attribute of the monitorable property an address names ("%TM0.P": the property marked "P" of %TM0);
        /// null when the object has no such property.
        /// </summary>
        public static MonitorableValueAttribute GetMonitorableAttribute(BasePlcObject plcObject, string address)
        {
            if (plcObject == null || string.IsNullOrEmpty(address))
            {
                return null;
            }

            string member = address.Substring(address.LastIndexOf('.') + 1);
            return GetAttributes(plcObject).FirstOrDefault(a => string.Equals(a.Name, member, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>"address.Name" of every monitorable property of an object.</summary>
        internal static IEnumerable<string> GetMonitorableAddresses(BasePlcObject plcObject)
        {
            return GetMemberAddresses(plcObject, GetAttributes(plcObject).Select(a => a.Name).ToArray());
        }

        internal static IEnumerable<string> GetMemberAddresses(BasePlcObject plcObject, params string[] members)
        {
            return members.Select(m => plcObject.Address + "." + m).ToList();
        }

        private static IEnumerable<MonitorableValueAttribute> GetAttributes(BasePlcObject plcObject)
        {
            return plcObject.GetType().GetProperties()
                .Select(p => p.GetCustomAttribute<MonitorableValueAttribute>())
                .Where(a => a != null);
        }
    }
}
