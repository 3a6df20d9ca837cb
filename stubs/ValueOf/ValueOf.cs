// Stand-in, not part of the program: a small replacement for the ValueOf package (not served by
// NuGet here), with the members the core calls: Value, From, TryFrom, the Validate hook, equality
// by value and ToString of the value.
using System.Collections.Generic;

namespace ValueOf;

public class ValueOf<TValue, TThis> where TThis : ValueOf<TValue, TThis>, new()
{
    public TValue Value { get; protected set; }

    public static TThis From(TValue item)
    {
        var x = new TThis { Value = item };
        x.Validate();
        return x;
    }

    public static bool TryFrom(TValue item, out TThis thisValue)
    {
        var x = new TThis { Value = item };
        thisValue = x.TryValidate() ? x : null;
        return thisValue != null;
    }

    protected virtual void Validate() { }

    protected virtual bool TryValidate() => true;

    protected virtual bool Equals(ValueOf<TValue, TThis> other) =>
        EqualityComparer<TValue>.Default.Equals(Value, other.Value);

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        return obj.GetType() == GetType() && Equals((ValueOf<TValue, TThis>)obj);
    }

    public override int GetHashCode() => EqualityComparer<TValue>.Default.GetHashCode(Value);

    public static bool operator ==(ValueOf<TValue, TThis> a, ValueOf<TValue, TThis> b)
    {
        if (a is null && b is null) return true;
        if (a is null || b is null) return false;
        return a.Equals(b);
    }

    public static bool operator !=(ValueOf<TValue, TThis> a, ValueOf<TValue, TThis> b) => !(a == b);

    public override string ToString() => Value?.ToString();
}
