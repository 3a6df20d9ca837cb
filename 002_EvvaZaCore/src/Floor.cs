/*
 * Floor model that holds a floor's display name, owning building id, floor plan image path and
 * rotation, camera positions, timestamps and a page orientation flag. Every property setter raises
 * PropertyChanged so bound views refresh. The name is kept as two values: a base name and an
 * optional custom override. Name reads the override first and falls back to the base. HasFloorPlan
 * is derived from the image path, so the path setter also reports it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core;

public class Floor : INotifyPropertyChanged, IHasIdentifier, IHasCustomName
{
    private string? _customName;
    private Guid _buildingId;
    private string? _floorPlanImagePath;
    private double _imageRotation;
    private Guid _identifier = Guid.NewGuid();
    private string _name = string.Empty;
    private ObservableCollection<CameraPosition> _cameraPositions = new();
    private DateTime _createdAt = DateTime.Now;
    private DateTime _modifiedAt = DateTime.Now;
    private bool _isA4Portrait = true;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Defaults go through the property setters, so each one raises PropertyChanged, but no handler
    /// can be attached yet. The identifier generated here replaces the one from the field
    /// initializer.
    /// </summary>
    public Floor()
    {
        Identifier = Guid.NewGuid();
        CreatedAt = DateTime.Now;
        ModifiedAt = DateTime.Now;
        CameraPositions = new ObservableCollection<CameraPosition>();
        IsA4Portrait = true;
        ImageRotation = 0d;
    }

    /// <summary>
    /// The two parameterised constructors differ only in parameter order. _name is written
    /// directly, so no notification fires and CustomName stays null; the given name becomes the
    /// base name that Name falls back to.
    /// </summary>
    public Floor(string name, Guid buildingId) : this()
    {
        _name = name;
        BuildingId = buildingId;
    }

    public Floor(Guid buildingId, string name) : this()
    {
        _name = name;
        BuildingId = buildingId;
    }

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// When called with no argument from inside a member, CallerMemberName supplies that member's
    /// name. The setters here all pass nameof explicitly instead.
    /// </summary>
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
            OnPropertyChanged(nameof(Identifier));
        }
    }

    /// <summary>
    /// Setting the override changes what Name returns, so Name is reported as well.
    /// </summary>
    public string? CustomName
    {
        get => _customName;
        set
        {
            _customName = value;
            OnPropertyChanged(nameof(CustomName));
            OnPropertyChanged(nameof(Name));
        }
    }

    /// <summary>
    /// Example: with base "Ground", setting "Lobby" stores it as CustomName and leaves _name as
    /// "Ground", so Name reads "Lobby". Setting "Ground" again clears CustomName and Name reads
    /// "Ground".
    /// </summary>
    public string Name
    {
        get => CustomName ?? _name;
        set
        {
            // Null or empty input clears both the override and the base name, so Name becomes the
            // empty string.
            if (string.IsNullOrEmpty(value))
            {
                CustomName = null;
                _name = string.Empty;
            }
            else
            {
                // A value equal to the base name removes the override. Otherwise the value becomes
                // the override and the base name is left untouched.
                CustomName = value == _name ? null : value;
                if (CustomName == null)
                {
                    _name = value;
                }
            }

            // The CustomName setter above already raised both events, so listeners can receive
            // Name and CustomName more than once per assignment.
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(CustomName));
        }
    }

    public Guid BuildingId
    {
        get => _buildingId;
        set
        {
            _buildingId = value;
            OnPropertyChanged(nameof(BuildingId));
        }
    }

    public string? FloorPlanImagePath
    {
        get => _floorPlanImagePath;
        set
        {
            _floorPlanImagePath = value;
            OnPropertyChanged(nameof(FloorPlanImagePath));
            // HasFloorPlan is computed from this path, so its listeners are told too.
            OnPropertyChanged(nameof(HasFloorPlan));
        }
    }

    public ObservableCollection<CameraPosition> CameraPositions
    {
        get => _cameraPositions;
        // Only replacing the whole collection raises PropertyChanged here. Adds and removes inside
        // the collection are reported through the collection's own CollectionChanged.
        set
        {
            _cameraPositions = value;
            OnPropertyChanged(nameof(CameraPositions));
        }
    }

    public DateTime CreatedAt
    {
        get => _createdAt;
        set
        {
            _createdAt = value;
            OnPropertyChanged(nameof(CreatedAt));
        }
    }

    public DateTime ModifiedAt
    {
        get => _modifiedAt;
        set
        {
            _modifiedAt = value;
            OnPropertyChanged(nameof(ModifiedAt));
        }
    }

    public bool IsA4Portrait
    {
        get => _isA4Portrait;
        set
        {
            _isA4Portrait = value;
            OnPropertyChanged(nameof(IsA4Portrait));
        }
    }

    public double ImageRotation
    {
        get => _imageRotation;
        set
        {
            _imageRotation = value;
            OnPropertyChanged(nameof(ImageRotation));
        }
    }

    public bool HasFloorPlan => !string.IsNullOrEmpty(FloorPlanImagePath);
}
