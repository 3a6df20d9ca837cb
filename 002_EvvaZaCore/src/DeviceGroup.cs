/*
 * Represents a folder in the device hierarchy whose Devices collection holds devices and nested
 * groups. Changes to Devices raise change notifications for three names that depend on its
 * contents, and renaming raises them for Name and CustomName. OnDeserializedMethod attaches those
 * handlers; the constructor calls it and the serializer calls it again, so a collection swapped in
 * while loading is observed too.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class DeviceGroup : IDeviceGroup
{
    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    public void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    public Guid Identifier { get; set; }
    public string? CustomName { get; set; }
    public bool IsExpanded { get; set; }

    [JsonIgnore]
    public string Name
    {
        // A null CustomName shows the localized default folder name, so setting Name to null
        // restores that default.
        get => CustomName ?? Properties.Resources.NewFolder;
        set
        {
            CustomName = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(CustomName));
        }
    }

    public ObservableCollection<IDeviceOrDeviceGroup> Devices { get; set; }

    [JsonIgnore]
    public ObservableCollection<IHierarchyNode> SubHierarchyNodes
    {
        // Returns a new copy on each call; adding to or removing from it leaves Devices unchanged.
        get => new(Devices.Cast<IHierarchyNode>());
        set
        {
            // Devices is cleared before any cast; an item that is not IDeviceOrDeviceGroup throws
            // and leaves only the items added before it.
            Devices.Clear();
            foreach (var item in value)
            {
                Devices.Add((IDeviceOrDeviceGroup)item);
            }
        }
    }

    public DeviceGroup()
    {
        Identifier = Guid.NewGuid();
        Devices = [];
        IsExpanded = true;
        // The method ignores its context, so default is passed here to attach the handlers to the
        // new collection.
        OnDeserializedMethod(default);
    }

    private ObservableCollection<IDeviceOrDeviceGroup>? _observedDevices;

    /// <summary>
    /// Attaches the change handlers to Devices; runs from the constructor and again after
    /// deserialization, attaching only once per collection instance.
    /// </summary>
    [OnDeserialized]
    void OnDeserializedMethod(StreamingContext context)
    {
        // If the same collection is still in place after loading, returning here stops each change
        // from raising every notification twice.
        if (ReferenceEquals(_observedDevices, Devices))
        {
            return;
        }
        _observedDevices = Devices;
        Devices.CollectionChanged += (sender, e) => { OnPropertyChanged("HasAnySubHierarchyNodes"); };
        Devices.CollectionChanged += (sender, e) => { OnPropertyChanged("IsSortableUnderCurrentParentUp"); };
        Devices.CollectionChanged += (sender, e) => { OnPropertyChanged("IsSortableUnderCurrentParentDown"); };
    }

    /// <summary>
    /// Gets all devices that belongs recursively to this device group and all its subdevice groups.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<IDevice> GetAllDevicesRecursively()
    {
        foreach (var member in Devices)
        {
            // IDevice is checked first, and members of neither type are skipped. For [A, G[B, C],
            // D] the order is A, B, C, D.
            if (member is IDevice device)
            {
                yield return device;
            }
            else if (member is IDeviceGroup deviceGroup)
            {
                foreach (var childDevice in deviceGroup.GetAllDevicesRecursively())
                {
                    yield return childDevice;
                }
            }
        }
    }
}
