/*
 * A pooled toast view: Show reparents it under the manager's canvas, resets scale and position,
 * brings it to the front, tweens it up 500 units over 0.5 s and schedules ExitDone after
 * duringTime seconds, which hands it back to the pool and hides it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    public Image Background;
    public Text ToastStr;
    
    /// <summary>
    /// 短时间
    /// </summary>
    public const float DURING_SHOR = 2;
    private float duringTime = DURING_SHOR;
    private float DoMoveY = 500;

    public void SetDuring(float duringTime)
    {
        this.duringTime = duringTime;
    }

    public void SetText(string str)
    {
        ToastStr.text = str;
    }

    public void Show()
    {
        transform.SetParent(ToastManager.Instance.ShowCanvas.transform);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.SetAsLastSibling();
        EnterDone();
        transform.DOLocalMoveY(DoMoveY, 0.5f);
    }
    
    private void EnterDone()
    {
        Invoke(nameof(ExitDone), duringTime);
    }
    
    private void ExitDone()
    {
        ToastManager.Instance.ReturnToast(this);
        gameObject.SetActive(false);
    }
}
