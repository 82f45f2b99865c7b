/*
 * Serializable colour styles for animated text, with None as the zero default.
 */
using System;


[Serializable]
public enum TextAnimationType
{
    None,
    Yellow,
    Green,
    Red,
    Purple
}
