/*
 * Declares an async store that takes a nonce, its count and its expiry, and answers with a bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SharpOnvifCommon.Security
{
	public interface INonceReplayStore
	{
		Task<bool> TryUseNonceAsync( string nonce, int nonceCount, System.DateTimeOffset expiresAt, CancellationToken cancellationToken );
	}
}
