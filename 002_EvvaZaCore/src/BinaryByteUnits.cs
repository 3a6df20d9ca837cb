/*
 * Wraps binary data sizes (KiB, MiB, GiB) as double-valued ValueOf types that convert implicitly
 * to and from the built-in numeric types and to one another by powers of 1024. Each type can be
 * built from a Bytes value, and Gibibytes also converts both ways with Bytes through implicit
 * operators. Every conversion creates a new instance, and values stay fractional until cast to an
 * integral type.
 */
using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Stores gibibytes: one unit is 1024 MiB, 1048576 KiB or 1073741824 bytes, so 1.5 becomes 1536
/// MiB.
/// </summary>
public class Gibibytes : ValueOf<double, Gibibytes>
{
	public Gibibytes() { }

	[Newtonsoft.Json.JsonConstructor]
	public Gibibytes(double value) { Value = value; }
	public Gibibytes(int value) { Value = value; }
	public Gibibytes(long value) { Value = value; }
	public Gibibytes(decimal value) { Value = (double)value; }
	public Gibibytes(ulong value) { Value = value; }
	/// <summary>
	/// Divides the byte count by 1024 cubed, so 1073741824 bytes gives 1 and 536870912 bytes gives
	/// 0.5.
	/// </summary>
	public Gibibytes(Bytes value) { Value = value.Value / (1024d * 1024d * 1024d); }

	public static implicit operator Gibibytes(double value) { return new Gibibytes(value); }
	public static implicit operator double(Gibibytes value) { return value.Value; }

	public static implicit operator Gibibytes(int value) { return new Gibibytes(value); }
	/// <summary>
	/// Integral casts truncate toward zero, so 2.9 becomes 2 and -0.5 becomes 0.
	/// </summary>
	public static implicit operator int(Gibibytes value) { return (int)value.Value; }

	public static implicit operator Gibibytes(long value) { return new Gibibytes(value); }
	public static implicit operator long(Gibibytes value) { return (long)value.Value; }

	public static implicit operator Gibibytes(decimal value) { return new Gibibytes(value); }
	/// <summary>
	/// The double-to-decimal cast throws OverflowException for NaN, infinity or values beyond
	/// decimal's range.
	/// </summary>
	public static implicit operator decimal(Gibibytes value) { return (decimal)value.Value; }

	public static implicit operator Gibibytes(ulong value) { return new Gibibytes(value); }
	public static implicit operator ulong(Gibibytes value) { return (ulong)value.Value; }

	public static implicit operator Mebibytes(Gibibytes value) { return new Mebibytes(value.Value * 1024d); }
	public static implicit operator Gibibytes(Mebibytes value) { return new Gibibytes(value.Value / 1024d); }

	/// <summary>
	/// Multiplies by 1024 twice, so 0.25 GiB gives 262144 KiB.
	/// </summary>
	public static implicit operator Kibibytes(Gibibytes value) { return new Kibibytes(value.Value * 1024d * 1024d); }
	public static implicit operator Gibibytes(Kibibytes value) { return new Gibibytes(value.Value / (1024d * 1024d)); }

	/// <summary>
	/// Reverses the Bytes constructor, so 2 GiB gives 2147483648 bytes held as a double.
	/// </summary>
	public static implicit operator Bytes(Gibibytes value) { return new Bytes(value.Value * 1024d * 1024d * 1024d); }
	public static implicit operator Gibibytes(Bytes value) { return new Gibibytes(value.Value / (1024d * 1024d * 1024d)); }
}

/// <summary>
/// Stores kibibytes; 1024 of them make one MiB, so 1536 KiB converts to 1.5 MiB.
/// </summary>
public class Kibibytes : ValueOf<double, Kibibytes>
{
	public Kibibytes() { }

	[Newtonsoft.Json.JsonConstructor]
	public Kibibytes(double value) { Value = value; }
	public Kibibytes(int value) { Value = value; }
	public Kibibytes(long value) { Value = value; }
	public Kibibytes(decimal value) { Value = (double)value; }
	public Kibibytes(ulong value) { Value = value; }
	/// <summary>
	/// 1024 bytes make one KiB, so 512 bytes gives 0.5.
	/// </summary>
	public Kibibytes(Bytes value) { Value = value.Value / 1024d; }

	public static implicit operator Kibibytes(double value) { return new Kibibytes(value); }
	public static implicit operator double(Kibibytes value) { return value.Value; }

	public static implicit operator Kibibytes(int value) { return new Kibibytes(value); }
	public static implicit operator int(Kibibytes value) { return (int)value.Value; }

	public static implicit operator Kibibytes(long value) { return new Kibibytes(value); }
	public static implicit operator long(Kibibytes value) { return (long)value.Value; }

	public static implicit operator Kibibytes(decimal value) { return new Kibibytes(value); }
	public static implicit operator decimal(Kibibytes value) { return (decimal)value.Value; }

	public static implicit operator Kibibytes(ulong value) { return new Kibibytes(value); }
	public static implicit operator ulong(Kibibytes value) { return (ulong)value.Value; }

	/// <summary>
	/// Divides by 1024, so 2048 KiB gives 2 MiB.
	/// </summary>
	public static implicit operator Mebibytes(Kibibytes value) { return new Mebibytes(value.Value / 1024d); }
	public static implicit operator Kibibytes(Mebibytes value) { return new Kibibytes(value.Value * 1024d); }
}

/// <summary>
/// Stores mebibytes, the middle unit: multiply by 1024 to get KiB, or divide by 1024 to get GiB.
/// </summary>
public class Mebibytes : ValueOf<double, Mebibytes>
{
	public Mebibytes() { }

	[Newtonsoft.Json.JsonConstructor]
	public Mebibytes(double value) { Value = value; }
	public Mebibytes(int value) { Value = value; }
	public Mebibytes(long value) { Value = value; }
	public Mebibytes(decimal value) { Value = (double)value; }
	public Mebibytes(ulong value) { Value = value; }
	/// <summary>
	/// Divides bytes by 1048576, so 3145728 bytes gives 3 MiB.
	/// </summary>
	public Mebibytes(Bytes value) { Value = value.Value / (1024d * 1024d); }

	public static implicit operator Mebibytes(double value) { return new Mebibytes(value); }
	public static implicit operator double(Mebibytes value) { return value.Value; }

	public static implicit operator Mebibytes(int value) { return new Mebibytes(value); }
	public static implicit operator int(Mebibytes value) { return (int)value.Value; }

	public static implicit operator Mebibytes(long value) { return new Mebibytes(value); }
	public static implicit operator long(Mebibytes value) { return (long)value.Value; }

	public static implicit operator Mebibytes(decimal value) { return new Mebibytes(value); }
	public static implicit operator decimal(Mebibytes value) { return (decimal)value.Value; }

	public static implicit operator Mebibytes(ulong value) { return new Mebibytes(value); }
	public static implicit operator ulong(Mebibytes value) { return (ulong)value.Value; }

	public static implicit operator Kibibytes(Mebibytes value) { return new Kibibytes(value.Value * 1024d); }
	/// <summary>
	/// 512 MiB converts to 0.5 GiB.
	/// </summary>
	public static implicit operator Gibibytes(Mebibytes value) { return new Gibibytes(value.Value / 1024d); }
}
