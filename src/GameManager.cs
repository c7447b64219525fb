/*
 * Tracks the state of one run: the score, achievement progress, revival cost and camera speed, all
 * kept in a TempInfo instance. A StartSmallJump or StartBigJump message records the ground being
 * left and the jump type. The matching End message adds 1 or 2 steps, unless a revival has just
 * happened, and then checks achievement progress. A completed achievement awards gold, recolours
 * the bar and announces a new camera speed. Resurgence spends gold and places the player relative
 * to the last ground, while Restart, Back and Start reset everything through ResetTempInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour,IMsgReceiver,IMsgSender {
    public Image slider;
    public Image achievementImage;
    [SerializeField]
    private bool isResurgence;//是否复活
    [SerializeField]
    private float time;
    [SerializeField]
    private float jiange;
    private Color sliderColor;
    /// <summary>
    /// Scratch channels for RandomColor; they keep their last values between calls.
    /// </summary>
    private float r;
    private float g;
    private float b;


    /// <summary>
    /// ResetTempInfo copies this into cameraMoveSpeed at the start of each run.
    /// </summary>
    public float originalCameraSpeed = 3.5f;//相机初始速度
    private TempInfo tempInfo = new TempInfo();

    /// <summary>
    /// Starts at 1 and goes up by one for each paid revival. It is passed to GetResurrectionResult,
    /// so the price depends on how many revivals were bought this run. ResetTempInfo sets it back
    /// to 1.
    /// </summary>
    private int resurgenceCount = 1;

    /// <summary>
    /// RandomColor pins one channel to the max value, one to the min value and draws the third at
    /// random.
    /// </summary>
    public float colorMaxValue = 0.95f;
    public float colorMinValue = 0.2f;

    private void Awake()
    {
        // Registering in Awake puts the handlers in place before any Start sends messages.
        RigisterEvents();

    }


    private void Start()
    {
        // Runs in Start, after every object's Awake has registered its handlers, so the UpdataData
        // messages sent by ResetTempInfo can reach their receivers.
        InitData();
    }

    ///<summary> 注册游戏事件 </summary> 
    private void RigisterEvents()
    {
        QMsgDispatcher.RegisterGlobalMsg(this,MessageName.StartSmallJump,OnStartSmallJump);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.StartBigJump, OnStartBigJump);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.EndSmallJump, OnEndSmallJump);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.EndBigJump, OnEndBigJump);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.EndGame, OnEndGame);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.Back, OnBack);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.Resurgence, Resurgence);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.RestartGame, Restart);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        achievementImage.fillAmount = 0;
        ResetTempInfo();
    }


    /// <summary>
    /// 跳到下一块奖励块
    /// </summary>
    private void OnStartSmallJump(params object[] paramList)
    {
        print("开始小跳");
        tempInfo.lastJumpType = JumpType.smallJump;
        // paramList[0] must be the GameObject being jumped from, and it must carry GroundPrefab.
        tempInfo.lastPlayerStandGround = (GameObject)paramList[0];
        tempInfo.lastPlayerStandGround.GetComponent<GroundPrefab>().PlaySamllJumpAnimation();
    }

    /// <summary>
    /// 跳到下一块普通块
    /// </summary>
    private void OnStartBigJump(params object[] paramList)
    {
        print("开始大跳");
        tempInfo.lastJumpType = JumpType.bigJump;
        tempInfo.lastPlayerStandGround = (GameObject)paramList[0];
        tempInfo.lastPlayerStandGround.GetComponent<GroundPrefab>().PlayBigJumpAnimation();
    }

    /// <summary>
    /// 小跳结束，完成得分
    /// </summary>
    private void OnEndSmallJump(params object[] paramList)
    {
        if (!isResurgence)
        {
            // A small jump scores 1 step; OnEndBigJump scores 2.
            tempInfo.steps++;
            QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "Score", tempInfo.steps);

            AchievementHandle();
        }
        // Cleared whether or not scoring was skipped, so only one landing after a revival goes
        // unscored.
        isResurgence = false;
        // Both references point at the landing ground, so a revival before the next jump is placed
        // relative to this ground.
        tempInfo.currentPlayerStandGround = (GameObject)paramList[0];
        tempInfo.lastPlayerStandGround = (GameObject)paramList[0];


    }

    /// <summary>
    /// 大跳结束，完成得分
    /// </summary>
    private void OnEndBigJump(params object[] paramList)
    {
        if (!isResurgence)
        {
            tempInfo.steps += 2;
            QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "Score", tempInfo.steps);
            AchievementHandle();
        }
        isResurgence = false;
        tempInfo.currentPlayerStandGround = (GameObject)paramList[0];
        tempInfo.lastPlayerStandGround = (GameObject)paramList[0];
    }

    private void OnEndGame(params object[] paramList)
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "Score(End)", tempInfo.steps);
        // Shows the price of the next revival, using the current resurgenceCount, with a leading
        // minus sign.
        QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "ResurgenceGoldText", "-" + CalculateTool.GetResurrectionResult(resurgenceCount));
        QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataRank);
    }

    /// <summary>
    /// 返回首页
    /// </summary>
    private void OnBack(params object[] paramList)
    {
        // Moves the camera to the origin, then clears all run state.
        QMsgDispatcher.SendGlobalMsg(this, MessageName.CameraPosChange, Vector2.zero);
        ResetTempInfo();
    }

    public void AchievementHandle()
    {

        // Progress is GetProgressResult(steps, lastAchievementScore, nextAchievementScore). When
        // it reaches 1, the bar empties and achievementId advances. The gold added is the
        // achievementGold computed for the achievement just finished, and only afterwards is
        // achievementGold recomputed for the new id. lastAchievementScore then becomes the current
        // steps, so the next bar counts from here.
        tempInfo.nextAchievementScore = CalculateTool.GetAchievementScoreResult(tempInfo.achievementId);
        achievementImage.fillAmount = CalculateTool.GetProgressResult(tempInfo.steps, tempInfo.lastAchievementScore, tempInfo.nextAchievementScore);
        if (achievementImage.fillAmount >= 1)
        {
            achievementImage.fillAmount = 0;
            tempInfo.achievementId ++ ;
            slider.color = RandomColor();
            DataManager.Instance.Gold += tempInfo.achievementGold;
            // The new speed is cameraMoveSpeed plus GetChangedCameraSpeed(steps). GameController
            // only shows a tip for this message.
            QMsgDispatcher.SendGlobalMsg(this, MessageName.CameraSpeedChange, (tempInfo.cameraMoveSpeed + CalculateTool.GetChangedCameraSpeed(tempInfo.steps)));

            QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "GoldNum", GetComponent<DataManager>().gameInfo.gold);

            tempInfo.achievementGold = CalculateTool.GetAchievementGoldNum(tempInfo.achievementId);

            QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "AchievementText", "+" + tempInfo.achievementGold);

            QMsgDispatcher.SendGlobalMsg(this, MessageName.AddGold, SoundType.SceneEffectSound, AudioSourceName.AddGold);

            tempInfo.lastAchievementScore = tempInfo.steps;
            tempInfo.nextAchievementScore = CalculateTool.GetAchievementScoreResult(tempInfo.achievementId);
        }
    }

    /// <summary>
    /// GameController writes the camera's live speed here at game over and reads it back when
    /// movement restarts.
    /// </summary>
    public float CameraSpeed
    {
        get { return tempInfo.cameraMoveSpeed; }
        set { tempInfo.cameraMoveSpeed = value; }
    }


    /// <summary>
    /// 复活操作
    /// </summary>
    public void Resurgence(params object[] paramsList)
    {

        // The price comes from GetResurrectionResult with the count before it is incremented.
        // EnoughGold is sent before the gold is deducted, so GameController switches panels first.
        if (DataManager.Instance.Gold >= CalculateTool.GetResurrectionResult(resurgenceCount))
        {
            QMsgDispatcher.SendGlobalMsg(this,MessageName.EnoughGold);
            DataManager.Instance.Gold -= CalculateTool.GetResurrectionResult(resurgenceCount);
            resurgenceCount++;

            isResurgence = true;
            // lastPlayerStandGround is null after ResetTempInfo until the first jump starts; without
            // it the player returns to the start, shown there by ResetPos.
            if (tempInfo.lastPlayerStandGround == null)
            {
                ResetPos();
                return;
            }
            QMsgDispatcher.SendGlobalMsg(this, MessageName.ShowPlayer, GetComponent<DataManager>().gameInfo);

            // Offset from the stored ground's local position: 9.2 after a small jump and 10.7
            // after a big one, with y raised by 3. For example, a ground at local (4, -1) after a
            // big jump places the player at (14.7, 2).
            var xChangedNum = 0F;
            if (tempInfo.lastJumpType == JumpType.smallJump)
            {
                xChangedNum = 9.2f;
            }else if (tempInfo.lastJumpType == JumpType.bigJump)
            {
                xChangedNum = 10.7f;
            }
            QMsgDispatcher.SendGlobalMsg(this, MessageName.SetPlayerPos, new Vector2(tempInfo.lastPlayerStandGround.transform.localPosition.x + xChangedNum,tempInfo.lastPlayerStandGround.transform.localPosition.y + 3));

            // The test uses the ground's world x, but the camera is sent to its local x. At a
            // world x of 0 or below, the camera goes to the origin.
            if (tempInfo.lastPlayerStandGround.transform.position.x > 0)
            {
                QMsgDispatcher.SendGlobalMsg(this, MessageName.CameraPosChange, new Vector2(tempInfo.lastPlayerStandGround.transform.localPosition.x, 0));
            }
            else
            {
                QMsgDispatcher.SendGlobalMsg(this, MessageName.CameraPosChange, Vector2.zero);
            }


                

        }
        else
        {
            // When gold is short, only EnEnoughGold is sent; resurgenceCount and isResurgence stay
            // unchanged.
            QMsgDispatcher.SendGlobalMsg(this,MessageName.EnEnoughGold);
        }
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void Restart(params object[] paramsList)
    {
        // Places the camera and player at the origin, then clears the run state.
        ResetPos();
        ResetTempInfo();
    }

    public void ResetPos()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.CameraPosChange, Vector2.zero);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.ShowPlayer, GetComponent<DataManager>().gameInfo);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.SetPlayerPos, Vector2.zero);
    }

    public void ResetTempInfo()
    {
        resurgenceCount = 1;
        achievementImage.fillAmount = 0;
        tempInfo.steps = 0;
        QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "Score", tempInfo.steps);
        tempInfo.achievementId = 1;
        tempInfo.achievementGold = CalculateTool.GetAchievementGoldNum(tempInfo.achievementId);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.UpdataData, "AchievementText", "+" + tempInfo.achievementGold + "金");
        tempInfo.lastAchievementScore = 0;
        tempInfo.currentAchievementScore = tempInfo.steps;
        // A zero here is safe because AchievementHandle recomputes nextAchievementScore from
        // achievementId before using it.
        tempInfo.nextAchievementScore = 0;
        tempInfo.lastPlayerStandGround = null;
        tempInfo.currentPlayerStandGround = null;
        // The camera speed from a previous run is discarded.
        tempInfo.cameraMoveSpeed = originalCameraSpeed;

    }

   public Color RandomColor()
    {
        // The integer Random.Range excludes its max, so k is 0 to 5 and each case can be chosen.
        // For example, k = 2 gives (random, 0.95, 0.2).
        int k = RandomInt(0,6);
        switch (k)
        {
            case 0:
                r = colorMaxValue;
                g = colorMinValue;
                b = RandomFloat();
                break;
            case 1:
                r = colorMaxValue;
                g = RandomFloat();
                b = colorMinValue;
                break;
            case 2:
                r = RandomFloat();
                g = colorMaxValue;
                b = colorMinValue;
                break;
            case 3:
                r = colorMinValue;
                g = colorMaxValue;
                b = RandomFloat();
                break;
            case 4:
                r = colorMinValue;
                g = RandomFloat();
                b = colorMaxValue;
                break;
            case 5:
                r = RandomFloat();
                g = colorMinValue;
                b = colorMaxValue;
                break;
        }
        Debug.Log("图片RGB：" + r + "  " + g + "  " + b);
        sliderColor = new Color(r,g,b);
        return sliderColor;
    }

    public float RandomFloat()
    {
        // The float Random.Range includes both ends, so the free channel can be exactly 0 or 1.
        return Random.Range(0f, 1f);
    }

    public int RandomInt(int min,int max)
    {
        return Random.Range(min, max);
    }

}
