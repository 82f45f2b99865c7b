using System;

namespace PaintCraft.Tools
{
    /// <summary>
    /// The type of a tool's property
    /// </summary>
    public enum BrushPropertyType
    {
        /// <summary>
        /// A fixed value
        /// </summary>
        Fixed,

        /// <summary>
        /// An adjustable value between a minimum and maximum
        /// </summary>
        Adjustable
    }    

    /// <summary>
    /// The status of a brush property
    /// </summary>
    [Flags]
    public enum PointStatus
    {
        /// <summary>
        /// The brush property has not been set to any value
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// The position of the brush property has been set and must be temporarily copied to the render texture
        /// </summary>
        PositionSet = 2,

        /// <summary>
        /// The property was copied temporarily to the render texture
        /// </summary>
        Temporary = 4,

        /// <summary>
        /// The property has a set pressure and is ready to be permanently copied to the render texture
        /// </summary>
        ReadyToApply = 8,

        /// <summary>
        /// The property has been permanently copied to the render texture
        /// </summary>
        CopiedToCanvas = 16,

        /// <summary>
        /// The property has not been copied to the render texture
        /// </summary>
        NotCopiedToCanvas = PointStatus.PositionSet | PointStatus.Temporary | PointStatus.ReadyToApply
    }

    /// <summary>
    /// Flags enum: values combine, so a point can carry both bits (1 | 2 = 3).
    /// </summary>
    [Flags]
    public enum PointType
    {
        /// <summary>
        /// No member is 0, so a cleared value matches neither flag under a bitwise test.
        /// </summary>
        BasePoint = 1,

        /// <summary>
        /// Test with (type &amp; InterpolatedPoint) != 0, since the value may also include
        /// BasePoint.
        /// </summary>
        InterpolatedPoint = 2
    }
}
