/*
 * Icon for a special-skill buff. SetData picks a texture by buff id and rebinds the button so that
 * a click shows that buff's description in a toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialSkillIconItem : MonoBehaviour
{
    private int buffId;
    public RawImage rawImage;
    public Button button;

    public Texture2D No70Texture;
    public Texture2D No71Texture;
    public Texture2D No72Texture;
    public Texture2D No73Texture;
    public Texture2D No74Texture;
    public Texture2D No75Texture;

    public void SetData(int buffId)
    {
        this.buffId = buffId;
        // Only ids 70 to 75 have textures. Any other id keeps whatever texture was shown before.
        switch (buffId)
        {
            case 70:
                rawImage.texture = No70Texture;
                break;
            case 71:
                rawImage.texture = No71Texture;
                break;
            case 72:
                rawImage.texture = No72Texture;
                break;
            case 73:
                rawImage.texture = No73Texture;
                break;
            case 74:
                rawImage.texture = No74Texture;
                break;
            case 75:
                rawImage.texture = No75Texture;
                break;
        }
        // Previous listeners are dropped, so a rebound icon reports only its latest id.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            // The lambda captures this call's buffId, and the buff is fetched from
            // PlacementBuffManager at click time.
            IBuff buff = Singleton<PlacementBuffManager>.Instance.GetBuff(buffId);

            // The level is set to White before the description is read for the toast.
            buff.SetBuffLevel(EquipmentLevelEnum.White);

            ToastManager.Instance.ShowToast(buff.GetBuffDescribe(), 2);
        });
    }
}
