/*
 * Shows one enemy's sprite and name in an atlas slot and opens MonsterDetailDialog with that
 * enemy's config when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterAtlasItem : MonoBehaviour
{
    public RectTransform monsterPosition;
    public Image monsterImage;
    public Text monsterName;
    public Button atlasBtn;
    private EnemyModelConfig data;

    public void SetData(EnemyModelConfig enemyModelConfig)
    {
        this.data = enemyModelConfig;
        int enemyModelId = enemyModelConfig.enemyPrefab;

        ClearMonster();

        Sprite mosnterAtlas = SingletonMono<UnitManager>.Instance.GetEnemyAtlas(enemyModelId);
        monsterImage.sprite = mosnterAtlas;
        monsterName.text = enemyModelConfig.enemyName;

        // Earlier handlers are cleared so a refilled slot opens only its current enemy.
        atlasBtn.onClick.RemoveAllListeners();
        atlasBtn.onClick.AddListener(OnAtlasBtnClick);
    }

    public void ClearMonster()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
        // runs.
        for (int i = 0; i < monsterPosition.childCount; i++)
        {
            Destroy(monsterPosition.GetChild(i).gameObject);
        }
    }

    private void OnAtlasBtnClick()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.MonsterDetailDialog, data);
    }
}
