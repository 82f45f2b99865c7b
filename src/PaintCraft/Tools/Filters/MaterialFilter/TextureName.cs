using UnityEngine;

namespace PaintCraft.Tools.Filters.MaterialFilter
{
    /// <summary>
    /// Texture name
    /// </summary>
    public enum TextureName
    {
        /// <summary>
        /// The _MainTex texture
        /// </summary>
        Main,

        /// <summary>
        /// The _TileTex texture
        /// </summary>
        Tile
    }  
}
