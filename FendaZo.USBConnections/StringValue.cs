/*
 * Attribute that attaches one string, given at construction, to what it decorates.
 */
namespace FendaZo.USBConnections
{
    public class StringValue : System.Attribute
    {
        /// <summary>
        /// The protected setter lets only this class and subclasses reassign it.
        /// </summary>
        public string Value { get; protected set; }
        public StringValue(string value)
        {
            this.Value = value;
        }
    }
}
