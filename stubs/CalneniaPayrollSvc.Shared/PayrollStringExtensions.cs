// STAND-IN for the maker's CalneniaPayrollSvc.Shared library (its string extensions), which is not
// served by any registry. Written from what the installer needs, not from the real library.
// Encoding of the licence serial (the APP.S1 column) is this stand-in's own: S1 holds the serial as
// Base64 of its UTF-8 text, e.g. "ABCDEFGHIJK" is stored as "QUJDREVGR0hJSks=". Dec() undoes that
// (text that is not Base64 throws FormatException).
// Dashes: GetSerialWithDashesForCalneniaPayroll() splits the serial into groups of 4 characters from
// the left, joined by '-': the 11-character "ABCDEFGHIJK" becomes "ABCD-EFGH-IJK".

using System.Text;

namespace CalneniaPayrollSvc.Shared.Extensions
{
    public static class PayrollStringExtensions
    {
        private const int GroupSize = 4;

        /// <summary>Decodes an APP.S1 value: Base64 of UTF-8 text.</summary>
        public static string Dec(this string encoded)
        {
            if (encoded is null)
            {
                throw new ArgumentNullException(nameof(encoded));
            }
            return Encoding.UTF8.GetString(Convert.FromBase64String(encoded.Trim()));
        }

        /// <summary>Groups of 4 characters from the left, joined by dashes: "ABCDEFGHIJK" → "ABCD-EFGH-IJK".</summary>
        public static string GetSerialWithDashesForCalneniaPayroll(this string serial)
        {
            if (serial is null)
            {
                throw new ArgumentNullException(nameof(serial));
            }
            var result = new StringBuilder(serial.Length + serial.Length / GroupSize);
            for (int i = 0; i < serial.Length; i += GroupSize)
            {
                if (i > 0)
                {
                    result.Append('-');
                }
                result.Append(serial, i, Math.Min(GroupSize, serial.Length - i));
            }
            return result.ToString();
        }
    }
}
