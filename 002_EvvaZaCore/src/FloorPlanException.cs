/*
 * Exception that carries a FloorPlanErrorType with the message, so callers can branch on the
 * failure category.
 */
using System;

namespace EvvaZa.Core;

public class FloorPlanException : Exception
{
    public FloorPlanErrorType ErrorType { get; }

    public FloorPlanException(FloorPlanErrorType errorType, string message) : base(message)
    {
        ErrorType = errorType;
    }

    public FloorPlanException(FloorPlanErrorType errorType, string message, Exception innerException) : base(message, innerException)
    {
        ErrorType = errorType;
    }
}
