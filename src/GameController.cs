/*
 * Routes the game's screen flow: panel switching, button wiring, stopping the world at game over
 * and restarting it on the next jump. Awake registers handlers with QMsgDispatcher. Buttons
 * announce themselves with an AddButtonEvent message and are bound here by UI name. GameOver
 * copies the camera's live speed into GameManager.CameraSpeed and zeroes camera and background.
 * StartBGAndCameraMove, triggered by either jump message and guarded by isGameOn, restores that
 * speed once. GameManager and DataManager must sit on this same GameObject, because both are
 * fetched with GetComponent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;


public class GameController : MonoBehaviour,IMsgReceiver,IMsgSender{
    /// <summary>
    /// Holds the panel most recently opened by Rank (NoWebPanel or RankPanel), UnlockHero or
    /// Setting. OnClickBlank deactivates whichever panel this holds, so every mask button closes
    /// the last-opened panel rather than a fixed one.
    /// </summary>
    private GameObject onShowPanel;

    public GameObject StartPanel;
    public GameObject PlayPanel;
    public GameObject EndPanel;
    public GameObject UnlockPanel;
    public GameObject RankPanel;
    public GameObject SettingPanel;
    public GameObject NoWebPanel;
    public GameObject speedChangeTip;
    public GameObject tipImages;
    public GameObject logo;
    public GameObject enEnoughGoldTip;
    public Image GameOverImg;

    private GameObject camera;
    private GameObject backGround;
    /// <summary>
    /// Cleared by GameOver and OnEnoughGold. The first jump message afterwards sets it again, so
    /// only that jump restarts camera and background movement; later jumps leave their speeds
    /// alone.
    /// </summary>
    private bool isGameOn;


    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        
        // Each handler runs whenever any sender dispatches the named global message. Both
        // StartSmallJump and StartBigJump lead to StartBGAndCameraMove.
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.EndGame, GameOver);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.CameraSpeedChange, AchievementTipControl);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.StartSmallJump, StartBGAndCameraMove);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.StartBigJump, StartBGAndCameraMove);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.EnEnoughGold, OnEnEnoughGold);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.EnoughGold, OnEnoughGold);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.AddButtonEvent, ButtonEventRegister);
        // Looked up once by tag. The tagged objects must exist when Awake runs and must carry
        // CameraMove and ScrollingBackground, or GameOver and StartBGAndCameraMove fail on null.
        camera = GameObject.FindGameObjectWithTag(TagName.MainCamera);

        backGround = GameObject.FindGameObjectWithTag(TagName.BackGround);


    }

    /// <summary>
    /// paramsObject[0] must be a UIName string and paramsObject[1] the button's UIBehaviour;
    /// unknown names are ignored.
    /// </summary>
    public void ButtonEventRegister(params object[] paramsObject)
    {

        // A non-string first element makes this cast throw. A matching name with no second element
        // fails on the index.
        switch ((string)paramsObject[0])
        {
            case UIName.StartGameBtn:
                UIBehaviour startBtn = (UIBehaviour)paramsObject[1];
                startBtn.AddButtonEvent(StartGame);
                break;
            case UIName.RestartBtn:
                UIBehaviour restartBtn = (UIBehaviour)paramsObject[1];
                restartBtn.AddButtonEvent(RestartGame);
                break;
            case UIName.ResurgenceBtn:
                UIBehaviour resurgenceBtn = (UIBehaviour)paramsObject[1];
                resurgenceBtn.AddButtonEvent(Resurgence);
                break;
            case UIName.ShareBtnA:
                UIBehaviour shareBtn = (UIBehaviour)paramsObject[1];
                shareBtn.AddButtonEvent(ShareA);
                break;
            case UIName.BackBtn:
                UIBehaviour BackBtn = (UIBehaviour)paramsObject[1];
                BackBtn.AddButtonEvent(Back);
                break;
            case UIName.RankBtn:
                UIBehaviour rankbtn = (UIBehaviour)paramsObject[1];
                rankbtn.AddButtonEvent(Rank);
                break;
            case UIName.UnlockHeroBtn:
                UIBehaviour unlockbtn = (UIBehaviour)paramsObject[1];
                unlockbtn.AddButtonEvent(UnlockHero);
                break;
            case UIName.SettingBtn:
                UIBehaviour settingBtn = (UIBehaviour)paramsObject[1];
                settingBtn.AddButtonEvent(Setting);
                break;
            // All three mask names map to OnClickBlank, which closes whatever onShowPanel
            // currently refers to.
            case UIName.UnlockPanelMask:
                UIBehaviour unlockpanelbtn = (UIBehaviour)paramsObject[1];
                unlockpanelbtn.AddButtonEvent(OnClickBlank);
                break;
            case UIName.RankPanelMask:
                UIBehaviour rankpanelbtn = (UIBehaviour)paramsObject[1];
                rankpanelbtn.AddButtonEvent(OnClickBlank);
                break;
            case UIName.SettingPanelMask:
                UIBehaviour settingpanelbtn = (UIBehaviour)paramsObject[1];
                settingpanelbtn.AddButtonEvent(OnClickBlank);
                break;

        }
    }

    private void GameOver(params object[] paramList)
    {
        isGameOn = false;
        EndPanel.SetActive(true);
        PlayPanel.SetActive(false);
        // Sends the player back to the origin as soon as the run ends.
        QMsgDispatcher.SendGlobalMsg(this,MessageName.SetPlayerPos,Vector2.zero);
        // The camera's speed must be saved before the next line zeroes it. StartBGAndCameraMove
        // later reads this value back, so a revival or restart resumes at the speed reached rather
        // than at zero.
        GetComponent<GameManager>().CameraSpeed = camera.GetComponent<CameraMove>().speed;
        camera.GetComponent<CameraMove>().speed = 0;
        backGround.GetComponent<ScrollingBackground>().speed = 0f;
        // Saves only after movement has been stopped.
        GetComponent<DataManager>().SaveData();
        // Fades the image's alpha to 1 over 0.5 seconds; nothing in this class fades it back out.
        GameOverImg.DOFade(1, 0.5f);
    }

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void StartGame()
    {
        StartPanel.SetActive(false);
        PlayPanel.SetActive(true);
        logo.SetActive(false);
        tipImages.SetActive(true);
        // ShowPlayer carries DataManager.gameInfo, and the player is then placed at the origin.
        // Initail returns every pooled ground tile and spawns 20 new ones in a row.
        QMsgDispatcher.SendGlobalMsg(this,MessageName.ShowPlayer,GetComponent<DataManager>().gameInfo);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.SetPlayerPos, Vector2.zero);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.StartGame, SoundType.BgSound, AudioSourceName.FinalBg);
        GroundSpawnManager._instance.Initail();
    }

    /// <summary>
    /// 进入排行榜
    /// </summary>
    public void Rank()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        // With no network, NoWebPanel shows for 1.5 seconds and is hidden by Hide, and OpenRank is
        // not sent. OnClickBlank can also close it, because onShowPanel points to it.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoWebPanel.SetActive(true);
            onShowPanel = NoWebPanel;
            StartCoroutine(Hide(NoWebPanel, 1.5f));
        }else
        {
            RankPanel.SetActive(true);
            onShowPanel = RankPanel;
            QMsgDispatcher.SendGlobalMsg(this,MessageName.OpenRank);
        } 
    }


    /// <summary>
    /// 解锁英雄
    /// </summary>
    public void UnlockHero()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        UnlockPanel.SetActive(true);
        onShowPanel = UnlockPanel;
        HeroManager.Instance.InitUnlockHero();
    }

    /// <summary>
    /// 游戏设置
    /// </summary>
    public void Setting()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        SettingPanel.SetActive(true);
        onShowPanel = SettingPanel;
    }

    /// <summary>
    /// 在游戏结束面板的重新开始
    /// </summary>
    public void RestartGame()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        // isGameOn is already false from GameOver, so the first jump of the new run restarts
        // camera and background.
        PlayPanel.SetActive(true);
        EndPanel.SetActive(false);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.RestartGame, SoundType.BgSound, AudioSourceName.FinalBg);
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Resurgence()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        // Only forwards the request. GameManager.Resurgence checks the gold and answers with
        // EnoughGold or EnEnoughGold, which are handled by OnEnoughGold and OnEnEnoughGold below.
        QMsgDispatcher.SendGlobalMsg(this, MessageName.Resurgence);
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void Back()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        EndPanel.SetActive(false);
        StartPanel.SetActive(true);
        logo.SetActive(true);
        QMsgDispatcher.SendGlobalMsg(this, MessageName.Back, SoundType.BgSound, AudioSourceName.FinalBg);
    }

    /// <summary>
    /// 分享
    /// </summary>
    public void ShareA()
    {
        ShareManager._instance.Share();
    }
    public void ShareB()
    {
        ShareManager._instance.Share();
    }


    /// <summary>
    /// 点击留白部分关闭UI
    /// </summary>
    public void OnClickBlank()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        onShowPanel.SetActive(false);
    }

    /// <summary>
    /// 金钱足够购买
    /// </summary>
    public void OnEnoughGold(params object[] paramsList)
    {
        // A paid revival returns to the play panel. Clearing isGameOn lets the next jump restart
        // the camera at the speed saved in GameOver.
        EndPanel.SetActive(false);
        PlayPanel.SetActive(true);
        isGameOn = false;
        QMsgDispatcher.SendGlobalMsg(this, MessageName.ResurgenceAudio, SoundType.BgSound, AudioSourceName.FinalBg);
    }

    /// <summary>
    /// 金钱不足提示消失
    /// </summary>
    public void OnEnEnoughGold(params object[] paramsList)
    {
        // Shows the not-enough-gold tip, which hides itself after 1.5 seconds.
        enEnoughGoldTip.SetActive(true);
        StartCoroutine(Hide(enEnoughGoldTip, 1.5f));
    }

    public void StartBGAndCameraMove(params object[] paramsList)
    {
        if (!isGameOn)
        {
            isGameOn = true;
            tipImages.SetActive(false);
            // The background speed is fixed at 2, while the camera takes the speed GameManager
            // currently holds.
            camera.GetComponent<CameraMove>().speed = GetComponent<GameManager>().CameraSpeed;
            backGround.GetComponent<ScrollingBackground>().speed = 2F;
        }  
    }

    public void AchievementTipControl(params object[] paramList)
    {
        // Runs on every CameraSpeedChange and ignores the message's payload; the tip hides itself
        // after 1.5 seconds.
        speedChangeTip.SetActive(true);
        StartCoroutine(Hide(speedChangeTip, 1.5f));
    }


    /// <summary>
    /// 隐藏事件
    /// </summary>
    public IEnumerator Hide(GameObject go,float time)
    {
        // WaitForSeconds counts scaled game time, so the delay stretches or shrinks with
        // Time.timeScale.
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }
}
