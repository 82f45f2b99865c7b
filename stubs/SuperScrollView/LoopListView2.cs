// Stand-in for SuperScrollView's LoopListView2: no virtualization; every item 0..count-1 gets a row
// under the content transform (the ScrollRect's content, else the list view itself), built through
// the caller's onGetItemByIndex on init, on count changes and on refresh. Rows are reused by prefab
// name; rows left over are deactivated. Row prefabs come from ItemPrefabDataList, else from a
// descendant GameObject of the list view with the prefab's name (a template, hidden on first use).
// Shown rows are named "<prefab>_<index>" so each has its own hierarchy path.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace SuperScrollView
{
    public class LoopListView2 : MonoBehaviour
    {
        [SerializeField] List<ItemPrefabConfData> mItemPrefabDataList = new List<ItemPrefabConfData>();

        [NonSerialized] Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex;
        [NonSerialized] int itemTotalCount;
        [NonSerialized] List<LoopListViewItem2> shownItems = new List<LoopListViewItem2>();
        [NonSerialized] List<LoopListViewItem2> pooledItems = new List<LoopListViewItem2>();
        [NonSerialized] Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

        public List<ItemPrefabConfData> ItemPrefabDataList => mItemPrefabDataList;

        public int ItemTotalCount => itemTotalCount;

        Transform Content
        {
            get
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                return scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
            }
        }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex, LoopListViewInitParam initParam = null)
        {
            this.onGetItemByIndex = onGetItemByIndex;
            this.itemTotalCount = itemTotalCount;
            Refresh();
        }

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            itemTotalCount = itemCount;
            Refresh();
        }

        public void RefreshAllShownItem() { Refresh(); }

        /// <summary>All items are shown here, so the first index changes nothing.</summary>
        public void RefreshAllShownItemWithFirstIndex(int firstItemIndex) { Refresh(); }

        /// <summary>A row made from the named prefab: a reused one if free, else a new copy.</summary>
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            for (int i = 0; i < pooledItems.Count; i++)
            {
                LoopListViewItem2 pooled = pooledItems[i];
                if (pooled == null || pooled.ItemPrefabName != itemPrefabName) continue;
                pooledItems.RemoveAt(i);
                pooled.gameObject.SetActive(true);
                return pooled;
            }

            GameObject template = FindTemplate(itemPrefabName);
            if (template == null)
            {
                Debug.LogError("LoopListView2: no item prefab named " + itemPrefabName);
                return null;
            }
            GameObject go = Instantiate(template, Content);
            go.SetActive(true);
            LoopListViewItem2 item = go.GetComponent<LoopListViewItem2>();
            if (item == null) item = go.AddComponent<LoopListViewItem2>();
            item.ItemPrefabName = itemPrefabName;
            item.ParentListView = this;
            return item;
        }

        void Refresh()
        {
            if (onGetItemByIndex == null) return;
            // Rows shown before come first, so each index gets back the row it had.
            pooledItems.InsertRange(0, shownItems);
            pooledItems.RemoveAll(item => item == null);
            shownItems.Clear();
            for (int i = 0; i < itemTotalCount; i++)
            {
                LoopListViewItem2 item = onGetItemByIndex(this, i);
                if (item == null) continue;
                item.ItemIndex = i;
                item.name = item.ItemPrefabName + "_" + i;
                item.transform.SetParent(Content, false);
                item.transform.SetAsLastSibling();
                item.gameObject.SetActive(true);
                shownItems.Add(item);
            }
            foreach (LoopListViewItem2 unused in pooledItems)
            {
                unused.name = unused.ItemPrefabName;
                unused.gameObject.SetActive(false);
            }
        }

        GameObject FindTemplate(string prefabName)
        {
            if (templates.TryGetValue(prefabName, out GameObject found) && found != null) return found;
            foreach (ItemPrefabConfData data in mItemPrefabDataList)
                if (data != null && data.mItemPrefab != null && data.mItemPrefab.name == prefabName) found = data.mItemPrefab;
            if (found == null)
            {
                Transform child = FindDescendant(transform, prefabName);
                if (child != null)
                {
                    found = child.gameObject;
                    found.SetActive(false);
                }
            }
            if (found != null) templates[prefabName] = found;
            return found;
        }

        static Transform FindDescendant(Transform parent, string childName)
        {
            foreach (Transform child in parent)
            {
                if (child.name == childName) return child;
                Transform deeper = FindDescendant(child, childName);
                if (deeper != null) return deeper;
            }
            return null;
        }
    }
}
