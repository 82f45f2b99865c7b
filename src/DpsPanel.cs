/*
 * Toggles the damage meter and fills its rows. The button flips the panel open or shut, and both
 * opening it and a game restart rebuild the rows from UnitManager's player list. Handlers are
 * added in OnEnable and removed in OnDisable, so they live only while this object is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DpsPanel : MonoBehaviour
{
    public Button dpsShowBtn;

    public GameObject gameObjctPanel;

    public List<DpsItem> dpsItems;

    private void OnEnable()
    {
        dpsShowBtn.onClick.AddListener(DpsPanelEnable);
        SingletonMono<GameControl>.Instance.onRestart += SetDpsItemShow;
    }
    private void OnDisable()
    {
        dpsShowBtn.onClick.RemoveListener(DpsPanelEnable);
        SingletonMono<GameControl>.Instance.onRestart -= SetDpsItemShow;
    }

    private void DpsPanelEnable()
    {
        gameObjctPanel.SetActive(!gameObjctPanel.activeSelf);
        // Rows are rebuilt only when the toggle opens the panel, not when it closes it.
        if (gameObjctPanel.activeSelf)
        {
            SetDpsItemShow();
        }
    }

    public void SetDpsItemShow()
    {
        // Every row is hidden first, so rows beyond the current player count stay off.
        foreach(DpsItem dpsItem in dpsItems)
        {
            dpsItem.gameObject.SetActive(false);
        }

        // Row i shows player i, in list order.
        for(int i =0;i<SingletonMono<UnitManager>.Instance.GetPlayerList().Count;i++)
        {
            dpsItems[i].SetData(SingletonMono<UnitManager>.Instance.GetPlayerList()[i]);
            dpsItems[i].gameObject.SetActive(true);
        }
    }
}
