/*
 * Immutable display name and email of the signed-in Dropbox account.
 */
namespace EvvaZa.Core;

public sealed class DropboxAccountInfo
{
    public required string DisplayName { get; init; }
    public required string Email { get; init; }
}
