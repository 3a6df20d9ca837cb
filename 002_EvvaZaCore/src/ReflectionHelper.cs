/*
 * Finds and instantiates concrete classes by reflection, and filters a type's public properties by
 * generic type definition and attribute. It also resolves a property's display text from
 * DisplayAttribute, falling back to the property name. Every instantiating method needs a public
 * parameterless constructor on each matching class.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace EvvaZa.Core
{
    public class ReflectionHelper
    {
        public static IEnumerable<T> GetAllImplementationsOfT<T>()
        {
            // The assembly searched is the one containing this code, not the caller's.
            return GetAllImplementationsOfT<T>(Assembly.GetExecutingAssembly());
        }

        public static IEnumerable<T> GetAllImplementationsOfT<T>(Assembly assembly)
        {
            var interfaceType = typeof(T);
            // The whole method is an iterator, so this scan and every CreateInstance call run only
            // when the result is enumerated, and enumerating twice creates fresh instances.
            var implementations = assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && interfaceType.IsAssignableFrom(t))
                .ToList();

            foreach (var impl in implementations)
            {
                var instance = Activator.CreateInstance(impl);
                if (instance != null) yield return (T)instance;
            }
        }

        public static object? GetImplementationsOfType(Type type)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var implementations = new List<object>();

            // Every matching class is instantiated, even though only the first instance is
            // returned.
            foreach (var t in assembly.GetTypes())
            {
                if (t.IsClass && !t.IsAbstract && type.IsAssignableFrom(t))
                {
                    var instance = Activator.CreateInstance(t);
                    if (instance != null) implementations.Add(instance);
                }
            }

            // When no class matches, the result is null rather than an exception.
            if (implementations.Count == 0) return null;

            return implementations[0];
        }

        public static List<PropertyInfo> GetProperties(Type targetType, Type? propertyType = null, Type? requiredAttributeType = null)
        {
            var properties = new List<PropertyInfo>();

            foreach (var propInfo in targetType.GetProperties())
            {
                // Filter by type if specified
                if (propertyType != null)
                {
                    // propertyType is compared with the generic type definition, so pass an open
                    // type such as typeof(List<>), which matches a List<string> property; a
                    // non-generic property never matches, and a closed type such as
                    // typeof(List<string>) matches nothing.
                    if (propInfo.PropertyType.IsGenericType && propInfo.PropertyType.GetGenericTypeDefinition() == propertyType)
                    {
                        // Check if the required attribute is present, if requested
                        if (requiredAttributeType == null)
                        {
                            properties.Add(propInfo);
                        }
                        else if (propInfo.GetCustomAttribute(requiredAttributeType) != null)
                        {
                            properties.Add(propInfo);
                        }
                    }
                }
                else
                {
                    // Include the property if no type filter is specified
                    // Check if the required attribute is present, if requested
                    if (requiredAttributeType == null)
                    {
                        // With neither filter, every public property of targetType is returned.
                        properties.Add(propInfo);
                    }
                    else if (propInfo.GetCustomAttribute(requiredAttributeType) != null)
                    {
                        properties.Add(propInfo);
                    }
                }
            }

            return properties;
        }

        /// <summary>
        /// Subtracts the attributed properties from all properties by name; when
        /// forbiddenAttributeType is null, both lists hold the same properties, so the result is
        /// empty.
        /// </summary>
        public static List<PropertyInfo> GetPropertiesWithoutAttribute(
            Type targetType,
            Type? propertyType = null,
            Type? forbiddenAttributeType = null)
        {
            // Get all properties without the requiredAttributeType
            var allProperties = GetProperties(targetType, propertyType);

            // Get properties that contain the forbidden attribute
            var propertiesWithAttribute = GetProperties(targetType, propertyType, forbiddenAttributeType);

            // Find a properties in allProperties that do not exist in propertiesWithAttribute
            return allProperties
                .Where(property => !propertiesWithAttribute
                    .Any(propertyWithAttribute => propertyWithAttribute.Name == property.Name))
                .ToList();
        }

        public static string GetPropertyDisplayName(PropertyInfo propertyInfo)
        {
            // Try to get the DisplayAttribute
            var displayAttr = propertyInfo.GetCustomAttribute<DisplayAttribute>();
            var displayName = string.Empty;

            if (displayAttr != null)
            {
                // With a ResourceType, GetName treats Name as a resource key and returns the
                // looked-up text instead of the literal value.
                if (displayAttr.ResourceType != null)
                {
                    // Use DisplayAttribute.GetName(), which handles resource keys
                    displayName = displayAttr.GetName() ?? string.Empty;
                }
                else
                {
                    displayName = displayAttr.Name ?? string.Empty; // Fallback to Name
                }
            }

            // Fallback to property name if DisplayAttribute is absent or Name is null
            if (string.IsNullOrWhiteSpace(displayName))
            {
                // A blank Name or GetName result also falls back here, not only a missing
                // attribute.
                displayName = propertyInfo.Name;
            }

            return displayName;
        }
    }
}
