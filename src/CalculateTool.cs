using System;

/// <summary>
/// 游戏中的数值计算
/// </summary>
public static class CalculateTool
{
    /// <summary>
    /// 完成第id个成就需要的步数：5、15、30、50……
    /// </summary>
    public static int GetAchievementScoreResult(int id)
    {
        return 5 * id * (id + 1) / 2;
    }

    /// <summary>
    /// 第id个成就奖励的金币
    /// </summary>
    public static int GetAchievementGoldNum(int id)
    {
        return 10 * id;
    }

    /// <summary>
    /// 成就进度条：从上一个成就到下一个成就走了多少
    /// </summary>
    public static float GetProgressResult(int steps, float lastScore, float nextScore)
    {
        return (steps - lastScore) / (nextScore - lastScore);
    }

    /// <summary>
    /// 随步数增加的相机速度
    /// </summary>
    public static float GetChangedCameraSpeed(int steps)
    {
        return steps * 0.02f;
    }

    /// <summary>
    /// 第count次复活的价格
    /// </summary>
    public static int GetResurrectionResult(int count)
    {
        return 100 * count;
    }

    /// <summary>
    /// 最高分超过了百分之多少的玩家（0到100）
    /// </summary>
    public static double GetRankingResult(int bestScore)
    {
        return Math.Round(100.0 * bestScore / (bestScore + 50), 1);
    }
}
