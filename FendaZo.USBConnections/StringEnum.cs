using System;
using System.Reflection;

namespace FendaZo.USBConnections
{
    public static class StringEnum
    {
        
        /// <summary>
        /// Returns "Unknown" when the value is not a named member, such as a combined or undefined
        /// number, and the member name has no field; a member with no StringValue also gives
        /// "Unknown".
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            // Get the type
            string output = "Unknown";
            Type type = value.GetType();

            // Get fieldinfo for this type
            FieldInfo fieldInfo = type.GetField(value.ToString());
            if (fieldInfo == null)
            {
                return output;
            }

            // Get the stringvalue attributes
            StringValue[] attribs = fieldInfo.GetCustomAttributes(
                typeof(StringValue), false) as StringValue[];

            // Return the first if there was a match.
            if (attribs.Length > 0)
            {
                output = attribs[0].Value;
            }

            return output;
        }
        
    }
}
