/*
 * Collects, as string constants, the names of UI panels, buttons, score and gold texts, a progress
 * image, masks, setting switches and hero-unlock elements, so code can refer to them by constant.
 */
using UnityEngine;

public class UIName
{
    /// <summary>
    /// 开始界面
    /// </summary>
    public const string StartPanel = "Start";
    /// <summary>
    /// Unlike StartPanel, whose value is Start, these panel constants hold their own names as
    /// values.
    /// </summary>
    public const string UnlockPanel = "UnlockPanel";
    public const string RankPanel = "RankPanel";
    public const string SettingPanel = "SettingPanel";
    

    /// <summary>
    /// 游戏界面
    /// </summary>
    public const string PlayPanel = "Play";

    /// <summary>
    /// 结束界面
    /// </summary>
    public const string EndPanel = "End";


    /// <summary>
    /// 开始界面按钮
    /// </summary>
    public const string StartGameBtn = "StartGameBtn";
    public const string UnlockHeroBtn = "UnlockHeroBtn";
    public const string RankBtn = "RankBtn";
    public const string SettingBtn = "SettingBtn";
    /// <summary>
    /// 结束界面按钮
    /// </summary>
    public const string ShareBtnA = "ShareBtnA";
    public const string RestartBtn = "RestartBtn";
    public const string BackBtn = "BackBtn";
    /// <summary>
    /// Pairs with ResurgenceGoldText further down, which holds the name of the related gold text.
    /// </summary>
    public const string ResurgenceBtn = "ResurgenceBtn";


    /// <summary>
    /// 文本信息
    /// </summary>
    public const string PlayScoreText = "Score";
    /// <summary>
    /// Only the (End) suffix separates this from the play-screen score name, so the two must stay
    /// distinct.
    /// </summary>
    public const string EndScoreText = "Score(End)";
    public const string GoldText = "GoldNum";
    public const string ScoreRecordText = "Highscore";
    public const string AchievementGoldText = "AchievementText";
    public const string ResurgenceGoldText = "ResurgenceGoldText";//复活
    public const string RankText = "RankText";

    /// <summary>
    /// 图片信息
    /// </summary>
    public const string AchievementSliderImage = "AchievementProgress";

    /// <summary>
    /// Mask信息
    /// </summary>
    public const string UnlockPanelMask = "UnlockPanelMask";
    /// <summary>
    /// Each mask name starts with the name of the panel listed above.
    /// </summary>
    public const string RankPanelMask = "RankPanelMask";
    public const string SettingPanelMask = "SettingPanelMask";

    /// <summary>
    /// 设置界面
    /// </summary>
    public const string BGMSwitch = "BGMSwitch";
    /// <summary>
    /// The value is spelled EffectSwich, and any string compared against it must match exactly.
    /// </summary>
    public const string EffectSwich = "EffectSwich";

    /// <summary>
    /// 解锁英雄界面
    /// </summary>
    public const string Using = "Using";
    public const string Price = "Price";
    public const string Use = "Use";
    public const string BuyPanel = "BuyPanel";
    public const string Tip = "Tip";
  



}
