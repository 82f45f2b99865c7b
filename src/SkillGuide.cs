/*
 * Drives a skill tutorial: each step sets the animator's SkillGuideID parameter and shows only
 * that step's highlight images. Steps 1 to 4 and 9 have image sets. Any other step changes only
 * the animator and leaves the images as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillGuide : MonoBehaviour
{
    public Animator animator;
    public Image WaterSkillImage;
    public Image FireSkillImage;
    public Image StoneSkillImage;
    public Image DefenseSkillImage;
    public Image BaseSkillImage;
    public Image GroupTipImage;
    public Image GroupSkillImage;
    
    
    public void SetGuideAnimator(int animatorIndex)
    {
        animator.SetInteger("SkillGuideID",animatorIndex);
        switch (animatorIndex)
        {
            case 1:
                // Every case hides all images first, so highlights from a previous step do not
                // linger.
                CloseGuideSkill();
                WaterSkillImage.gameObject.SetActive(true);
                // Only step 1 also shows the group tip.
                GroupTipImage.gameObject.SetActive(true);
                BaseSkillImage.gameObject.SetActive(true);
                break;
            case 2:
                CloseGuideSkill();
                FireSkillImage.gameObject.SetActive(true);
                BaseSkillImage.gameObject.SetActive(true);
                break;
            case 3:
                CloseGuideSkill();
                StoneSkillImage.gameObject.SetActive(true);
                BaseSkillImage.gameObject.SetActive(true);
                break;
            case 4:
                CloseGuideSkill();
                DefenseSkillImage.gameObject.SetActive(true);
                BaseSkillImage.gameObject.SetActive(true);
                break;
            // Step 9 shows the group skill alone, without the base skill image.
            case 9:
                CloseGuideSkill();
                GroupSkillImage.gameObject.SetActive(true);
                break;
        }
    }

    private void OnEnable()
    {
        // Enabling shows step 1's water and base images, but not the group tip, before any step is
        // set.
        WaterSkillImage.gameObject.SetActive(true);
        BaseSkillImage.gameObject.SetActive(true);
    }

    private void CloseGuideSkill()
    {
        GroupTipImage.gameObject.SetActive(false);
        WaterSkillImage.gameObject.SetActive(false);
        BaseSkillImage.gameObject.SetActive(false);
        FireSkillImage.gameObject.SetActive(false);
        StoneSkillImage.gameObject.SetActive(false);
        DefenseSkillImage.gameObject.SetActive(false);
        GroupSkillImage.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Hides everything, so re-enabling starts from OnEnable's state.
        CloseGuideSkill();
    }
}
