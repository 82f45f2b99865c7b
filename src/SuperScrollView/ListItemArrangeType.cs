using UnityEngine;


namespace SuperScrollView
{
    /// <summary>
    /// Values 0 and 1 lay items out vertically; 2 and 3 horizontally.
    /// </summary>
    public enum ListItemArrangeType
    {
        TopToBottom = 0, //items are arranged in TopToBottm orderly
        BottomToTop = 1, //items are arranged in BottomToTop orderly
        LeftToRight = 2, //items are arranged in LeftToRight orderly
        RightToLeft = 3, //items are arranged in RightToLeft orderly
        
    }
}
