/*
 * Shows a base skill icon and a linked skill icon, both loaded under the SKillPrompt/ prefix, and
 * toggles a highlight marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPromptItem : MonoBehaviour
{
    private const string SKILL_ICON_PREFIX = "SKillPrompt/";
    public RawImage baseSkillImage;
    public RawImage linkSkillImage;
    public GameObject highLight;
    public void SetPromptData(string baseSkillPath,string linkSkillPath,bool isHighLight)
    {
        baseSkillImage.texture=ResourceManager.Instance.LoadIcon(SKILL_ICON_PREFIX +  baseSkillPath);
        linkSkillImage.texture = ResourceManager.Instance.LoadIcon(SKILL_ICON_PREFIX + linkSkillPath);
        highLight.SetActive(isHighLight);
    }
}
