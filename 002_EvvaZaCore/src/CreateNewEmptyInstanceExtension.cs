using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace EvvaZa.Core
{
    /// <summary>
    /// Shallow, reflection-based copy helpers. Reference-typed property values are shared with the
    /// source, not duplicated.
    /// </summary>
    public static class CreateNewEmptyInstanceExtension
    {
        /// <summary>
        /// Creates a new instance of the same type as the given object
        /// by calling its parameterless constructor and copies the values of all
        /// public readable and writable instance properties from the source object.
        /// 
        /// When the type lacks a parameterless constructor an
        /// <see cref="InvalidOperationException"/> is thrown.
        /// </summary>
        /// <typeparam name="T">The type of object for which the clone should be created</typeparam>
        /// <param name="source">
        /// The object being cloned
        /// </param>
        /// <returns>A new instance holding the public property values of the object being cloned.</returns>
        public static T CreateNewEmptyInstance<T>(this T source)
            where T : class
        {
            // Takes the static type T, not the runtime type. Passing a derived object as its base
            // type produces a base instance, and only the base properties are copied.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Manufacture the return instance
            Type sourceType = typeof(T);

            // If the type doesn't have a default constructor
            // it can not be instantiated
            if (sourceType.GetConstructor(Type.EmptyTypes) == null)
            {
                throw new InvalidOperationException(
                    "The type '" + sourceType.FullName +
                    "' does not have a parameterless constructor.");
            }


            object newInstance = Activator.CreateInstance(sourceType);

            // Special case to ensure that a faked default constructor
            // that returns null does not slip through
            if (newInstance == null)
            {
                throw new NullReferenceException();
            }
            
            T targetTypeInstance = (T)newInstance;

            // Copy all the public properties
            PropertyInfo[] sourceProperties = sourceType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // Read-only and write-only properties are skipped. Fields, including backing fields of
            // get-only properties, keep their constructor defaults.
            foreach (PropertyInfo sourceProperty in sourceProperties)
            {
                if (sourceProperty.CanRead && sourceProperty.CanWrite)
                {
                    // This runs the source's getters and the target's setters, so an exception in
                    // either one propagates and leaves the target partly filled.
                    object propertyValue = sourceProperty.GetValue(source);
                    sourceProperty.SetValue(targetTypeInstance, propertyValue);
                }
            }

            return targetTypeInstance;
        }

        /// <summary>
        /// Creates an instance of the given type rather than the source's type. The source must be
        /// an instance of that type, or reflection rejects the GetValue call.
        /// </summary>
        public static object CreateNewEmptyInstance(this object source, Type type)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (type.GetConstructor(Type.EmptyTypes) == null)
            {
                throw new InvalidOperationException(
                    "The type '" + type.FullName +
                    "' does not have a parameterless constructor.");
            }

            object newInstance = Activator.CreateInstance(type);

            // Special case to ensure that a faked default constructor
            // that returns null does not slip through
            if (newInstance == null)
            {
                throw new NullReferenceException();
            }

            // Copy all the public properties
            PropertyInfo[] sourceProperties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo sourceProperty in sourceProperties)
            {
                if (sourceProperty.CanRead && sourceProperty.CanWrite)
                {
                    object propertyValue = sourceProperty.GetValue(source);
                    sourceProperty.SetValue(newInstance, propertyValue);
                }
            }

            return newInstance;
        }
    }
}
