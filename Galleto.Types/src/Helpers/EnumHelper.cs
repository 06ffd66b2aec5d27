/*
 * Maps integer keys onto members of an enum type: to a Description attribute text or the member
 * name, to a nullable member, or to the name alone.
 */
using System;
using System.ComponentModel;

namespace Galleto.Types.Helpers
{
    public static class EnumHelper
    {
        public static string GetDescription(Type type, int key)
        {
            string result = String.Empty;

            Array values = Enum.GetValues(type);

            if (values != null)
            {
                foreach (object value in values)
                {
                    // For an int-backed enum the hash code is the numeric value. The loop does not
                    // stop at a match, so when several members share a value, the last one's text
                    // wins; with no match the result stays the empty string.
                    if (value.GetHashCode() == key)
                    {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

                        if (attributes.Length > 0 && !String.IsNullOrEmpty(attributes[0].Description))
                        {
                            result = attributes[0].Description;
                        }
                        else
                        {
                            result = value.ToString();
                        }
                    }
                }
            }

            return result;
        }

        public static T? ParseEnum<T>(int value) where T : struct
        {
            T? result = null;

            // An undefined value gives null instead of an out-of-range member; Enum.IsDefined
            // throws if the underlying type of T is not int.
            if (Enum.IsDefined(typeof(T), value))
            {
                result = (T)Enum.Parse(typeof(T), value.ToString(), true);
            }

            return result;
        }

        public static String GetEnumValue(Type type, int key)
        {
            // Returns null when no member has this value.
            return Enum.GetName(type, key);
        }
    }
}
