/*
 * Value object for a copy switch: the copy left, the copy entered, a callback and its payload.
 */
using System;
using UnityEngine;


public class ChangeGameCopyValueObject
{
    public GameCopyEnum previousGameCopy;
    public GameCopyEnum willEnterGameCopy;

    public Action<object> callback;

    public object data;
}
