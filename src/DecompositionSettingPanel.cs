/*
 * Lets the player edit two sets of on/off decomposition flags, one for equipment and one for
 * gemstones, which are kept as 0/1 ints in the shared DecompositionSetting singleton. When the
 * panel is enabled it subscribes its two buttons and copies the singleton's flags into the toggles
 * by index. When it is disabled it unsubscribes them. Both buttons write the toggle states to
 * PlayerPrefs and back to the singleton, then hide the panel; the save button then also calls
 * DecomposeSetSelect on the PackagePageWindow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DecompositionSettingPanel : MonoBehaviour
{
    /// <summary>
    /// Toggle i maps to index i of the singleton's list and to the PlayerPrefs key with suffix i.
    /// The singleton lists must have at least as many entries as these toggle lists, or the loops
    /// index out of range.
    /// </summary>
    public List<Toggle> EquipmentDecomposeToggleList;
    public List<Toggle> GemstoneDecomposeToggleList;

    public Button SaveBtn;
    public Button CancelBtn;
    public PackagePageWindow PackagePageWindow;

    private void OnEnable()
    {
        // Listeners are added on every enable and removed in OnDisable, so each button keeps a
        // single handler across repeated opens.
        SetListener();
        for (int i = 0; i < EquipmentDecomposeToggleList.Count; i++)
        {
            // Only a stored 1 turns a toggle on; any other value shows it off.
            EquipmentDecomposeToggleList[i].isOn = Singleton<DecompositionSetting>.Instance.EquipmentDecomposeList[i] == 1;
        }
        for (int i = 0; i < GemstoneDecomposeToggleList.Count; i++)
        {
            GemstoneDecomposeToggleList[i].isOn = Singleton<DecompositionSetting>.Instance.GemstonDecomposeList[i] == 1;
        }
    }

    void SetListener()
    {
        SaveBtn.onClick.AddListener(SaveDecompoSettingAndDecomposePackage);
        // Cancel still saves: it runs the same write-back as the save button, just without the
        // decomposition step.
        CancelBtn.onClick.AddListener(SaveDecompoSetting);
    }

    void RemoveListener()
    {
        SaveBtn.onClick.RemoveListener(SaveDecompoSettingAndDecomposePackage);
        CancelBtn.onClick.RemoveListener(SaveDecompoSetting);
    }

    private void OnDisable()
    {
        RemoveListener();
    }

    void SaveDecompoSetting()
    {
        for (int i = 0; i < EquipmentDecomposeToggleList.Count; i++)
        {
            // Convert.ToInt32 maps true to 1 and false to 0, matching the == 1 test in OnEnable;
            // for example, toggle 3 on writes EquipmentDecompose3 = 1.
            PlayerPrefs.SetInt(string.Format("EquipmentDecompose{0}", i), Convert.ToInt32( EquipmentDecomposeToggleList[i].isOn));
            Singleton<DecompositionSetting>.Instance.EquipmentDecomposeList[i] = Convert.ToInt32(EquipmentDecomposeToggleList[i].isOn);
        }
        for (int i = 0; i < GemstoneDecomposeToggleList.Count; i++)
        {
            PlayerPrefs.SetInt(string.Format("GemstoneDecompose{0}", i), Convert.ToInt32(GemstoneDecomposeToggleList[i].isOn));
            Singleton<DecompositionSetting>.Instance.GemstonDecomposeList[i] = Convert.ToInt32(GemstoneDecomposeToggleList[i].isOn);
        }
        // Deactivating triggers OnDisable, which removes both button listeners.
        gameObject.SetActive(false);
    }

    void SaveDecompoSettingAndDecomposePackage()
    {
        // Settings are written first so the updated flags are already in the singleton when
        // DecomposeSetSelect runs.
        SaveDecompoSetting();
        PackagePageWindow.DecomposeSetSelect();
    }
}
