using UnityEngine;

public class UIBase : MonoBehaviour
{
	/// <summary>
	/// 进入（显示调用）此函数
	/// </summary>
	/// <param name="data"></param>
	public virtual void DoOnEntering(object data)
	{
		// Each entry pushes one back-key callback, and DoOnExiting pops one, so entries and exits
		// must pair. Pausing and resuming leave the stack unchanged.
		SingletonMono<InputKeyManager>.Instance.RegistBackKey(HidePanel);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 暂停（隐藏调用）此函数
	/// </summary>
	/// <param name="data"></param>
	public virtual void DoOnPausing(object data)
	{
		gameObject.SetActive(false);
	}


	/// <summary>
	/// 继续（重显示调用）此函数
	/// </summary>
	/// <param name="data"></param>
	public virtual void DoOnResuming(object data)
	{
		gameObject.SetActive(true);
	}


	/// <summary>
	/// 退出（销毁调用）此函数
	/// </summary>
	/// <param name="data"></param>
	public virtual void DoOnExiting(object data)
	{
		gameObject.SetActive(false);
		// This pops whatever is on top of the stack, not necessarily this panel's callback.
		SingletonMono<InputKeyManager>.Instance.UnRegistBackKey();
	}

	public virtual void HidePanel()
	{
		SingletonMono<UIManager>.Instance.HidePanel(null);
	}
}
