/*
 * Extends ObservableCollection with bulk operations that change the protected Items list directly,
 * which raises no events. Each call then raises one Count, one indexer and one CollectionChanged
 * notification through RaiseChangeNotificationEvents. The range methods reject other modes and
 * call CheckReentrancy, which throws while a CollectionChanged handler is changing the collection.
 * SupressNotifications swallows CollectionChanged events and replays them as a single Reset when
 * it is switched off. The derived collection subscribes to PropertyChanged on its
 * INotifyPropertyChanged elements and keeps those subscriptions in step with every
 * CollectionChanged it receives. It turns each element change into ItemPropertyChanged plus a
 * Replace notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Collections = System.Collections;
using ComponentModel = System.ComponentModel;
using Specialized = System.Collections.Specialized;

namespace Bririvo.Common;

public class ObservableRangeCollection<T> : ObservableCollection<T>
{
    public void AddRange(IEnumerable<T> collection, Specialized.NotifyCollectionChangedAction notificationMode = Specialized.NotifyCollectionChangedAction.Add)
    {
        if (notificationMode != Specialized.NotifyCollectionChangedAction.Add && notificationMode != Specialized.NotifyCollectionChangedAction.Reset)
            throw new ArgumentException("Mode must be either Add or Reset for AddRange.", nameof(notificationMode));
        if (collection == null) 
            throw new ArgumentNullException(nameof(collection));

        CheckReentrancy();

        // Index of the first appended item, reported as the Add event's starting index; with three
        // existing items the new ones start at 3.
        var startIndex = this.Count;

        var itemsAdded = AddArrangeCore(collection);

        // An empty input raises nothing.
        if (!itemsAdded)
            return;

        if (notificationMode == Specialized.NotifyCollectionChangedAction.Reset)
        {
            RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Reset);
            return;
        }

        // A List<T> argument is reused as the event's item list; any other sequence is copied.
        var changedItems = collection is List<T> items ? items : new List<T>(collection);
        RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Add, changedItems: changedItems, startingIndex: startIndex);
    }

    public void RemoveRange(IEnumerable<T> collection, Specialized.NotifyCollectionChangedAction notificationMode = Specialized.NotifyCollectionChangedAction.Reset)
    {
        if (notificationMode != Specialized.NotifyCollectionChangedAction.Remove && notificationMode != Specialized.NotifyCollectionChangedAction.Reset)
            throw new ArgumentException("Mode must be either Remove or Reset for RemoveRange.", nameof(notificationMode));
        if (collection == null) 
            throw new ArgumentNullException(nameof(collection));

        CheckReentrancy();

        // In Reset mode raiseEvents is set for every enumerated item, whether or not Remove found
        // it, so any non-empty input raises a Reset. Remove deletes only the first equal
        // occurrence for each input item.
        if (notificationMode == Specialized.NotifyCollectionChangedAction.Reset)
        {
            var raiseEvents = false;
            foreach (var item in collection)
            {
                Items.Remove(item);
                raiseEvents = true;
            }
            if (raiseEvents)
                RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Reset);
            return;
        }

        var changedItems = new List<T>(collection);
        // Items that were not found are dropped from the reported list, and i steps back to
        // recheck the element shifted into that slot. Removing [b, x] from [a, b, c] reports
        // Remove [b].
        for (var i = 0; i < changedItems.Count; i++)
        {
            if (!Items.Remove(changedItems[i]))
            {
                changedItems.RemoveAt(i);
                i--;
            }
        }

        if (changedItems.Count == 0)
            return;

        // No starting index is passed because the removed items need not be contiguous.
        RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Remove, changedItems: changedItems);
    }

    /// <summary>
    /// Replaces the entire contents with the single item, not one matching element.
    /// </summary>
    public void Replace(T item)
    {
        ReplaceRange(new[] { item });
    }

    public void ReplaceRange(IEnumerable<T> collection)
    {
        if (collection == null) 
            throw new ArgumentNullException(nameof(collection));

        CheckReentrancy();

        // The Reset is skipped only when the collection was empty both before and after, as when
        // an empty collection gets an empty input.
        var previouslyEmpty = Items.Count == 0;

        Items.Clear();

        AddArrangeCore(collection);

        var currentlyEmpty = Items.Count == 0;

        if (previouslyEmpty && currentlyEmpty)
            return;

        RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Reset);
    }

    public void PrependRange(IEnumerable<T> collection, Specialized.NotifyCollectionChangedAction notificationMode = Specialized.NotifyCollectionChangedAction.Add)
    {
        if (notificationMode != Specialized.NotifyCollectionChangedAction.Add && notificationMode != Specialized.NotifyCollectionChangedAction.Reset)
            throw new ArgumentException("Mode must be either Add or Reset for PrependRange.", nameof(notificationMode));
        if (collection == null)
            throw new ArgumentNullException(nameof(collection));

        CheckReentrancy();

        var previousCount = Items.Count;

        // Union puts the input first, then the existing items not already present, and drops
        // duplicates on both sides: existing [a, b] with input [b, c] gives [b, c, a].
        var data = collection.Union(Items).ToList();

        Items.Clear();

        var itemsAdded = AddArrangeCore(data);

        // False only when both the input and the old contents are empty.
        if (!itemsAdded)
            return;

        if (notificationMode == Specialized.NotifyCollectionChangedAction.Reset)
        {
            RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Reset);
            return;
        }

        // The Add event lists the input at index 0 only when Union kept every new and existing
        // item; otherwise the reordered contents are announced with a Reset.
        var changedItems = collection is List<T> items ? items : new List<T>(collection);
        if (changedItems.Count + previousCount != data.Count)
        {
            RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Reset);
            return;
        }
        // An empty input leaves the contents unchanged, so nothing is raised.
        if (changedItems.Count == 0)
            return;
        RaiseChangeNotificationEvents(action: Specialized.NotifyCollectionChangedAction.Add, changedItems: changedItems, startingIndex: 0);
    }

    /// <summary>
    /// Appends through Items so no per-item notification is raised; returns whether at least one
    /// item was enumerated.
    /// </summary>
    private bool AddArrangeCore(IEnumerable<T> collection)
    {
        var itemAdded = false;
        foreach (var item in collection)
        {
            Items.Add(item);
            itemAdded = true;
        }
        return itemAdded;
    }

    /// <summary>
    /// A direction other than the two handled values leaves the order unchanged.
    /// </summary>
    public void Sort<TKey>(Func<T, TKey> keySelector, ComponentModel.ListSortDirection direction)
    {
        switch (direction)
        {
            case ComponentModel.ListSortDirection.Ascending:
                {
                    ApplySort(Items.OrderBy(keySelector));
                    break;
                }
            case ComponentModel.ListSortDirection.Descending:
                {
                    ApplySort(Items.OrderByDescending(keySelector));
                    break;
                }
        }
    }

    public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
    {
        ApplySort(Items.OrderBy(keySelector, comparer));
    }

    /// <summary>
    /// Materializes the target order, then moves each item from its current index to its sorted
    /// index, placing items front to back so earlier positions stay fixed. Each Move raises its own
    /// Move notification, unlike the range methods. For example, [c, a, b] sorted ascending moves a
    /// from 1 to 0 and b from 2 to 1, and c is already at 2. IndexOf finds the first equal item.
    /// </summary>
    private void ApplySort(IEnumerable<T> sortedItems)
    {
        var sortedItemsList = sortedItems.ToList();
        foreach (var item in sortedItemsList)
            Move(IndexOf(item), sortedItemsList.IndexOf(item));
    }

    /// <summary>
    /// Replaces the first element equal to oldItem and returns false when there is none.
    /// </summary>
    public bool Replace(T oldItem, T newItem)
    {
        var index = IndexOf(oldItem);
        if (index > -1)
        {
            ReplaceAt(index, newItem);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Goes through the indexer, so one Replace notification is raised; an out-of-range index
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public void ReplaceAt(int index, T item)
    {
        this[index] = item;
    }

    /// <summary>
    /// Set when a CollectionChanged event was swallowed during suppression, so turning suppression
    /// off knows a Reset is owed.
    /// </summary>
    bool _notificationsSupressed;

    public ObservableRangeCollection() : base()
    {
    }

    public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
    {
    }

    bool _supressNotifications;

    /// <summary>
    /// Only CollectionChanged is held back; the Count and Item[] PropertyChanged events still fire.
    /// Clearing the flag raises one Reset if anything was swallowed. By then _supressNotifications
    /// is already false, so the Reset itself gets through.
    /// </summary>
    public bool SupressNotifications
    {
        get => _supressNotifications;
        set
        {
            _supressNotifications = value;

            if (!_supressNotifications && _notificationsSupressed)
            {
                OnCollectionChanged(new(Specialized.NotifyCollectionChangedAction.Reset));
                _notificationsSupressed = false;
            }
        }
    }

    protected override void OnCollectionChanged(Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (SupressNotifications)
        {
            _notificationsSupressed = true;
            return;
        }

        base.OnCollectionChanged(e);
    }

    /// <summary>
    /// Raises a Reset without changing the contents, so bound views re-read every item.
    /// </summary>
    public void NotifyItemsChanged()
    {
        RaiseChangeNotificationEvents(Specialized.NotifyCollectionChangedAction.Reset);
    }

    /// <summary>
    /// Raises the same notifications ObservableCollection raises itself: Count and the indexer
    /// every time, even when Count is unchanged, then CollectionChanged. Without changedItems the
    /// action-only constructor is used, which a Reset needs; Remove callers leave the index at -1.
    /// </summary>
    protected void RaiseChangeNotificationEvents(Specialized.NotifyCollectionChangedAction action, List<T>? changedItems = null, int startingIndex = -1)
    {
        OnPropertyChanged(new(nameof(Count)));
        OnPropertyChanged(new("Item[]"));

        if (changedItems == null)
            OnCollectionChanged(new Specialized.NotifyCollectionChangedEventArgs(action));
        else
            OnCollectionChanged(new Specialized.NotifyCollectionChangedEventArgs(action, changedItems, startingIndex));
    }
}

public class ObservableRangeNotifyItemChangedCollection<T> : ObservableRangeCollection<T>
{
    /// <summary>
    /// Attaches its own CollectionChanged handler so element subscriptions follow every later
    /// change.
    /// </summary>
    public ObservableRangeNotifyItemChangedCollection() 
        : base()
    {
        CollectionChanged += ObservableCollection_CollectionChanged;
    }

    /// <summary>
    /// The base constructor copies the items before the handler is attached, so ResubscribeAll
    /// subscribes to them here.
    /// </summary>
    public ObservableRangeNotifyItemChangedCollection(IEnumerable<T> collection)
        : base(collection)
    {
        CollectionChanged += ObservableCollection_CollectionChanged;
        ResubscribeAll();
    }

    /// <summary>
    /// Instances that currently hold Element_PropertyChanged. Reference equality keeps Equals
    /// overrides from merging distinct elements, and an instance listed twice is subscribed once.
    /// </summary>
    private readonly HashSet<INotifyPropertyChanged> _subscribedItems = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Detaches every tracked instance, then subscribes each distinct INotifyPropertyChanged
    /// element now in Items.
    /// </summary>
    private void ResubscribeAll()
    {
        foreach (var inpc in _subscribedItems)
            inpc.PropertyChanged -= Element_PropertyChanged;
        _subscribedItems.Clear();
        foreach (var item in Items)
        {
            if (item is INotifyPropertyChanged inpc && _subscribedItems.Add(inpc))
                inpc.PropertyChanged += Element_PropertyChanged;
        }
    }

    public delegate void ListedItemPropertyChangedEventHandler(Collections.IList list, object item, PropertyChangedEventArgs e);
    public event ListedItemPropertyChangedEventHandler ItemPropertyChanged;

    /// <summary>
    /// Hides Clear rather than overriding it, so it runs only when called through this type.
    /// base.Clear then raises a Reset, which makes the handler resubscribe to the now empty list.
    /// </summary>
    public new void Clear()
    {
        // Unsubscribe from all elements which are INotifyPropertyChanged
        foreach (var item in this)
        {
            if (item is INotifyPropertyChanged inpc)
                inpc.PropertyChanged -= Element_PropertyChanged;
        }
        base.Clear();
    }

    /// <summary>
    /// Reset events carry no item lists, so subscriptions are rebuilt from the contents. Events
    /// swallowed by SupressNotifications never reach this handler; their changes are picked up by
    /// the Reset raised when suppression ends.
    /// </summary>
    private void ObservableCollection_CollectionChanged(object sender, Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == Specialized.NotifyCollectionChangedAction.Reset)
        {
            ResubscribeAll();
            return;
        }

        var oldItems = e.OldItems;
        if (oldItems != null)
        {
            foreach (var value in oldItems)
            {
                if (value == null) continue;
                if (value is INotifyPropertyChanged inpc)
                {
                    inpc.PropertyChanged -= Element_PropertyChanged;
                    _subscribedItems.Remove(inpc);
                }
            }
        }

        var newItems = e.NewItems;
        if (newItems != null)
        {
            foreach (var value in newItems)
            {
                if (value == null) continue;
                if (value is INotifyPropertyChanged inpc)
                {
                    // Detaching before attaching keeps a single handler per element when a Move or
                    // Replace reports the same instance as both old and new.
                    inpc.PropertyChanged -= Element_PropertyChanged;
                    inpc.PropertyChanged += Element_PropertyChanged;
                    _subscribedItems.Add(inpc);
                }
            }
        }
    }

    /// <summary>
    /// Relays the change with this collection as the list, then writes the element back to its own
    /// index. That raises a Replace notification with the same item as old and new, so
    /// CollectionChanged listeners see the element change. The Replace passes through the handler
    /// above, which re-attaches the subscription. IndexOf picks the first equal element.
    /// </summary>
    private void Element_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        ItemPropertyChanged?.Invoke(this, sender, e);

        var value = (T)sender;
        this[this.IndexOf(value)] = value;
    }
}
