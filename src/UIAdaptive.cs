using UnityEngine;

/// <summary>
/// Stretches this RectTransform to the screen's pixel size, once in Start, so later resolution or
/// orientation changes are not followed.
/// </summary>
public class UIAdaptive : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
