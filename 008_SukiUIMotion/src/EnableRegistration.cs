using Avalonia;

namespace SukiUI.Motion;

/// <summary>
/// Wires a behavior class to its <c>Enable</c> attached property pair: <c>Enable</c> set to true
/// attaches the behavior, any other value disposes what was attached.
/// </summary>
internal static class EnableRegistration
{
    public static AttachedProperty<bool> Register<TBehavior, THost>()
        where TBehavior : MotionBehavior, new()
        where THost : AvaloniaObject
    {
        // One behavior object serves every element, so its definition is built once for all of
        // them.
        var behavior = new TBehavior();

        var enable = AvaloniaProperty.RegisterAttached<TBehavior, THost, bool>(
            "Enable", defaultValue: false, inherits: false);
        var handle = AvaloniaProperty.RegisterAttached<TBehavior, THost, IDisposable?>(
            "EnableHandle", defaultValue: null, inherits: false);

        // The handle property keeps each element's running instance so a later change can dispose
        // it.
        enable.Changed.AddClassHandler<AvaloniaObject>((element, e) =>
        {
            // Anything but true detaches.
            if (e.NewValue is not true)
            {
                // Disposed before clearing, so the instance's disabled triggers still play.
                element.GetValue(handle)?.Dispose();
                element.SetValue(handle, null);
                return;
            }

            // Already attached: keep the running instance.
            if (element.GetValue(handle) is not null)
                return;

            // Attach may return null for an element of the wrong type; the handle then stays null
            // and a later true tries again.
            element.SetValue(handle, behavior.Attach(element));
        });

        return enable;
    }
}
