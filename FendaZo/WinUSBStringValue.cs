using System;
using System.Management;

namespace FendaZo
{
    /// <summary>
    /// Attribute carrying a text label; applied to individual enum members so code can read or
    /// match labels.
    /// </summary>
    public class WinUSBStringValue : System.Attribute
    {
        /// <summary>
        /// This is the text string that will be representative of the enum element.
        /// </summary>
        public string Value { get; protected set; }

        public WinUSBStringValue(string value)
        {
            // Stored as given; null or duplicate labels are not rejected here.
            this.Value = value;
        }
    }
}
