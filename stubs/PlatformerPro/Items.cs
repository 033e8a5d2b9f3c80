// Replacement for the PlatformerPro plug-in's items: per-type counts with maxima, activation groups (one active item).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlatformerPro
{
    public enum ItemClass { STACKABLE, KEY }

    [Serializable]
    public class ItemTypeData
    {
        public string type;
        public ItemClass itemClass;
        public int startCount;
        public int max;
        [NonSerialized] public int count;
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemClass ItemClass { get; }
        public string Type { get; }
        public int Amount { get; }
        public ItemEventArgs(ItemClass itemClass, string type, int amount) { ItemClass = itemClass; Type = type; Amount = amount; }
        public override string ToString() => Type + " x" + Amount;
    }

    public class ItemManager : MonoBehaviour
    {
        public List<ItemTypeData> itemData = new List<ItemTypeData>();
        protected Dictionary<string, ItemTypeData> table;
        public bool loaded { get; protected set; }
        public event EventHandler<ItemEventArgs> ItemCollected, ItemConsumed, ItemMaxUpdated;

        void Start() { Find(""); loaded = true; }

        protected ItemTypeData Find(string type)
        {
            if (table == null)
            {
                table = new Dictionary<string, ItemTypeData>();
                foreach (var d in itemData) { d.count = Math.Min(d.startCount, d.max); table[d.type] = d; }
            }
            table.TryGetValue(type, out var e);
            return e;
        }

        protected ItemTypeData Get(ItemClass itemClass, string type)
        {
            var e = Find(type);
            if (e == null)
            {
                e = new ItemTypeData { type = type, itemClass = itemClass, max = itemClass == ItemClass.KEY ? 1 : int.MaxValue };
                itemData.Add(e);
                table[type] = e;
            }
            return e;
        }

        public bool HasItem(string type) => ItemCount(type) > 0;
        public int ItemCount(string type) => Find(type)?.count ?? 0;
        public int ItemMax(string type) => Find(type)?.max ?? int.MaxValue;

        public int CollectItem(ItemClass itemClass, string type, int amount)
        {
            var e = Get(itemClass, type);
            int added = Math.Max(0, Math.Min(amount, e.max - e.count));
            e.count += added;
            if (added > 0) ItemCollected?.Invoke(this, new ItemEventArgs(e.itemClass, type, added));
            return added;
        }

        public int ConsumeItem(string type, int amount)
        {
            var e = Find(type);
            int used = e == null ? 0 : Math.Max(0, Math.Min(amount, e.count));
            if (used == 0) return 0;
            e.count -= used;
            ItemConsumed?.Invoke(this, new ItemEventArgs(e.itemClass, type, used));
            return used;
        }

        public void SetItemMax(ItemClass itemClass, string type, int max)
        {
            var e = Get(itemClass, type);
            e.max = max;
            e.count = Math.Min(e.count, max);
            ItemMaxUpdated?.Invoke(this, new ItemEventArgs(e.itemClass, type, max));
        }
    }

    public class ActivationEventArgs : EventArgs
    {
        public string ItemId { get; }
        public ActivationEventArgs(string itemId) { ItemId = itemId; }
    }

    public class ActivationGroup : MonoBehaviour
    {
        public string groupName;
        public List<string> items = new List<string>();
        public string startActiveItem;
        protected string activeItem;
        protected ItemManager itemManager;
        public bool IsLoaded { get; protected set; }
        public event EventHandler<ActivationEventArgs> Activated, Deactivated;

        protected ItemManager Items => itemManager != null ? itemManager : (itemManager = GetComponentInParent<ItemManager>());

        void Update()
        {
            if (IsLoaded || !Items.loaded) return;
            IsLoaded = true;
            Items.ItemConsumed += (s, e) => { if (e.Type == activeItem && !Items.HasItem(e.Type)) Deactivate(e.Type); };
            if (!string.IsNullOrEmpty(startActiveItem)) Activate(startActiveItem);
        }

        public string FirstActiveItem() => activeItem;
        public bool IsActive(string item) => item != null && item == activeItem;

        public bool Activate(string item)
        {
            if (!items.Contains(item) || !Items.HasItem(item)) return false;
            if (item == activeItem) return true;
            if (activeItem != null) Deactivate(activeItem);
            activeItem = item;
            Activated?.Invoke(this, new ActivationEventArgs(item));
            return true;
        }

        public void Deactivate(string item)
        {
            if (!IsActive(item)) return;
            activeItem = null;
            Deactivated?.Invoke(this, new ActivationEventArgs(item));
        }
    }

    public class ActivatedCondition : MonoBehaviour
    {
        public string itemId;
    }
}
