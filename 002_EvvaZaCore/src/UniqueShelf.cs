/*
 * Shelf variant in which adding a second object for the same type throws InvalidOperationException
 * instead of returning false, while AddOrUpdateShelf still replaces entries.
 */
using System;

namespace EvvaZa.Core
{
    public class UniqueShelf : Shelf
    {
        public override bool AddToShelf(Type type, object value)
        {
            // The check and the base TryAdd are separate steps, so an add from another thread in
            // between makes the base call return false rather than throw.
            if (shelf.ContainsKey(type))
            {
                throw new InvalidOperationException("An object of type " + type.FullName + " already exists in the Shelf.");
            }
            return base.AddToShelf(type, value);
        }

        public override bool AddToShelf<T>(object value)
        {
            if (shelf.ContainsKey(typeof(T)))
            {
                throw new InvalidOperationException("An object of type " + typeof(T).FullName + " already exists in the Shelf.");
            }
            return base.AddToShelf<T>(value);
        }

        /// <summary>
        /// Only forwards to the base, so updates keep their replace-on-duplicate behavior.
        /// </summary>
        public override void AddOrUpdateShelf<T>(object value)
        {
            base.AddOrUpdateShelf<T>(value);
        }
    }
}
