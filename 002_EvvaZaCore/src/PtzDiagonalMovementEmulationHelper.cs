/*
 * Turns a diagonal PTZ direction into a sequence of single-axis steps, so diagonal movement can be
 * emulated by alternating horizontal and vertical moves. TryGetAxisDirections splits a diagonal
 * into its horizontal and vertical parts. ClampMoveCount bounds the step count to the
 * PtzDeviceSettings range and forces it even. BuildAxisStepSequence uses both to interleave the
 * two axes.
 */
namespace EvvaZa.Core;

public static class PtzDiagonalMovementEmulationHelper
{
    public static bool IsDiagonalDirection(PtzDirection direction)
    {
        return direction is PtzDirection.UpLeft
            or PtzDirection.UpRight
            or PtzDirection.DownLeft
            or PtzDirection.DownRight;
    }

    public static bool TryGetAxisDirections(
        PtzDirection direction,
        out PtzDirection horizontalDirection,
        out PtzDirection verticalDirection)
    {
        // Out parameters must be assigned on every path; when the method returns false, these Up
        // values carry no meaning.
        horizontalDirection = PtzDirection.Up;
        verticalDirection = PtzDirection.Up;

        switch (direction)
        {
            case PtzDirection.UpLeft:
                horizontalDirection = PtzDirection.Left;
                verticalDirection = PtzDirection.Up;
                return true;
            case PtzDirection.UpRight:
                horizontalDirection = PtzDirection.Right;
                verticalDirection = PtzDirection.Up;
                return true;
            case PtzDirection.DownLeft:
                horizontalDirection = PtzDirection.Left;
                verticalDirection = PtzDirection.Down;
                return true;
            case PtzDirection.DownRight:
                horizontalDirection = PtzDirection.Right;
                verticalDirection = PtzDirection.Down;
                return true;
            default:
                return false;
        }
    }

    public static int ClampMoveCount(int desiredMoveCount)
    {
        var clamped = Math.Clamp(desiredMoveCount, PtzDeviceSettings.DiagonalEmulationMinimumMoves, PtzDeviceSettings.DiagonalEmulationMaximumMoves);
        // An even count splits equally between the two axes; for example, a clamped 7 becomes 6,
        // giving three horizontal and three vertical steps.
        return clamped % 2 == 0 ? clamped : clamped - 1;
    }

    public static IReadOnlyList<PtzDirection> BuildAxisStepSequence(
        PtzDirection diagonalDirection,
        int desiredMoveCount)
    {
        if (!TryGetAxisDirections(diagonalDirection, out var horizontalDirection, out var verticalDirection))
        {
            // A non-diagonal direction passes through unchanged as a one-step sequence.
            return [diagonalDirection];
        }

        var totalSteps = ClampMoveCount(desiredMoveCount);
        var horizontalStepsRemaining = totalSteps / 2;
        var verticalStepsRemaining = totalSteps / 2;
        var sequence = new List<PtzDirection>(horizontalStepsRemaining + verticalStepsRemaining);
        // Steps alternate starting with horizontal, so UpLeft with 4 steps yields Left, Up, Left,
        // Up.
        var preferHorizontal = true;

        while (horizontalStepsRemaining > 0 || verticalStepsRemaining > 0)
        {
            if (preferHorizontal && horizontalStepsRemaining > 0)
            {
                sequence.Add(horizontalDirection);
                horizontalStepsRemaining--;
            }
            else if (!preferHorizontal && verticalStepsRemaining > 0)
            {
                sequence.Add(verticalDirection);
                verticalStepsRemaining--;
            }
            else if (horizontalStepsRemaining > 0)
            {
                sequence.Add(horizontalDirection);
                horizontalStepsRemaining--;
            }
            else if (verticalStepsRemaining > 0)
            {
                sequence.Add(verticalDirection);
                verticalStepsRemaining--;
            }

            preferHorizontal = !preferHorizontal;
        }

        return sequence;
    }
}
