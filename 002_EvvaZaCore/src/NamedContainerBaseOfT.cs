/*
 * Wraps one enum value of type T in a container whose display name comes from the derived class's
 * resources, falling back to the enum member name. Equality and hashing follow the wrapped value.
 * Implicit conversions work in both directions, and the one from T finds a concrete subclass
 * through NamedContainerBase.GetNamedContainerInstance.
 */
using System.ComponentModel;

namespace EvvaZa.Core
{
    /// <summary>
    /// Abstract base class for named containers that provide embedded enum values and their names.
    /// Intended to be implemented by derived classes for specific enums.
    /// </summary>
    /// <typeparam name="T">An enum type that this container holds.</typeparam>
    public abstract class NamedContainerBase<T> : NamedContainerBase
    {
        public T EmbeddedEnum { get; protected set; }

        public string Name { get { return ToString(); } }

        protected abstract string GetNameFromResources();

        protected NamedContainerBase(T value)
        {
            EmbeddedEnum = value;
        }

        public override string ToString()
        {
            var nameFromResources = GetNameFromResources();
            // A null, empty or whitespace-only resource name counts as missing and falls through
            // to the enum member name.
            if (!string.IsNullOrWhiteSpace(nameFromResources))
            {
                return nameFromResources;
            }

            return GetDefaultName();
        }

        protected string GetDefaultName()
        {
            if (EmbeddedEnum == null) { throw CustomNullReferenceException.Create("EmbeddedEnum", "GetDefaultName"); }
            // Enum.GetName returns null for a value with no named member, such as (T)99 on an enum
            // without 99 or a combination of flags, so such values throw here.
            return Enum.GetName(typeof(T), EmbeddedEnum) ?? throw CustomNullReferenceException.Create("Enum.GetName()", "GetDefaultName");
        }

        public string GetEnumDescription()
        {
            if (EmbeddedEnum == null) { throw CustomNullReferenceException.Create("GetEnumDescription", "GetEnumDescription"); }
            var enumToString = EmbeddedEnum.ToString();
            // Looks up the field named by the value's text and reads its DescriptionAttribute;
            // with no matching field or no attribute, the plain ToString text is returned instead.
            var attribute = (enumToString != null ? EmbeddedEnum.GetType().GetField(enumToString) : null)?.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (attribute != null && attribute.Any())
            {
                return attribute.First().Description;
            }

            return enumToString ?? throw CustomNullReferenceException.Create("enumToString", "GetEnumDescription");
        }

        public override bool Equals(object? obj)
        {
            // Instances of any NamedContainerBase<T> subclass compare equal when they hold the
            // same wrapped value, and a null wrapped value on the other side never compares equal.
            if (obj is not NamedContainerBase<T> other || other.EmbeddedEnum == null) return false;
            return other.EmbeddedEnum.Equals(EmbeddedEnum);
        }

        public override int GetHashCode()
        {
            if (EmbeddedEnum == null) { throw CustomNullReferenceException.Create("EmbeddedEnum", "GetHashCode"); }
            return EmbeddedEnum.GetHashCode();
        }

        // Implicit conversion to T
        public static implicit operator T(NamedContainerBase<T> namedContainerBase)
        {
            return namedContainerBase.EmbeddedEnum;
        }

        // Implicit conversion from T to NamedContainerBase<T>
        public static implicit operator NamedContainerBase<T>(T value)
        {
            // Using reflection to create an instance of the appropriate NamedContainerBase<T> subclass
            return NamedContainerBase.GetNamedContainerInstance(typeof(T), value) as NamedContainerBase<T> ?? throw CustomNullReferenceException.Create("NamedContainerBase", "op_Implicit");
        }
    }
}
