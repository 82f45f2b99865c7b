// Stand-in for SuperScrollView's LoopListViewItem2: the component on each row a LoopListView2 shows.
using UnityEngine;

namespace SuperScrollView
{
    public class LoopListViewItem2 : MonoBehaviour
    {
        /// <summary>The index of the item this row shows.</summary>
        public int ItemIndex { get; set; } = -1;

        /// <summary>The prefab this row was made from; rows are reused only for the same prefab.</summary>
        public string ItemPrefabName { get; set; }

        public LoopListView2 ParentListView { get; set; }

        /// <summary>Set by the caller after its one-time setup of a new row.</summary>
        public bool IsInitHandlerCalled { get; set; }
    }
}
