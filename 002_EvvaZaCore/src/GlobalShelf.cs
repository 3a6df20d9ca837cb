/*
 * Process-wide front end to one UniqueShelf, so any code can store and fetch one object per type
 * without passing a shelf around. The Add methods reject null values up front. Duplicate Add calls
 * throw from UniqueShelf instead of returning false, while AddOrUpdateShelf replaces an existing
 * entry. Get and remove calls are forwarded unchanged.
 */
using System;

namespace EvvaZa.Core
{
    public static class GlobalShelf
    {
        /// <summary>
        /// Created once when the class is initialized and never reassigned, so every caller shares
        /// the same store.
        /// </summary>
        private static UniqueShelf instance = new();
        
        public static void AddOrUpdateShelf<T>(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            
            instance.AddOrUpdateShelf<T>(value);
        }
        
        public static bool AddToShelf(Type type, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            
            return instance.AddToShelf(type, value);
        }

        public static bool AddToShelf<T>(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            
            return instance.AddToShelf<T>(value);
        }

        public static T GetFromShelf<T>()
        {
            return instance.GetFromShelf<T>();
        }

        public static bool RemoveFromShelf(Type type)
        {
            return instance.RemoveFromShelf(type);
        }

        public static bool RemoveFromShelf<T>()
        {
            return instance.RemoveFromShelf(typeof(T));
        }

        public static T TryGetFromShelf<T>()
        {
            return instance.TryGetFromShelf<T>();
        }

        public static bool TryGetFromShelf<T>(out T value)
        {
            return instance.TryGetFromShelf(out value);
        }
    }
}
