using System;
using Avalonia.Interactivity;

namespace SukiUI.Motion;

internal enum RunState
{
    Running,
    Waiting,
    Completed,
    Interrupted
}

/// <summary>
/// A pipeline/chain section that can be validated and attached to a control.
/// </summary>
internal interface ISectionDef
{
    void Validate();
    IDisposable Attach(Interactive control, Func<MotionContext> createContext);
}
