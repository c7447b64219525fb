/// <summary>
/// Integer ids are for loading and state events. String names are for gameplay and UI events. Each
/// value must differ from the others of its kind, or two events would collide.
/// </summary>
public class EventDef
{
    // 资源状态
    public const int ResLoadFinish = 1;

    // 数据表
    public const int TableDataFinish = 2000;
    /// <summary>
    /// The integer ids are grouped by area: 1 for resources, 2000 for tables, 5000 and up for
    /// state.
    /// </summary>
    public const int StateEndEvent = 5000;
    public const int CreateRoleFinsh = 5001;

    public const string pressButton = "PressButton";

    public const string startSmallJump = "StartSmallJump";
    public const string startBigJump = "StartBigJump";
    public const string endSmallJump = "EndSmallJump";
    public const string endBigJump = "EndBigJump";

    public const string openRank = "OpenRank";
    public const string openUnlockHero = "OpenUnlockHero";
    public const string openSetting = "OpenSetting";
    public const string startGame = "StartGame";
    public const string restartGame = "RestartGame";
    public const string resurgence = "Resurgence";//复活
    /// <summary>
    /// The value here is "ResurgenceAudio", which differs from the field name.
    /// </summary>
    public const string resurgencedAudio = "ResurgenceAudio";//复活声音
    public const string endGame = "EndGame";
    public const string back = "Back";
    public const string share = "Share";

    public const string cameraSpeedChange = "CameraSpeedChange";
    public const string cameraPosChange = "CameraPosChange";
    public const string showPlayer = "ShowPlayer";
    public const string setPlayerPos = "SetPlayerPos";
    public const string addButtonEvent = "AddButtonEvent";
    public const string addGold = "AddGold";
    public const string UpdataData = "UpdataData";
    public const string UpdataRankImage = "UpdataRankImage";
    public const string UpdataRank = "UpdataRank";//更新排行榜
    public const string enEnoughGold = "EnEnoughGold";
    public const string enoughGold = "EnoughGold";
}
