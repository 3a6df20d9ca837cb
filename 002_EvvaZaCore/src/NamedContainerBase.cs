using System.Reflection;

namespace EvvaZa.Core
{
    /// <summary>
    /// Non-generic base class for NamedContainerBase implementations.
    /// </summary>
    public abstract class NamedContainerBase
    {
        /// <summary>
        /// Gets an instance of the NamedContainerBase implementation for the specified enum type and value (optional).
        /// </summary>
        /// <param name="enumType">The type of the enum.</param>
        /// <param name="enumValue">The value of the enum (optional).</param>
        /// <returns>An instance of the NamedContainerBase implementation, or null if not found.</returns>
        public static object? GetNamedContainerInstance(Type enumType, object? enumValue = null)
        {
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("The provided type must be an enum.");
            }

            // Boxed enum values report their own enum type, so a value of a different enum, or a
            // plain integer, is rejected here rather than passed to the container constructor.
            if (enumValue != null && enumValue.GetType() != enumType)
            {
                throw new ArgumentException("The provided value is not of the expected enum type.");
            }

            // Only the executing assembly is scanned, and only direct subclasses match: a class
            // that derives from NamedContainerBase<T> through an intermediate class is not found.
            var namedContainerType = Assembly.GetExecutingAssembly()
                .GetTypes()
                .FirstOrDefault(t => t.BaseType != null &&
                                     t.BaseType.IsGenericType &&
                                     t.BaseType.GetGenericTypeDefinition() == typeof(NamedContainerBase<>) &&
                                     t.BaseType.GenericTypeArguments[0] == enumType);

            if (namedContainerType == null)
            {
                // No NamedContainerBase implementation found for this enum type.
                return null;
            }

            // With no value given, the enum default (the member with underlying value 0) is used,
            // even if the enum declares no such member.
            var value = enumValue ?? Activator.CreateInstance(enumType);

            // Create the instance using the enum value
            return Activator.CreateInstance(namedContainerType, value);
        }

        /// <summary>
        /// Checks if a NamedContainerBase implementation exists for the specified enum type.
        /// </summary>
        /// <param name="enumType">The type of the enum.</param>
        /// <returns>True if a NamedContainerBase implementation exists, otherwise false.</returns>
        public static bool HasNamedContainer(Type enumType)
        {
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("The provided type must be an enum.");
            }

            // Uses the same lookup rule as GetNamedContainerInstance, so the two methods agree on
            // which enums have a container.
            var namedContainerType = Assembly.GetExecutingAssembly()
                .GetTypes()
                .FirstOrDefault(t => t.BaseType != null &&
                                     t.BaseType.IsGenericType &&
                                     t.BaseType.GetGenericTypeDefinition() == typeof(NamedContainerBase<>) &&
                                     t.BaseType.GenericTypeArguments[0] == enumType);

            return namedContainerType != null;
        }

        // Parameterless constructor for the derived class
        protected NamedContainerBase()
        {
        }
    }
}
