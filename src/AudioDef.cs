using UnityEngine;

public class AudioDef
{
    public const string SmallJumpClip = "SmallJump";
    public const string BigJumpClip = "BigJump";
    public const string PressButtonClip = "Press";
    public const string EndGameClip = "GameOver";
    public const string Bg1 = "FinalBg";
    /// <summary>
    /// Bg1 and Bg2 name the same clip, so both play identical music.
    /// </summary>
    public const string Bg2 = "FinalBg";
    public const string AddGold = "AddGold";

}
