/*
 * Pairs an enum value with the text of its Description attribute. The text is captured once at
 * construction and returned by ToString.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Daemon
{
    public struct EnumString<TEnum> 
    {
        public TEnum Value;
        public string Text;

        public EnumString(TEnum value)
        {
            Value = value;
            Text = ToDescriptionString(value);
        }

        public override string ToString()
        {
            return Text;
        }

        private static string ToDescriptionString(TEnum value)
        {
            // Reads the attribute from the enum field named by value.ToString(); a member without
            // a Description attribute yields an empty string.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }
    }
}
