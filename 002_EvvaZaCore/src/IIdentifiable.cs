namespace EvvaZa.Core;

/// <summary>
/// Something found again by its Identifier, e.g. through Configuration.GetHierarchyNodeByIdentifier.
/// </summary>
public interface IIdentifiable : IHasIdentifier
{
}
