/*
 * Keeps the rotation applied to camera images in 90-degree clockwise steps. The value is held as a
 * container carrying a localized name and serialized as the bare enum. Writes through Rotation or
 * SerializedRotation both pass through the Rotation setter. That setter stores the value,
 * announces both names and then raises SettingsHaveBeenChanged.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class CameraImageSettingRotation : ICameraImageSetting, INotifyPropertyChanged
{
    /// <summary>
    /// Offers the four choices as new containers on every enumeration, ordered from none to 270
    /// degrees.
    /// </summary>
    [JsonIgnore]
    public static IEnumerable<RotationTypeNamedContainer> RotationTypeValues
    {
        get
        {
            yield return new RotationTypeNamedContainer(RotationType.None);
            yield return new RotationTypeNamedContainer(RotationType.Rotate90Clockwise);
            yield return new RotationTypeNamedContainer(RotationType.Rotate180Clockwise);
            yield return new RotationTypeNamedContainer(RotationType.Rotate270Clockwise);
        }
    }

    [JsonIgnore]
    public string Name => Resources.Rotation;

    public event EventHandler? SettingsHaveBeenChanged;

    [JsonIgnore]
    private RotationTypeNamedContainer? rotation;

    [JsonIgnore]
    public RotationTypeNamedContainer Rotation
    {
        // Reads as None while nothing has been assigned, with a new container built per read.
        get => rotation ?? new RotationTypeNamedContainer(RotationType.None);
        set
        {
            // No event fires when == considers the incoming container the same as the stored one.
            if (rotation == value)
            {
                return;
            }

            rotation = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Rotation)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SerializedRotation)));
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// JSON key "Rotation". Loading assigns through the Rotation setter, so listeners are notified
    /// during deserialization too.
    /// </summary>
    [JsonProperty("Rotation")]
    public RotationType SerializedRotation
    {
        get => Rotation.EmbeddedEnum;
        set => Rotation = new RotationTypeNamedContainer(value);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public enum RotationType
    {
        None,
        Rotate90Clockwise,
        Rotate180Clockwise,
        Rotate270Clockwise
    }

    public class RotationTypeNamedContainer(RotationType e) : NamedContainerBase<RotationType>(e)
    {
        /// <summary>
        /// Maps each enum member to its resource label. Values outside the four members throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected override string GetNameFromResources()
        {
            return EmbeddedEnum switch
            {
                RotationType.None => Resources.Rotation_deactivated,
                RotationType.Rotate90Clockwise => Resources.Rotation_90_clockwise,
                RotationType.Rotate180Clockwise => Resources.Rotation_180_clockwise,
                RotationType.Rotate270Clockwise => Resources.Rotation_270_clockwise,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
