// Stand-in for SuperScrollView's ItemPrefabConfData: one row prefab a LoopListView2 can make rows from.
using System;
using UnityEngine;

namespace SuperScrollView
{
    [Serializable]
    public class ItemPrefabConfData
    {
        public GameObject mItemPrefab;
    }
}
