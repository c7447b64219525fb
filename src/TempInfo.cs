/*
 * Per-run state owned by GameManager: the score in steps, achievement thresholds and gold, the
 * grounds the player last stood on, the last jump type and the camera speed.
 */
using UnityEngine;

public enum JumpType
{
    smallJump,
    bigJump
}

public class TempInfo {
    public int steps;
    public float lastAchievementScore;
    public float currentAchievementScore;
    public float nextAchievementScore;
    public int achievementGold;
    public GameObject currentPlayerStandGround;
    public GameObject lastPlayerStandGround;
    public Vector2 lastPlayerPos;
    public JumpType lastJumpType;
    public int resurgenceCount;
    public int achievementId = 1;
    public float cameraMoveSpeed = 3.5f;
}
