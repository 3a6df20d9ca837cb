/*
 * Wraps a double byte count in a ValueOf value type and lets it convert implicitly to and from the
 * common numeric types and to and from Kibibytes, Mebibytes and Gibibytes.
 */
using Newtonsoft.Json;
using ValueOf;

namespace EvvaZa.Core
{
    public class Bytes : ValueOf<double, Bytes>
    {
        public Bytes()
        {
        }

        [JsonConstructor]
        public Bytes(double value)
        {
            Value = value;
        }

        public Bytes(int value)
        {
            Value = value;
        }

        public Bytes(long value)
        {
            Value = value;
        }

        /// <summary>
        /// The decimal is cast to double, so a value with more significant digits than a double
        /// holds loses precision.
        /// </summary>
        public Bytes(decimal value)
        {
            Value = (double)value;
        }

        public Bytes(ulong value)
        {
            Value = value;
        }

        public static implicit operator Bytes(double value) => new Bytes(value);
        public static implicit operator double(Bytes value) => value.Value;

        public static implicit operator Bytes(int value) => new Bytes(value);
        /// <summary>
        /// The cast drops the fraction toward zero, so 1536.9 bytes becomes 1536; the long and
        /// ulong conversions below do the same.
        /// </summary>
        public static implicit operator int(Bytes value) => (int)value.Value;

        public static implicit operator Bytes(long value) => new Bytes(value);
        public static implicit operator long(Bytes value) => (long)value.Value;

        public static implicit operator Bytes(decimal value) => new Bytes((double)value);
        public static implicit operator decimal(Bytes value) => (decimal)value.Value;

        public static implicit operator Bytes(ulong value) => new Bytes(value);
        public static implicit operator ulong(Bytes value) => (ulong)value.Value;

        /// <summary>
        /// Unit conversions divide or multiply by powers of 1024 and keep fractions: 1536 bytes
        /// becomes 1.5 kibibytes, and 1.5 kibibytes converts back to 1536 bytes.
        /// </summary>
        public static implicit operator Kibibytes(Bytes value) => new Kibibytes(value.Value / 1024);
        public static implicit operator Bytes(Kibibytes value) => new Bytes(value.Value * 1024);

        public static implicit operator Mebibytes(Bytes value) => new Mebibytes(value.Value / 1048576);
        public static implicit operator Bytes(Mebibytes value) => new Bytes((value.Value * 1024) * 1024);

        public static implicit operator Gibibytes(Bytes value) => new Gibibytes(value.Value / (1073741824));
        public static implicit operator Bytes(Gibibytes value) => new Bytes(((value.Value * 1024) * 1024) * 1024);

        /// <summary>
        /// Truncates the fraction the same way as the implicit long conversion.
        /// </summary>
        public long ToLong()
        {
            return (long)Value;
        }
    }
}
