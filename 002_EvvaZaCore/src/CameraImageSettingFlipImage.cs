/*
 * Stores whether camera images are flipped not at all, horizontally or vertically. The value is
 * held as a container with a localized name for display and exposed as a plain enum for JSON.
 * Writes through either property end in the FlipImage setter. That setter stores the container,
 * announces both property names and then raises SettingsHaveBeenChanged.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class CameraImageSettingFlipImage : ICameraImageSetting, INotifyPropertyChanged
{
    /// <summary>
    /// Builds fresh containers, in enum order, each time it is enumerated.
    /// </summary>
    [JsonIgnore]
    public static IEnumerable<FlipImageTypeNamedContainer> FlipImageTypeValues
    {
        get
        {
            yield return new FlipImageTypeNamedContainer(FlipImageType.None);
            yield return new FlipImageTypeNamedContainer(FlipImageType.FlipHorizontally);
            yield return new FlipImageTypeNamedContainer(FlipImageType.FlipVertically);
        }
    }

    [JsonIgnore]
    public string Name => Resources.Flip_image;

    public event EventHandler? SettingsHaveBeenChanged;

    [JsonIgnore] private FlipImageTypeNamedContainer? flipImage;

    [JsonIgnore]
    public FlipImageTypeNamedContainer FlipImage
    {
        // Unset reads as None, and each such read creates a new container.
        get => flipImage ?? new FlipImageTypeNamedContainer(FlipImageType.None);
        set
        {
            // All events are skipped when == reports the new container equal to the stored one.
            if (flipImage == value)
            {
                return;
            }

            flipImage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FlipImage)));           
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SerializedFlipImage)));
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Persisted under the key "FlipImage". On load the setter wraps the enum and runs the
    /// FlipImage setter, so deserializing also raises the change events.
    /// </summary>
    [JsonProperty("FlipImage")]
    public FlipImageType SerializedFlipImage
    {
        get => FlipImage.EmbeddedEnum;
        set => FlipImage = new FlipImageTypeNamedContainer(value);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public enum FlipImageType
    {
        None,
        FlipHorizontally,
        FlipVertically
    }

    public class FlipImageTypeNamedContainer(FlipImageType e) : NamedContainerBase<FlipImageType>(e)
    {
        /// <summary>
        /// Maps each member to its resource text. A value outside the three members, such as a cast
        /// integer, throws ArgumentOutOfRangeException.
        /// </summary>
        protected override string GetNameFromResources()
        {
            return EmbeddedEnum switch
            {
                FlipImageType.None => Resources.Flip_image_deactivated,
                FlipImageType.FlipHorizontally => Resources.Flip_image_horizontally,
                FlipImageType.FlipVertically => Resources.Flip_image_vertically,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
