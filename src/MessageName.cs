/// <summary>
/// Defines message keys: integer codes for resource, table-data and state events, and string names
/// for button, jump, menu, game-flow, camera, player, gold and data-update messages. QMsgDispatcher
/// matches handlers to a string name by exact text, so a sender and its receivers must use the same
/// constant.
/// </summary>
public class MessageName
{
    // 资源状态
    public const int ResLoadFinish = 1;

    // 数据表
    public const int TableDataFinish = 2000;
    /// <summary>
    /// Grouped by number range: 1, 2000, then 5000 and 5001.
    /// </summary>
    public const int StateEndEvent = 5000;
    public const int CreateRoleFinsh = 5001;

    /// <summary>
    /// Each string value equals its field name. Editing a value changes which registered handlers a
    /// send reaches, even when callers still compile.
    /// </summary>
    public const string PressButton = "PressButton";

    public const string StartSmallJump = "StartSmallJump";
    public const string StartBigJump = "StartBigJump";
    public const string EndSmallJump = "EndSmallJump";
    public const string EndBigJump = "EndBigJump";

    public const string OpenRank = "OpenRank";
    public const string OpenUnlockHero = "OpenUnlockHero";
    public const string OpenSetting = "OpenSetting";
    public const string StartGame = "StartGame";
    public const string RestartGame = "RestartGame";
    public const string Resurgence = "Resurgence";//复活
    public const string ResurgenceAudio = "ResurgenceAudio";//复活声音
    public const string EndGame = "EndGame";
    public const string Back = "Back";
    public const string Share = "Share";

    public const string CameraSpeedChange = "CameraSpeedChange";
    public const string CameraPosChange = "CameraPosChange";
    public const string ShowPlayer = "ShowPlayer";
    public const string SetPlayerPos = "SetPlayerPos";
    public const string AddButtonEvent = "AddButtonEvent";
    public const string AddGold = "AddGold";
    public const string UpdataData = "UpdataData";
    public const string UpdataRankImage = "UpdataRankImage";
    public const string UpdataRank = "UpdataRank";//更新排行榜
    public const string EnEnoughGold = "EnEnoughGold";
    public const string EnoughGold = "EnoughGold";
}
