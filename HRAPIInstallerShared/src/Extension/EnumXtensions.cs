/*
 * Converts between enum values and their Description text. ProductKind values become display
 * strings, and a string is turned back into any enum type T. A field without a Description is
 * matched on its member name instead.
 */
using HR.API.Installer.Shared.Utilities;
using System.ComponentModel;

namespace HR.API.Installer.Shared.Extension
{
    public static class EnumXtensions
    {
        public static string ToDescriptionString(this ProductKind val)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])val
               .GetType()
               .GetField(val.ToString())
               .GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Yields an empty string when the member carries no Description attribute.
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }

        public static T? GetValueFromDescription<T>(this string description) where T : Enum
        {
            foreach (var field in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(field,
                typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    // Description text must match exactly, including case.
                    if (attribute.Description == description)
                        return (T?)field.GetValue(null);
                }
                else
                {
                    // Fields without a Description fall back to an exact, case-sensitive match on
                    // the member name.
                    if (field.Name == description)
                        return (T?)field.GetValue(null);
                }
            }

            // No match gives default(T), the enum's zero value, for example ProductKind.Pylon.
            return default;
        }
    }
}
