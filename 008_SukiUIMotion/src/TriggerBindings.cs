/*
 * Two internal contracts: binding track sources and simulating a routed event.
 */
using Avalonia;
using Avalonia.Interactivity;

namespace SukiUI.Motion;

internal interface IDriveSources
{
    void Bind(Track[] sources);
}

internal interface IBehaviorInstance
{
    void Simulate(RoutedEvent routedEvent);
}
