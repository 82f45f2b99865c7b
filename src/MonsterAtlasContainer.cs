/*
 * Fills a fixed set of MonsterAtlasItem slots from a list of enemy configs: slot i shows entry i,
 * and slots past the list's end are hidden, so one config leaves slot 1 hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterAtlasContainer : MonoBehaviour
{
    public List<MonsterAtlasItem> monsterAtlasItemList;

    public void SetData(List<EnemyModelConfig> enemyModelConfigList)
    {
        for (int i = 0; i < monsterAtlasItemList.Count; i++)
        {
            MonsterAtlasItem item = monsterAtlasItemList[i];

            if (enemyModelConfigList.Count < i + 1)
            {
                item.gameObject.SetActive(false);
            }
            else
            {
                item.gameObject.SetActive(true);
                item.SetData(enemyModelConfigList[i]);
            }
        }
    }
}
