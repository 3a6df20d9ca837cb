namespace SukiUI.Motion;

/// <summary>
/// A damped spring: <see cref="Omega"/> is its natural angular frequency (rad/s) and
/// <see cref="Decay"/> the rate (1/s) at which its motion dies away. Decay equal to omega is
/// critically damped, below it the spring overshoots, above it the spring creeps in.
/// </summary>
public readonly struct Spring
{
    /// <summary>Critically damped: lands in about half a second without overshoot.</summary>
    public static readonly Spring Smooth = new(20, 20);

    public Spring(double omega, double decay)
    {
        Omega = omega;
        Decay = decay;
    }

    public double Omega { get; }

    public double Decay { get; }

    /// <summary>A spring with no stiffness or no decay (default(Spring) among them) never settles.</summary>
    public bool IsValid => Omega > 0 && Decay > 0;
}
