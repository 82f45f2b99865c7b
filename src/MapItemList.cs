/*
 * Holds the world-entry cards in one Inspector array.
 */
using UnityEngine;

public class MapItemList : MonoBehaviour
{
    public MapItemUI[] mapItemUIList;
}
