/*
 * Keeps an inspector-assigned list of GoodsItem slots; Init has an empty body.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoodsItemList : MonoBehaviour
{

    public List<GoodsItem> mItemList;
    public void Init()
    {
        
    }
}
