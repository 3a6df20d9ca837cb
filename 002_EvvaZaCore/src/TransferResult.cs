/*
 * Internal outcome of a transfer: success, failure, or skipped.
 */
namespace EvvaZa.Core
{
	internal enum TransferResult
	{
		Success = 0,
		Failed = 1,
		Skipped = 2,
	}
}
