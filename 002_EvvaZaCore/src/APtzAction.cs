/*
 * Common base for PTZ actions. Each instance carries a Guid identity. The public ExecuteAsync
 * rejects a null controller before handing off to the subclass's ExecuteCoreAsync, so subclass
 * implementations never receive a null controller.
 */
using System.Globalization;

namespace EvvaZa.Core;

/// <summary> Base type for PTZ actions that can participate in automation sequences.</summary>
public abstract class APtzAction : IPtzAction
{
    protected APtzAction()
    {
        Identifier = Guid.NewGuid();
    }

    /// <summary>
    /// Lets a subclass supply the identity itself, as the private constructors used by each
    /// subclass's Duplicate do.
    /// </summary>
    protected APtzAction(Guid identifier)
    {
        Identifier = identifier;
    }

    public Guid Identifier { get; protected set; }

    public abstract string DisplayName { get; }

    public async Task ExecuteAsync(IPtzController controller, CancellationToken cancellationToken)
    {
        if (controller == null)
        {
            throw new ArgumentNullException(nameof(controller));
        }

        await ExecuteCoreAsync(controller, cancellationToken).ConfigureAwait(false);
    }

    protected abstract Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken);

    public abstract IPtzAction Duplicate();

    /// <summary>
    /// Falls back to DisplayName for actions that do not override this with richer text.
    /// </summary>
    public virtual string Describe(CultureInfo culture)
    {
        return DisplayName;
    }
}
