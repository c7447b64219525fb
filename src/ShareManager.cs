/*
 * Awake stores the instance in a static field; Share passes a text with the saved best score to
 * ShareSheet.
 */
using UnityEngine;

/// <summary>
/// 分享最高分
/// </summary>
public class ShareManager : MonoBehaviour
{
    public static ShareManager _instance;

    private void Awake()
    {
        _instance = this;
    }

    public void Share()
    {
        ShareSheet.Share("我的最高分是" + DataManager.Instance.gameInfo.maxScoreRecord + "分，快来挑战我吧！");
    }
}
