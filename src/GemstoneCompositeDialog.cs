/*
 * Lists the bag's gemstones of the same kind as the one passed in, sorted by composite level, in a
 * SuperScrollView loop list. Each row gets GemstoneComp as its callback, which merges three copies
 * into one stronger gemstone. The list is rebuilt after each successful merge and whenever
 * BagManager reports a bag change while the dialog is enabled.
 */
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GemstoneCompositeDialog : DialogBase
{
    public Button ColseBtn;
    public LoopListView2 LoopListView;
    /// <summary>
    /// This is the kind used to filter the bag; SetGemstoneList dereferences it, so it must be
    /// non-null before the list is built.
    /// </summary>
    public Gemstone currentGemstone;

    List<Gemstone> gemstonesList = new List<Gemstone>();

    /// <summary>
    /// The number of identical gemstones consumed per merge.
    /// </summary>
    int CompCount = 3;

    private void Awake()
    {
        // Awake runs while gemstonesList is still empty, so the view starts with zero items and is
        // resized later through SetListItemCount.
        InitLoopList();
    }

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        currentGemstone = data as Gemstone;
        SetData();
    }

    private void OnEnable()
    {
        // This is paired with OnDisable, so the bag event and close listener exist only while the
        // GameObject is active.
        Singleton<BagManager>.Instance.BagItemChangeAction += SetGemstoneList;
        ColseBtn.onClick.AddListener(CloseDialog);
    }
    private void OnDisable()
    {
        Singleton<BagManager>.Instance.BagItemChangeAction -= SetGemstoneList;
        ColseBtn.onClick.RemoveListener(CloseDialog);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData()
    {
        SetGemstoneList();
    }

    private void InitLoopList()
    {
        LoopListView.InitListView(gemstonesList.Count, OnGetItemByIndex, null);
    }

    private void SetGemstoneList()
    {
        List<Gemstone> list = Singleton<BagManager>.Instance.GetGemstoneList();
        // FindAll returns a new list, and the ascending sort puts the lowest composite level
        // first.
        gemstonesList = list.FindAll((Gemstone g) => g.GetGemstoneEnum() == currentGemstone.GetGemstoneEnum());
        gemstonesList.Sort((a, b) => a.GetGemstoneCompLevel().CompareTo(b.GetGemstoneCompLevel()));
        RefreshListView();
    }

    private void RefreshListView()
    {
        if (gemstonesList != null && gemstonesList.Count > 0)
        {
            LoopListView.SetListItemCount(gemstonesList.Count, true);
        }
        else
        {
            LoopListView.SetListItemCount(0, true);
        }

        LoopListView.RefreshAllShownItem();
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // The loop view can ask for an index past a list that has just shrunk; returning null
        // skips that row.
        if (index < 0 || index >= gemstonesList.Count)
        {
            return null;
        }
        Gemstone gemstone = gemstonesList[index];

        if (gemstone == null)
        {
            return null;
        }
        LoopListViewItem2 item = listView.NewListViewItem("GemstoneCompItem");

        GemstoneCompItem itemScript = item.GetComponent<GemstoneCompItem>();

        if (itemScript != null)
        {
            itemScript.SetData(gemstone, GemstoneComp,this);
        }

        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }

        return item;
    }

    private void GemstoneComp(Gemstone gemstone)
    {
        // Fragments are checked first, so with too few fragments nothing is removed even when
        // three gemstones are available.
        if (Singleton<UserManager>.Instance.GetGemstonePiece() < gemstone.GetGemstoneCompCost())
        {
            ToastManager.Instance.ShowToast("宝石碎片不足");
            return;
        }
        // The count is this gemstone's stack size. With a count of 5 and CompCount 3, three
        // RemoveGemstone calls leave 2.
        if (gemstone.GetGemstoneInfo().count >= CompCount)
        {
            for (int i = 0; i < CompCount; i++)
            {
                Singleton<BagManager>.Instance.RemoveGemstone(gemstone.GetGemstoneInfo(), true);
            }

            GemstoneInfo gemstoneInfo = new GemstoneInfo();
            gemstoneInfo.gemstoneName = gemstone.GetGemstoneInfo().gemstoneName;
            gemstoneInfo.id = gemstone.GetGemstoneInfo().id;
            // Level rises by one but is capped at 6: level 5 becomes 6, and level 6 stays 6.
            // CompositeLevel is always incremented.
            gemstoneInfo.level = (EquipmentLevelEnum)((int)gemstone.GetGemstoneInfo().level + 1 <= 6 ? (int)gemstone.GetGemstoneInfo().level + 1 : (int)gemstone.GetGemstoneInfo().level);
            gemstoneInfo.CompositeLevel = gemstone.GetGemstoneCompLevel()+1;
            Singleton<BagManager>.Instance.AddGemstone(gemstoneInfo, true);
            SetGemstoneList();
            // Fragments are deducted after the bag changes. For example, 50 pieces with a cost of
            // 20 leaves 30.
            Singleton<UserManager>.Instance.SetGemstonePiece( Singleton<UserManager>.Instance.GetGemstonePiece()-gemstone.GetGemstoneCompCost());
            ToastManager.Instance.ShowToast("合成成功");
        }
        else
        {
            ToastManager.Instance.ShowToast("合成所需材料不足");
        }
    }

    private void CloseDialog()
    {
        SingletonMono<DialogManager>.Instance.CloseDialog();
    }
}
