/*
 * Holds small nested result types for PTZ calls: a majority-vote tally with its collected
 * exceptions, and the pan, tilt and zoom parts of a relative move.
 */
namespace EvvaZa.Core;

public partial class OnvifService : IOnvifService, INetworkProtocolDiscoveryService, IDisposable
{
    private sealed partial record MajorityVoteResult
    {
        public int Failures { get; init; }
        public int Responded { get; init; }
        public bool MajoritySaysYes { get; init; }
        /// <summary>
        /// Starts as an empty list, so it is not null unless an initializer sets it so.
        /// </summary>
        public List<Exception> Exceptions { get; init; } = new();

        /// <summary>
        /// The order of the out parameters fixes the tuple positions, as in var (ok, failed,
        /// responded, yes, errors) = result.
        /// </summary>
        public void Deconstruct(
            out int successes,
            out int failures,
            out int responded,
            out bool majoritySaysYes,
            out List<Exception> exceptions
        )
        {
            successes = Successes;
            failures = Failures;
            responded = Responded;
            majoritySaysYes = MajoritySaysYes;
            exceptions = Exceptions;
        }
    }

    internal readonly record struct RelativeMoveDirectionComponents(
        bool IsSupported,
        float Pan,
        float Tilt,
        float Zoom
    );
}
