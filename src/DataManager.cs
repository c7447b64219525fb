/*
 * Holds the saved player profile (best score, gold, selected hero and unlocked heroes) in a
 * GameInfo object backed by PlayerPrefs. Start loads these values, broadcasts gold and best score
 * through "UpdataData", and then registers for messages. Restart and back reload the profile from
 * PlayerPrefs, incoming "Score" updates raise the best score, and rank requests turn the best
 * score into a percentage sent to the UI and to RankManager.
 */
using UnityEngine;


[System.Serializable]
public class GameInfo
{
    public int maxScoreRecord;
    public int gold;
    public int currentHeroId;
    public int[] UnlockedHeroId;
}

public class DataManager : ElraVexSingleton<DataManager>,IMsgReceiver,IMsgSender
{
    [HideInInspector]
    public GameInfo gameInfo = new GameInfo();
    
    /// <summary>
    /// It starts at 7, so the first OnOpenRank call reaches 8 and computes the rank at once. After
    /// that UpdataRank resets it to 0, so a recompute happens on every eighth opening unless
    /// "UpdataRank" arrives directly.
    /// </summary>
    private int openRankCount = 7;
    public int Gold
    {
        get { return gameInfo.gold; }
        set 
        {
            // Every assignment saves the whole profile and broadcasts the new total, even when the
            // value is unchanged.
            gameInfo.gold = value;
            SaveData();
            QMsgDispatcher.SendGlobalMsg(this,"UpdataData", "GoldNum", gameInfo.gold);
        }
    }
    private void Start()
    {
        InitGameInfo();
        EnterGameInitailData();
        SendGoldData();
        SendScoreRecordData();
        RegisterEvent();
    }
    private void InitGameInfo()
    {
        gameInfo.UnlockedHeroId = HeroManager.Instance.GetUnlockHeroID();
    }
    public void EnterGameInitailData(params object[] paramsList)
    {
        gameInfo.maxScoreRecord = PlayerPrefs.GetInt("maxScoreRecord",0);
        // Falls back to 500000 gold when no value has been saved.
        gameInfo.gold = PlayerPrefs.GetInt("gold",500000);
        gameInfo.currentHeroId = PlayerPrefs.GetInt("currentHeroId",0);
        gameInfo.UnlockedHeroId = PlayerPrefsX.GetIntArray("unlockHeroId");
    }
    public void SaveData()
    {
        PlayerPrefs.SetInt("maxScoreRecord", gameInfo.maxScoreRecord);
        PlayerPrefs.SetInt("gold", gameInfo.gold);
        PlayerPrefs.SetInt("currentHeroId", gameInfo.currentHeroId);
        PlayerPrefsX.SetIntArray("unlockHeroId", gameInfo.UnlockedHeroId);
    }
    public void SendGoldData()
    {
        QMsgDispatcher.SendGlobalMsg(this, "UpdataData", "GoldNum", gameInfo.gold);
    }
    public void SendScoreRecordData()
    {
        QMsgDispatcher.SendGlobalMsg(this, "UpdataData", "Highscore", gameInfo.maxScoreRecord);
    }
    public void RegisterEvent()
    {
        QMsgDispatcher.RegisterGlobalMsg(this, "RestartGame", EnterGameInitailData);
        QMsgDispatcher.RegisterGlobalMsg(this, "UpdataData", ScoreRecordControl);
        QMsgDispatcher.RegisterGlobalMsg(this, "OpenRank", OnOpenRank);
        QMsgDispatcher.RegisterGlobalMsg(this, "UpdataRank", UpdataRank);
        QMsgDispatcher.RegisterGlobalMsg(this, "Back", EnterGameInitailData);
    }
    public int GetCurrentHeroId()
    {
        return gameInfo.currentHeroId;
    }
    public void SetCurrentHeroId(int id)
    {
        gameInfo.currentHeroId = id;
        // Only the hero id key is written here; the other fields are persisted by SaveData.
        PlayerPrefs.SetInt("currentHeroId", gameInfo.currentHeroId);
        Debug.Log("当前角色ID："+gameInfo.currentHeroId);
    }
    public int[] GetUnlockHeroId()
    {
        return gameInfo.UnlockedHeroId;
    }
    public void SetUnlockHeroId(int[] arr)
    {
        gameInfo.UnlockedHeroId = arr;
    }
    /// <summary>
    /// 更新当前游戏记录的最高纪录
    /// </summary>
    public void ScoreRecordControl(params object[] paramsList)
    {
        // DataManager also sends "UpdataData" itself, but only messages tagged "Score" with a
        // value above the stored record get through.
        if (((string)paramsList[0]) == "Score" && (int)paramsList[1] > gameInfo.maxScoreRecord)
        {
            gameInfo.maxScoreRecord = (int)paramsList[1];
            SendScoreRecordData();
        }
    }
    /// <summary>
    /// 打开排行榜时设置对应的等级
    /// </summary>
    /// <param name="paramsList"></param>
    private void OnOpenRank(params object[] paramsList)
    {
        openRankCount++;
        if (openRankCount >= 8)
        {
            UpdataRank();
        }
    }
    public void UpdataRank(params object[] paramsList)
    {
        double res = CalculateTool.GetRankingResult(gameInfo.maxScoreRecord);
        // Example: a result of 85 becomes the text "85%".
        string str = res + "%";
        QMsgDispatcher.SendGlobalMsg(this, "UpdataData", "RankText", str);
        QMsgDispatcher.SendGlobalMsg(this,"UpdataRankImage", res );
        openRankCount = 0;
    }

}
