/*
 * Fills one skill list entry with an icon, name, level badge and cast-probability bar for
 * CharacterWindow's selected player. Clicks are forwarded with the entry's skill data to the
 * supplied callback.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillItem : MonoBehaviour
{
    public RawImage SkillIcon;
    public TextMeshProUGUI SkillName;
    public TextMeshProUGUI Level;
    public GameObject LevelContainer;
    public GameObject isActiveSkill;
    public Button SkillBtn;
    public Slider property;
    private PanelPlacementSkillData skillData;
    Action<PanelPlacementSkillData> clickAction;

    public void SetData(PanelPlacementSkillData skillData,Action<PanelPlacementSkillData> action,
        CharacterWindow characterWindow)
    {
        this.skillData = skillData;
        SkillIcon.texture = ResourceManager.Instance.LoadIcon(skillData.skillTexture);
        SkillName.text = skillData.skillName;
        clickAction = action;
        // Clearing first keeps a reused item from invoking callbacks bound to earlier data.
        SkillBtn.onClick.RemoveAllListeners();
        SkillBtn.onClick.AddListener(ClickCallback);
        // The active marker is shown for skills at or after Debuff_Slow5AndFreeze in the enum.
        isActiveSkill.gameObject.SetActive(skillData.placementSkillEnum>=PlacementSkillEnum.Debuff_Slow5AndFreeze);
        if (characterWindow.currentSelectPlayer == null)
        {
            // Without a selected player, the level badge and bar keep whatever state they had.
            return;
        }
        PanelPlacementSkillInfo panelPlacementSkillInfo = characterWindow.currentSelectPlayer
            .placementSkillInfoList
            .Where(item => item.id == skillData.id).FirstOrDefault();
        // Unlearned skills and level 0 hide both the bar and the level badge.
        if (panelPlacementSkillInfo == null||panelPlacementSkillInfo.level==0)
        {
            property.gameObject.SetActive(false);
            LevelContainer.gameObject.SetActive(false);
            return;
        }
        // The bar appears only for skills past Debuff_AccurateControl, matching the slider in the
        // details panel.
        property.gameObject.SetActive(skillData.placementSkillEnum>PlacementSkillEnum.Debuff_AccurateControl);
            property.value = panelPlacementSkillInfo.castProb;
        LevelContainer.gameObject.SetActive(true);
        Level.text = string.Format("Lv{0}",panelPlacementSkillInfo.level);
    }

    private void ClickCallback()
    {
        clickAction?.Invoke(skillData);
    }
}
