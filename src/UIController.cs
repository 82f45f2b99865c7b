/*
 * Switches among three root panels: each Show method activates one of entryUI, skillUI or battleUI
 * and deactivates the other two. Awake publishes this component through the static instance.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
    public static UIController instance;
    public GameObject entryUI;
    public GameObject skillUI;
    public GameObject battleUI;   
    void Awake () {
        // Calls made through instance before this Awake runs find it null, and a second
        // UIController would replace this one.
        instance = this;
    }

    public void OnEnable()
    {
    }
    public void ShowSkillUI()
    {
        entryUI.gameObject.SetActive(false);
        skillUI.gameObject.SetActive(true);
        battleUI.gameObject.SetActive(false);
    }
    public void ShowbattleUI()
    {
        entryUI.gameObject.SetActive(false);
        skillUI.gameObject.SetActive(false);
        battleUI.gameObject.SetActive(true);
    }
    public void ShowEntryUI()
    {
        entryUI.gameObject.SetActive(true);
        skillUI.gameObject.SetActive(false);
        battleUI.gameObject.SetActive(false);
    }
}
