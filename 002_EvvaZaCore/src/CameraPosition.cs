using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a camera position on a floor in the building map system
    /// </summary>
    public class CameraPosition : INotifyPropertyChanged, IHasIdentifier
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public Guid Identifier
        {
            get => _identifier;
            set
            {
                _identifier = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ID of the floor this camera is placed on
        /// </summary>
        public Guid FloorId
        {
            get => _floorId;
            set
            {
                _floorId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ID of the linked camera device (can be null for unlinked cameras)
        /// </summary>
        public Guid? DeviceId
        {
            get => _deviceId;
            set
            {
                _deviceId = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsLinkedToDevice));
            }
        }

        /// <summary>
        /// X coordinate on the floor map (0-based from left)
        /// </summary>
        public double X
        {
            get => _x;
            set
            {
                // NaN and infinities become 0 so a bad value cannot push the marker to an
                // undrawable position.
                _x = double.IsNaN(value) || double.IsInfinity(value) ? 0 : value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Y coordinate on the floor map (0-based from top)
        /// </summary>
        public double Y
        {
            get => _y;
            set
            {
                _y = double.IsNaN(value) || double.IsInfinity(value) ? 0 : value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Rotation angle in degrees (0-360)
        /// </summary>
        public double Rotation
        {
            get => _rotation;
            set
            {
                // C# remainder keeps the sign of the value, hence the correction below. For
                // example, -90 becomes 270, and 725 becomes 5. A NaN input stays NaN because the
                // comparison with 0 is false.
                _rotation = value % 360;
                if (_rotation < 0) _rotation += 360;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Size of the icon. Always coerced to at least 128.
        /// </summary>
        public double IconSize
        {
            get => _iconSize;
            set
            {
                // Math.Max returns NaN for a NaN input, so NaN is not raised to 128.
                _iconSize = Math.Max(128, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Custom label for this camera position
        /// </summary>
        public string? CustomLabel
        {
            get => _customLabel;
            set
            {
                _customLabel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Status of this camera position
        /// </summary>
        public CameraPositionStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Timestamp when this position was created
        /// </summary>
        public DateTime CreatedAt
        {
            get => _createdAt;
            set
            {
                _createdAt = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Timestamp when this position was last modified
        /// </summary>
        public DateTime ModifiedAt
        {
            get => _modifiedAt;
            set
            {
                _modifiedAt = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Whether the marker position is locked from editing
        /// </summary>
        public bool IsLocked
        {
            get => _isLocked;
            set
            {
                _isLocked = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Type of icon to display on the map
        /// </summary>
        public CameraIconType IconType
        {
            get => _iconType;
            set
            {
                _iconType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Background color of the icon (color name or hex code, e.g., "Red", "#FF6961")
        /// </summary>
        public string? BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Whether the camera view cone is visible
        /// </summary>
        public bool IsCameraViewVisible
        {
            get => _isCameraViewVisible;
            set
            {
                _isCameraViewVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Field-of-view angle of the camera view cone in degrees (0-360)
        /// </summary>
        public double CameraViewAngleDegrees
        {
            get => _cameraViewAngleDegrees;
            set
            {
                // Math.Clamp passes NaN through unchanged; finite values are forced into 0..360.
                _cameraViewAngleDegrees = Math.Clamp(value, 0, 360);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// How far the camera view cone reaches
        /// </summary>
        public double CameraViewRange
        {
            get => _cameraViewRange;
            set
            {
                // Negative ranges become 0.
                _cameraViewRange = Math.Max(0, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates whether this position has a linked camera device
        /// </summary>
        public bool IsLinkedToDevice => DeviceId != null;

        private Guid _identifier = Guid.NewGuid();
        private Guid _floorId;
        private Guid? _deviceId;
        private double _x;
        private double _y;
        private double _rotation;
        private string? _customLabel;
        private CameraPositionStatus _status;
        private DateTime _createdAt = DateTime.Now;
        private DateTime _modifiedAt = DateTime.Now;
        private double _iconSize = 128;
        private bool _isLocked;
        private CameraIconType _iconType;
        private string? _backgroundColor = "#FF6961";
        private bool _isCameraViewVisible;
        private double _cameraViewAngleDegrees = 60; // Default to 60 degrees
        private double _cameraViewRange = 300;

        /// <summary>
        /// Setting the properties here raises PropertyChanged, but no handler can be attached yet.
        /// </summary>
        public CameraPosition()
        {
            Identifier = Guid.NewGuid();
            CreatedAt = DateTime.Now;
            ModifiedAt = DateTime.Now;
        }

        /// <summary>
        /// Coordinates go through the X and Y setters, so NaN or infinite inputs are stored as 0.
        /// </summary>
        public CameraPosition(Guid floorId, double x, double y) : this()
        {
            FloorId = floorId;
            X = x;
            Y = y;
        }
    }
}
