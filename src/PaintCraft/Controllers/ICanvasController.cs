using PaintCraft.Tools;
using UnityEngine;

namespace PaintCraft.Controllers
{
    /// <summary>
    /// Current camera orientation
    /// </summary>
    public enum CameraOrientation
    {
        /// <summary>
        /// 0,0,0 rotation
        /// </summary>
        Horizontal,

        /// <summary>
        /// 0,180,0 rotation
        /// </summary>
        Horizontal180,

        /// <summary>
        /// 90,0,0 rotation
        /// </summary>
        Vertical90,

        /// <summary>
        /// -90,0,0 rotation
        /// </summary>
        VerticalMinus90
    }

    /// <summary>
    /// How the canvas will be sized
    /// </summary>
    public enum CanvasSizeType
    {
        /// <summary>
        /// Size will be set to the current screen resolution
        /// </summary>
        ScreenSize,

        /// <summary>
        /// Size will be set to a fixed, chosen size
        /// </summary>
        FixedSize,

        /// <summary>
        /// The size of the outline image will be used
        /// </summary>
        OutlineImageSize
    }  
}
