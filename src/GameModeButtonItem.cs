/*
 * Switches a game-mode button between a selected and an unselected look, changing sprite, native
 * size, label colour, label shadow and label size together. SelectButton and UnSelectButton rely
 * on Awake having cached the Image first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeButtonItem : MonoBehaviour
{
    public GameObject ChooseButton;
    public Sprite SelectImage;
    public Sprite UnSelectImage;
    public Button GameModeButton;
    public Text StageCount;

    private Image CurrentButtonImage;

    private readonly Color selectColor = new Color(0.301f, 0.231f, 0.207f, 1.0f);
    private Vector2 selectVec = new Vector2(368.0f, 95.0f);

    private Vector2 unselectVec = new Vector2(306.0f, 80.0f);

    /// <summary>
    /// Half alpha dims the label of buttons that are not chosen, while the selected colour is fully
    /// opaque.
    /// </summary>
    private readonly Color unSelectColor = new Color(0.317f, 0.235f, 0.203f, 0.5f);

    private void Awake()
    {
        CurrentButtonImage = this.GetComponent<Image>();
        // Replaces any Button assigned in the Inspector with the one on this object.
        GameModeButton = this.GetComponent<Button>();
    }

    public void SelectButton()
    {
        ChooseButton.gameObject.SetActive(true);
        CurrentButtonImage.sprite = SelectImage;
        // Resizes the image to the new sprite's pixel size, so the two sprites may differ in size.
        CurrentButtonImage.SetNativeSize();
        StageCount.color = selectColor;
        // Needs a Shadow component on the label object.
        StageCount.gameObject.GetComponent<Shadow>().enabled = true;
        StageCount.GetComponent<RectTransform>().sizeDelta = selectVec;
    }

    public void UnSelectButton()
    {
        ChooseButton.gameObject.SetActive(false);
        CurrentButtonImage.sprite = UnSelectImage;
        CurrentButtonImage.SetNativeSize();
        StageCount.color = unSelectColor;
        StageCount.gameObject.GetComponent<Shadow>().enabled = false;
        StageCount.GetComponent<RectTransform>().sizeDelta = unselectVec;
    }
}
