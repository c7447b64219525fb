/*
 * Plays background music and two kinds of one-shot effects in response to global messages, and
 * drives the on/off switch visuals for music and effects. Awake registers every handler, sets both
 * switches to their "on" look, and builds a name-to-clip table from clipList. Each handler unpacks
 * a SoundType and a clip name from its message and passes them to PlaySound, which routes to one
 * of three AudioSources. The switch callbacks are attached later, when a UI object sends
 * "AddButtonEvent" with itself, and they flip the flags that PlaySound checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public enum SoundType
{
    BgSound,            //背景音效
    HeroEffectSound,    //角色音效
    SceneEffectSound    //场景音效
}
public class AudioManager : MonoBehaviour, IMsgReceiver, IMsgSender
{
    public AudioSource bgAudioSource;
    public AudioSource heroEffectAudioSource;
    public AudioSource sceneEffectAudioSource;
    [SerializeField] private bool isEffectAudioOn = true;
    [SerializeField] private bool isBgAudioOn = true;
    /// <summary>
    /// Index 0 is the object shown while music is off and index 1 the one shown while it is on;
    /// EffectMusicSwitchBG uses the same layout.
    /// </summary>
    public GameObject[] BGMusicSwitchBG;
    //0 : FF  1: TT
    public GameObject[] EffectMusicSwitchBG;
    //0 : FF  1 : TT
    public List<AudioClip> clipList = new List<AudioClip>();
    /// <summary>
    /// Keyed by each clip's asset name, so clip names in messages must match the names of clips in
    /// clipList.
    /// </summary>
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        Init();
        InitSwitchBG();
        InitDicData();
    }

    // Start is called before the first frame update
    void Start()
    {

    }
    private void InitSwitchBG()
    {
        // Shows the "on" visuals for both switches whatever values the serialized flags hold.
        BGMusicSwitchBG[0].SetActive(false);
        BGMusicSwitchBG[1].SetActive(true);
        EffectMusicSwitchBG[0].SetActive(false);
        EffectMusicSwitchBG[1].SetActive(true);
    }
    private void Init()
    {
        QMsgDispatcher.RegisterGlobalMsg(this, "StartGame", OnGameStart);
        QMsgDispatcher.RegisterGlobalMsg(this, "PressButton", OnPressButton);
        QMsgDispatcher.RegisterGlobalMsg(this, "StartSmallJump", OnSmallJumpStart);
        QMsgDispatcher.RegisterGlobalMsg(this, "StartBigJump", OnBigJumpStart);
        QMsgDispatcher.RegisterGlobalMsg(this, "EndGame", OnEndGame);
        QMsgDispatcher.RegisterGlobalMsg(this, "Back", OnBack);
        QMsgDispatcher.RegisterGlobalMsg(this, "RestartGame", OnRestartGame);
        QMsgDispatcher.RegisterGlobalMsg(this, "ResurgenceAudio", OnResurgence);
        QMsgDispatcher.RegisterGlobalMsg(this, "AddGold", OnAddGold);
        QMsgDispatcher.RegisterGlobalMsg(this, "AddButtonEvent", ToggleEventRegister);
    }
    public void ToggleEventRegister(params object[] paramsObject)
    {
        // Element 0 picks which switch is being wired ("BGMSwitch" or "EffectSwich") and element 1
        // must be the UIBehaviour to hook; any other key is ignored.
        string audioType = (string)paramsObject[0];
        switch(audioType)
        {
            case "BGMSwitch":
                UIBehaviour ui_BGMSwitch = (UIBehaviour)paramsObject[1];
                ui_BGMSwitch.AddTogleEvent(OnValueChangedBgToogle);
                break;
            case "EffectSwich":
                UIBehaviour ui_EffectSwitch = (UIBehaviour)paramsObject[1];
                ui_EffectSwitch.AddTogleEvent(OnValueChangedEffectToogle);
                break;
            default:
                break;
        }
    }
    private void InitDicData()
    {
        for (int i = 0;i < clipList.Count; i++)
        {
            // Dictionary.Add throws if two clips share a name, so every clip in clipList needs a
            // distinct name.
            clips.Add(clipList[i].name, clipList[i]);
        }
    }
    void OnGameStart(params object[] paramsList)
    {
        PlaySound((SoundType)paramsList[0], (string)paramsList[1]);
    }
    void OnPressButton(params object[] paramsList)
    {
        PlaySound((SoundType)paramsList[0], (string)paramsList[1]);
    }
    void OnSmallJumpStart(params object[] paramsList)
    {
        // Jump messages carry the SoundType and clip name at indexes 1 and 2, one place later than
        // the other messages handled here.
        PlaySound((SoundType)paramsList[1], (string)paramsList[2]);
    }
    void OnBigJumpStart(params object[] paramsList)
    {
        PlaySound((SoundType)paramsList[1], (string)paramsList[2]);
    }
    void OnEndGame(params object[] paramsList)
    {
        PlaySound((SoundType)paramsList[0], (string)paramsList[1]);
    }
    void OnBack(params object[] paramsList)
    {
        PlaySound((SoundType)paramsList[0], (string)paramsList[1]);
    }
    void OnRestartGame(params object[] paramsList)
    {
        PlaySound((SoundType)paramsList[0], (string)paramsList[1]);
    }
    void OnResurgence(params object[] paramsList)
    {
        // A null parameter list is ignored here, unlike the other handlers, which index the list
        // directly.
        if (paramsList == null)
        {
            return;
        }
        PlaySound((SoundType)paramsList[0], (string)paramsList[1]);
    }
    void OnAddGold(params object[] paramsList)
    {
        PlaySound((SoundType)paramsList[0], (string)paramsList[1]);
    }
    /// <summary>
    /// bg音乐开关按钮回调
    /// </summary>
    /// <param name="check"></param>
    void OnValueChangedBgToogle(bool check)
    {
        // Each toggle change also requests the button click sound through the same message system.
        QMsgDispatcher.SendGlobalMsg(this,"PressButton", SoundType.SceneEffectSound,AudioSourceName.Press);

        if(check)
        {
            TurnOnBgSound();
        }
        else
        {
            TurnOffBgSound();
        }
    }
    /// <summary>
    /// 音效开关按钮回调
    /// </summary>
    private void OnValueChangedEffectToogle(bool check)
    {
        QMsgDispatcher.SendGlobalMsg(this, "PressButton", SoundType.SceneEffectSound,AudioSourceName.Press);
        if (check)
        {
            TurnOnEffectSound();
        }
        else
        {
            TurnOffEffectSound();
        }
    }
    /// <summary>
    /// 播放背景音乐，并循环播放
    /// </summary>
    /// <param name="soundName"></param>
    private void PlayBgSound(string soundName)
    {
        if (isBgAudioOn)
        {
            // The clip is only swapped in while music is on; when it is off the request is
            // dropped, and turning music back on later replays whatever clip was last assigned.
            bgAudioSource.clip = clips[soundName];
            bgAudioSource.Play();
            // The game-over clip plays once, and every other background clip loops.
            if (soundName == AudioSourceName.EndGameClip)
                bgAudioSource.loop = false;
            else
                bgAudioSource.loop= true;
        }

    }
    private void TurnOffBgSound()
    {
        Debug.Log("关闭背景音乐");
        // Stop rather than Pause, so TurnOnBgSound restarts the current clip from its beginning.
        bgAudioSource.Stop();
        BGMusicSwitchBG[0].SetActive(true);
        BGMusicSwitchBG[1].SetActive(false);
        isBgAudioOn = false;
    }
    private void TurnOnBgSound()
    {
        Debug.Log("开启背景音乐");
        bgAudioSource.Play();
        BGMusicSwitchBG[0].SetActive(false);
        BGMusicSwitchBG[1].SetActive(true);
        isBgAudioOn = true;
    }
    private void TurnOffEffectSound()
    {

        Debug.Log("关闭音效");
        // Only the flag changes; sounds already started with PlayOneShot keep playing to their
        // end.
        isEffectAudioOn = false;
        EffectMusicSwitchBG[0].SetActive(true);
        EffectMusicSwitchBG[1].SetActive(false);
    }
    private void TurnOnEffectSound()
    {
        Debug.Log("开启音效");
        isEffectAudioOn = true;
        EffectMusicSwitchBG[0].SetActive(false);
        EffectMusicSwitchBG[1].SetActive(true);
    }


    public void PlaySound(SoundType soundType, string soundName)
    {
        // An unknown soundName throws KeyNotFoundException from the dictionary lookup when the
        // matching channel is enabled; effects use PlayOneShot, so overlapping effects do not cut
        // each other off.
        switch (soundType)
        { 
            case SoundType.BgSound:
                PlayBgSound(soundName);
                break;
            case SoundType.HeroEffectSound:
                if (isEffectAudioOn)
                    heroEffectAudioSource.PlayOneShot(clips[soundName]);
                break;
            case SoundType.SceneEffectSound:
                if(isEffectAudioOn)
                    sceneEffectAudioSource.PlayOneShot(clips[soundName]);
                break;
        }
    }
}
