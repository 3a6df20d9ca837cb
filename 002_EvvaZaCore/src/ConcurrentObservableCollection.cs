using System.Collections.ObjectModel;

namespace EvvaZa.Core;

/// <summary>
/// An ObservableCollection whose changes are serialized by one lock, so background services and
/// the UI can change it from several threads. Enumerate a snapshot (ToList) while others write.
/// </summary>
public class ConcurrentObservableCollection<T> : ObservableCollection<T>
{
    private readonly object _syncRoot = new();

    public ConcurrentObservableCollection()
    {
    }

    public ConcurrentObservableCollection(IEnumerable<T> collection) : base(collection)
    {
    }

    protected override void InsertItem(int index, T item)
    {
        lock (_syncRoot) base.InsertItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
        lock (_syncRoot) base.RemoveItem(index);
    }

    protected override void SetItem(int index, T item)
    {
        lock (_syncRoot) base.SetItem(index, item);
    }

    protected override void MoveItem(int oldIndex, int newIndex)
    {
        lock (_syncRoot) base.MoveItem(oldIndex, newIndex);
    }

    protected override void ClearItems()
    {
        lock (_syncRoot) base.ClearItems();
    }
}
