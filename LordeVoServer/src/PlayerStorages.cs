using EvvaZa.Core;

namespace LordeVo.Server;

/// <summary>
/// The target storages of the configuration in the player's order.
/// </summary>
public static class PlayerStorages
{
    // The core's recording configurations carry no target storages until the storage issue brings them in.
    public static IReadOnlyList<ITargetStorage> All() => [];
}
