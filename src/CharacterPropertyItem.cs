/*
 * Holds references to an add button, a subtract button and a change-count text for one character
 * property.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharacterPropertyItem : MonoBehaviour
{
    public Button AddPropertyBtn;
    public Button SubPropertyBtn;
    public TextMeshProUGUI ChangeCount;
    public void AddPropertyClick()
    {

    }
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
