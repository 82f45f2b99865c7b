/*
 * Activates itself on entering and does nothing on exiting or pausing.
 */
using UnityEngine;

public class MaskWindow : UIBase
{

    public override void DoOnEntering(object data)
    {
        gameObject.SetActive(true);
        // The last sibling draws over its siblings.
        transform.SetAsLastSibling();
    }

    public override void DoOnExiting(object data)
    {
    }

    public override void DoOnPausing(object data)
    {
    }
}
