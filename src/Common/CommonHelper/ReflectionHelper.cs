using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class ReflectionHelper
    {
        /// <returns>true when obj has the member: a key of a dictionary (ExpandoObject) or a public instance property</returns>
        public static bool IsPropertyExist(object obj, string propertyName)
        {
            var dictionary = obj as IDictionary<string, object>;
            if (dictionary != null)
            {
                return dictionary.ContainsKey(propertyName);
            }

            return obj != null && obj.GetType().GetProperty(propertyName) != null;
        }
    }
}
