using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen's help: shows the page of the HelperType it is opened with (pages in enum order).
/// </summary>
public class HelperDialog : DialogBase
{
    public Button closeBtn;
    public List<GameObject> helperPages;

    public override void OnDialogEnter(object data)
    {
        HelperType helperType = (HelperType)data;
        for (int i = 0; i < helperPages.Count; i++)
        {
            helperPages[i].SetActive(i == (int)helperType);
        }
        base.OnDialogEnter(data);
        closeBtn.onClick.AddListener(HideDialog);
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();
        closeBtn.onClick.RemoveListener(HideDialog);
    }
}
