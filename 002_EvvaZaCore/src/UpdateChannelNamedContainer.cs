/*
 * Gives each UpdateChannel value a fixed display name through NamedContainerBase.
 */
using System;

namespace EvvaZa.Core;

public class UpdateChannelNamedContainer : NamedContainerBase<UpdateChannel>
{
    public UpdateChannelNamedContainer(UpdateChannel channel) : base(channel)
    {
    }

    protected override string GetNameFromResources()
    {
        // Any enum value other than Release or Test, including a cast integer, throws instead of
        // yielding a name.
        return EmbeddedEnum switch
        {
            UpdateChannel.Release => "Release",
            UpdateChannel.Test => "Test",
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
