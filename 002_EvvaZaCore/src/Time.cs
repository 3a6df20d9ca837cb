/*
 * Represents durations as double-valued Milliseconds, Seconds and Minutes that convert implicitly
 * with double, long, invariant-culture strings and TimeSpan. Milliseconds also converts both ways
 * with Seconds. Each conversion builds a new instance, and the long conversions drop the
 * fractional part.
 */
using System.Globalization;
using ValueOf;
namespace EvvaZa.Core;

/// <summary>
/// Conversions to and from Seconds divide or
/// multiply by 1000, so 1500 ms equals 1.5 s.
/// </summary>
public class Milliseconds : ValueOf<double, Milliseconds>
{
	public Milliseconds() { }

	[Newtonsoft.Json.JsonConstructor]
	public Milliseconds(double value) { Value = value; }
	public Milliseconds(long value) { Value = value; }

	public static implicit operator Milliseconds(double value) { return new Milliseconds(value); }
	public static implicit operator double(Milliseconds value) { return value.Value; }

	public static implicit operator Milliseconds(long value) { return new Milliseconds(value); }
	/// <summary>
	/// Truncates toward zero, so 1999.9 ms becomes 1999.
	/// </summary>
	public static implicit operator long(Milliseconds value) { return (long)value.Value; }

	/// <summary>
	/// Parsing ignores the current culture, so "1.5" is 1.5 on every machine; text that is not a
	/// number throws FormatException.
	/// </summary>
	public static implicit operator Milliseconds(string value) { return new Milliseconds(double.Parse(value, CultureInfo.InvariantCulture)); }
	/// <summary>
	/// Formats in the invariant culture so the text parses back through the string conversion
	/// above.
	/// </summary>
	public static implicit operator string(Milliseconds value) { return value.Value.ToString(CultureInfo.InvariantCulture); }

	public static implicit operator TimeSpan(Milliseconds value) { return TimeSpan.FromMilliseconds(value.Value); }
	/// <summary>
	/// TotalMilliseconds is fractional, so a 250-microsecond span gives 0.25.
	/// </summary>
	public static implicit operator Milliseconds(TimeSpan value) { return new Milliseconds(value.TotalMilliseconds); }

	public static implicit operator Seconds(Milliseconds value) { return new Seconds(value.Value / (1000d)); }
	public static implicit operator Milliseconds(Seconds value) { return new Milliseconds(value.Value * 1000); }
}

/// <summary>
/// Stores minutes; here only TimeSpan links it to the other units, so 1.5 converts to a 90-second
/// TimeSpan.
/// </summary>
public class Minutes : ValueOf<double, Minutes>
{
	public Minutes() { }

	[Newtonsoft.Json.JsonConstructor]
	public Minutes(double value) { Value = value; }
	public Minutes(long value) { Value = value; }

	public static implicit operator Minutes(double value) { return new Minutes(value); }
	public static implicit operator double(Minutes value) { return value.Value; }

	public static implicit operator Minutes(long value) { return new Minutes(value); }
	public static implicit operator long(Minutes value) { return (long)value.Value; }

	public static implicit operator Minutes(string value) { return new Minutes(double.Parse(value, CultureInfo.InvariantCulture)); }
	public static implicit operator string(Minutes value) { return value.Value.ToString(CultureInfo.InvariantCulture); }

	public static implicit operator TimeSpan(Minutes value) { return TimeSpan.FromMinutes(value.Value); }
	/// <summary>
	/// TotalMinutes is fractional, so a 90-second span gives 1.5.
	/// </summary>
	public static implicit operator Minutes(TimeSpan value) { return new Minutes(value.TotalMinutes); }
}

/// <summary>
/// Stores seconds; conversion to and from Milliseconds is defined by the operators on Milliseconds.
/// </summary>
public class Seconds : ValueOf<double, Seconds>
{
	public Seconds() { }

	[Newtonsoft.Json.JsonConstructor]
	public Seconds(double value) { Value = value; }
	public Seconds(long value) { Value = value; }

	public static implicit operator Seconds(double value) { return new Seconds(value); }
	public static implicit operator double(Seconds value) { return value.Value; }

	public static implicit operator Seconds(long value) { return new Seconds(value); }
	/// <summary>
	/// Truncates toward zero, so 2.7 s becomes 2 and -2.7 s becomes -2.
	/// </summary>
	public static implicit operator long(Seconds value) { return (long)value.Value; }

	public static implicit operator Seconds(string value) { return new Seconds(double.Parse(value, CultureInfo.InvariantCulture)); }
	public static implicit operator string(Seconds value) { return value.Value.ToString(CultureInfo.InvariantCulture); }

	public static implicit operator TimeSpan(Seconds value) { return TimeSpan.FromSeconds(value.Value); }
	/// <summary>
	/// TotalSeconds keeps fractions, so a 250 ms span gives 0.25.
	/// </summary>
	public static implicit operator Seconds(TimeSpan value) { return new Seconds(value.TotalSeconds); }
}
