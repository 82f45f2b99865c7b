/// <summary>
/// One game copy (the main campaign or a dungeon); GameCopyManager forwards to the current one.
/// </summary>
public interface IGameCopy
{
    StageInfo GenerateStageInfo(int level);

    void CreateStageEnemy();

    void GenerateReward(int stage, int wave, bool autoSave = true);

    void StageEnd();

    void StageFail();

    void MakeStageEndDecision();

    void MakeStageFailDecision();

    bool OnUserChangeGameCopy();

    void WaveClear();

    string GetGameCopyWaveDescribe();

    string GetGameCopyTexture();

    int GetRestCount();

    GameCopyTotalReward GetTotalReward();

    EnemyModelConfig GetEnemyModelConfig(int enemyId);

    int GetTicketCount();

    void SetTicketCount(int count);
}
