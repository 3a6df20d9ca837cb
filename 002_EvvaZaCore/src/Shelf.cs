/*
 * Holds at most one object per Type in a ConcurrentDictionary, keyed either by the generic
 * argument or by the Type passed in. The Add methods keep an existing entry and return false, and
 * AddOrUpdateShelf overwrites it. The three getters differ only in how they report a missing or
 * null entry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace EvvaZa.Core
{
    public class Shelf
    {
        protected ConcurrentDictionary<Type, object> shelf = new();
        
        public virtual bool AddToShelf(Type type, object value)
        {
            return shelf.TryAdd(type, value);
        }

        public virtual bool AddToShelf<T>(object value)
        {
            return shelf.TryAdd(typeof(T), value);
        }

        public virtual void AddOrUpdateShelf<T>(object value)
        {
            shelf.AddOrUpdate(typeof(T), value, (key, oldValue) => value);
        }

        /// <summary>
        /// Both a missing key and a stored null call Debugger.Break and then throw
        /// InvalidOperationException with the type's full name.
        /// </summary>
        public T GetFromShelf<T>()
        {
            var type = typeof(T);
            shelf.TryGetValue(type, out var value);
            if (value == null)
            {
                Debugger.Break();
                throw new InvalidOperationException(typeof(T).FullName);
            }
            // The cast throws InvalidCastException if the object stored under T's key is not a T,
            // which the Type-based AddToShelf does not check.
            return (T)value;
        }

        public T TryGetFromShelf<T>()
        {
            var type = typeof(T);
            shelf.TryGetValue(type, out var value);
            // A missing entry gives null for reference types, but for a value type the cast of
            // null throws NullReferenceException.
            return (T)value;
        }

        public bool TryGetFromShelf<T>(out T value)
        {
            var type = typeof(T);
            shelf.TryGetValue(type, out var objectValue);
            value = (T)objectValue;
            // Returns false when the entry is missing or null.
            return value != null;
        }

        public bool RemoveFromShelf(Type type)
        {
            return shelf.Remove(type, out _);
        }
    }
}
