/*
 * Keeps a user-chosen order of player storages, stored as a comma-separated Guid list in the INI
 * configuration taken from GlobalShelf. Normalizing puts the stored identifiers that are still
 * present first, then new ones in their input order. Each move swaps two neighbours and saves the
 * whole normalized list, which also drops identifiers that no longer exist. With no configuration
 * on the shelf, the stored order is empty and saving does nothing.
 */
namespace EvvaZa.Core;

public static class PlayerStorageOrderHelper
{
    public static List<Guid> GetNormalizedOrder(IEnumerable<Guid> currentIdentifiers)
    {
        var orderedIdentifiers = currentIdentifiers.Distinct().ToList();
        var availableIdentifiers = orderedIdentifiers.ToHashSet();
        var storedOrder = GetStoredOrder();

        var normalizedOrder = new List<Guid>(orderedIdentifiers.Count);

        // Example: stored "B,X,A" and current [A,B,C]. X is skipped because it is not present, so
        // the list becomes B, A, and the next loop appends C, giving [B,A,C].
        foreach (var identifier in storedOrder)
        {
            if (!availableIdentifiers.Contains(identifier) || normalizedOrder.Contains(identifier))
            {
                continue;
            }

            normalizedOrder.Add(identifier);
        }

        foreach (var identifier in orderedIdentifiers)
        {
            if (!normalizedOrder.Contains(identifier))
            {
                normalizedOrder.Add(identifier);
            }
        }

        return normalizedOrder;
    }

    public static List<T> OrderItems<T>(
        IEnumerable<T> items,
        Func<T, Guid> identifierSelector)
    {
        var itemsList = items.ToList();
        var normalizedOrder = GetNormalizedOrder(itemsList.Select(identifierSelector));
        // Items must have distinct identifiers; a duplicate makes ToDictionary throw.
        var itemByIdentifier = itemsList.ToDictionary(identifierSelector);

        return normalizedOrder
            .Where(itemByIdentifier.ContainsKey)
            .Select(identifier => itemByIdentifier[identifier])
            .ToList();
    }

    public static bool TryMoveUp(Guid storageIdentifier, IEnumerable<Guid> currentIdentifiers)
    {
        var orderedIdentifiers = GetNormalizedOrder(currentIdentifiers);
        var currentIndex = orderedIdentifiers.IndexOf(storageIdentifier);

        // An identifier that is missing (-1) or already first (0) returns false and saves nothing.
        if (currentIndex <= 0)
        {
            return false;
        }

        (orderedIdentifiers[currentIndex - 1], orderedIdentifiers[currentIndex]) = (orderedIdentifiers[currentIndex], orderedIdentifiers[currentIndex - 1]);
        SaveOrder(orderedIdentifiers);
        return true;
    }

    public static bool TryMoveDown(Guid storageIdentifier, IEnumerable<Guid> currentIdentifiers)
    {
        var orderedIdentifiers = GetNormalizedOrder(currentIdentifiers);
        var currentIndex = orderedIdentifiers.IndexOf(storageIdentifier);

        // An identifier that is missing or already last returns false and saves nothing.
        if (currentIndex < 0 || currentIndex >= orderedIdentifiers.Count - 1)
        {
            return false;
        }

        (orderedIdentifiers[currentIndex + 1], orderedIdentifiers[currentIndex]) = (orderedIdentifiers[currentIndex], orderedIdentifiers[currentIndex + 1]);
        SaveOrder(orderedIdentifiers);
        return true;
    }

    private static List<Guid> GetStoredOrder()
    {
        if (!GlobalShelf.TryGetFromShelf<IIniConfiguration>(out var configuration) || configuration is null)
        {
            return [];
        }

        // Entries that are blank, unparseable or Guid.Empty are dropped, and repeated entries are
        // kept only at their first position.
        return (configuration.PlayerStorageOrderIdentifiers ?? string.Empty)
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(value => Guid.TryParse(value, out var identifier) ? identifier : Guid.Empty)
            .Where(identifier => identifier != Guid.Empty)
            .Distinct()
            .ToList();
    }

    private static void SaveOrder(IEnumerable<Guid> orderedIdentifiers)
    {
        if (!GlobalShelf.TryGetFromShelf<IIniConfiguration>(out var configuration) || configuration is null)
        {
            return;
        }

        configuration.PlayerStorageOrderIdentifiers = string.Join(",", orderedIdentifiers.Distinct());
    }
}
