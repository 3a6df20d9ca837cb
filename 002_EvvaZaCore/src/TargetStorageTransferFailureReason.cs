namespace EvvaZa.Core;

/// <summary>
/// Why a transfer to a target storage failed; shown as TransferFailureReasonTimeout or
/// TransferFailureReasonError.
/// </summary>
public enum TargetStorageTransferFailureReason
{
    Error,
    Timeout,
}
