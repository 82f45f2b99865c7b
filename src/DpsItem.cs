/*
 * One row of the damage meter. SetData binds a unit and picks a rank badge, and Update rewrites
 * the row's damage and healing figures every frame from that unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DpsItem : MonoBehaviour
{
    public Text DemageText;
    public Text CureText;
    public Image Icon;

    private ControlBase controlBase;

    public Sprite first;
    public Sprite second;
    public Sprite third;
    public Sprite fourth;

    public void SetData(ControlBase controlbase)
    {
        controlBase = controlbase;
        // Only placement units get a badge. Other ControlBase types keep the current icon.
        PlacementPlayerControl placementPlayerControl = controlBase as PlacementPlayerControl;
        if(placementPlayerControl != null)
        {
            // Slot index 0 to 3 picks one of the four badge sprites, and any other index leaves
            // the icon unchanged.
            switch (placementPlayerControl.cachePlacementPlayerControlInfo.placementControlIndex)
            {
                case 0:
                    Icon.sprite = first;
                    break;
                case 1:
                    Icon.sprite = second;
                    break;
                case 2:
                    Icon.sprite = third;
                    break;
                case 3:
                    Icon.sprite = fourth;
                    break;
                default:
                    break;
            }
        }      
    }

    public void Update()
    {
        // Nothing is written until SetData has bound a unit.
        if(controlBase != null)
        {
            // Values are floored to whole numbers, so 12.9 shows as 12.
            DemageText.text = Mathf.Floor(controlBase.Dps).ToString();
            CureText.text = Mathf.Floor(controlBase.Cps).ToString();
        }        
    }
}
