/*
 * Shows one skill's name on a button and forwards its clicks to an action given by SetItemClick;
 * without that action, SetData logs a notice and clicks do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharacterSkillItem:MonoBehaviour
{
    public Button SkillBtn;
    public Image SkillIcon;
    public TextMeshProUGUI SkillName;

    public Action clickAction;

    public void SetItemClick(Action action)
    {
        clickAction = action;
    }

    public void SetData(PanelPlacementSkillInfo placementSkillInfo)
    {
        if (clickAction==null)
        {
            Debug.Log("未设置技能选中事件");
        }
        
        // Removing before adding keeps repeated SetData calls from stacking duplicate ItemClick
        // listeners.
        SkillBtn.onClick.RemoveListener(ItemClick);
        SkillBtn.onClick.AddListener(ItemClick);
        SkillName.text = placementSkillInfo.name;
    }

    private void ItemClick()
    {
        clickAction?.Invoke();
    }

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
