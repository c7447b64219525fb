using UnityEngine;

public class AudioSourceName
{
    public const string SmallJumpClip = "SmallJump";
    public const string BigJumpClip = "BigJump";
    public const string Press = "Press";
    public const string EndGameClip = "GameOver";
    public const string FinalBg = "FinalBg";
    /// <summary>
    /// FinalBg and Bg2 name the same clip, so both play identical music.
    /// </summary>
    public const string Bg2 = "FinalBg";
    public const string AddGold = "AddGold";

}
