/*
 * Displays a linked skill's icon and a slider driven by its link timer; call SetLinkSkill before
 * UpdateSlider.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkedUIIcon : MonoBehaviour
{
    const string LINKICON_PREFIX = "SkillLink/";
    public Slider linkCountDown;
    public RawImage linkImage;
    private ISkill skill;

    public void SetLinkSkill(ISkill skill)
    {
        this.skill = skill;
        linkImage.texture = ResourceManager.Instance.LoadIcon(LINKICON_PREFIX + skill.GetTexturePath());
    }
    
    public void UpdateSlider()
    {
        // Scaled by ten: 4 remaining gives 0.4.
        linkCountDown.value = skill.GetLinkTimerLeft() / 10f;
    }
}
