/*
 * Drives the bottom tab bar. Five toggles each open one window through UIManager when switched on,
 * and switching a toggle off does nothing. Handlers are attached in Awake and removed in
 * OnDestroy. Start turns the Character tab on so its window opens first, and the shop toggle also
 * hides its red-dot marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomMenuUI : SingletonMono<BottomMenuUI>
{
    public Toggle CharacterTge;
    public Toggle PackageTge;
    public Toggle MapTge;
    public Toggle BuileEquipmentTge;
    public Toggle ShopTge;
    public GameObject shopRedPoint;
    private void Awake()
    {
        SetToggleListener();
    }
    private void Start()
    {
        // Unity's Toggle only raises onValueChanged when the value actually changes, so if this
        // tab is already on in the scene, no window is opened here.
        CharacterTge.isOn = true;
    }
    private void OnDestroy()
    {
        CharacterTge.onValueChanged.RemoveListener(CharacterTgeClick);
        PackageTge.onValueChanged.RemoveListener(PackageTgeClick);
        MapTge.onValueChanged.RemoveListener(MapTgeClick);
        BuileEquipmentTge.onValueChanged.RemoveListener(BuileEquipmentTgeClick);
        ShopTge.onValueChanged.RemoveListener(ShopTgeClick);
    }
    /// <summary>
    /// Awake already calls this, so calling it again registers every handler a second time.
    /// </summary>
    public void SetToggleListener()
    {
        CharacterTge.onValueChanged.AddListener(CharacterTgeClick);
        PackageTge.onValueChanged.AddListener(PackageTgeClick);
        MapTge.onValueChanged.AddListener(MapTgeClick);
        BuileEquipmentTge.onValueChanged.AddListener(BuileEquipmentTgeClick);
        ShopTge.onValueChanged.AddListener(ShopTgeClick);
    }

    private void CharacterTgeClick(bool ison)
    {
        if (ison)
        {
            UIManager.Instance.ShowPanel(UIWindowType.CharacterWindow);
        }
    }
    private void PackageTgeClick(bool ison)
    {
        if (ison)
        {
            UIManager.Instance.ShowPanel(UIWindowType.PackagePageWindow);
        }
    }
    private void MapTgeClick(bool ison)
    {
        if (ison)
        {
            UIManager.Instance.ShowPanel(UIWindowType.MapPageWindow);
        }
    }
    private void BuileEquipmentTgeClick(bool ison)
    {
        if (ison)
        {
            UIManager.Instance.ShowPanel(UIWindowType.BuildEquipmentWindow);
        }
    }
    private void ShopTgeClick(bool ison)
    {
        // This runs before the isOn check, so the marker is hidden whether the shop tab turns on
        // or off.
        shopRedPoint.gameObject.SetActive(false);
        if (ison)
        {
            UIManager.Instance.ShowPanel(UIWindowType.ShopWindow);
        }
    }

}
