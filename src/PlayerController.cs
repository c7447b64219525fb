/*
 * A tap on the left half starts a small jump and on the right a big one through HeroJump, each
 * announced with the standing block and its jump sound. The first ground contact after being
 * airborne sends the matching landing message, and a drop below y -5 ends the round with EndGame.
 * Rounds start with the ShowPlayer message.
 */
using UnityEngine;

/// <summary>
/// 玩家控制：点击屏幕左半边小跳，右半边大跳；起跳、落地和掉落时发送消息
/// </summary>
public class PlayerController : MonoBehaviour, IMsgReceiver, IMsgSender
{
    private HeroJump heroJump;
    /// <summary>
    /// 是否接收点击，ShowPlayer后开始，游戏结束时停止
    /// </summary>
    private bool isPlaying;
    /// <summary>
    /// 脚下的地面块
    /// </summary>
    private GameObject standGround;
    /// <summary>
    /// 是否在空中：起跳、显示玩家和掉落后为true，落地后为false，一次落地只发一次消息
    /// </summary>
    private bool isInAir = true;
    /// <summary>
    /// Remembered at take-off so the landing reports EndSmallJump or EndBigJump to match.
    /// </summary>
    private JumpType lastJumpType;

    private void Awake()
    {
        heroJump = GetComponent<HeroJump>();
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.ShowPlayer, ShowPlayer);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.SetPlayerPos, SetPlayerPos);
    }

    private void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        if (transform.position.y < -5f)
        {
            heroJump.OnGameEnd();
            isPlaying = false;
            isInAir = true;
            QMsgDispatcher.SendGlobalMsg(this, MessageName.EndGame, SoundType.BgSound, AudioSourceName.EndGameClip);
        }
        else if (Input.GetMouseButtonDown(0) && heroJump.isOnGround)
        {
            if (Input.mousePosition.x < Screen.width / 2f)
            {
                lastJumpType = JumpType.smallJump;
                isInAir = true;
                heroJump.ClickLeft();
                QMsgDispatcher.SendGlobalMsg(this, MessageName.StartSmallJump, standGround, SoundType.HeroEffectSound, AudioSourceName.SmallJumpClip);
            }
            else
            {
                lastJumpType = JumpType.bigJump;
                isInAir = true;
                heroJump.ClickRight();
                QMsgDispatcher.SendGlobalMsg(this, MessageName.StartBigJump, standGround, SoundType.HeroEffectSound, AudioSourceName.BigJumpClip);
            }
        }
    }

    /// <summary>
    /// 落到地面块上：按下地面块，并按上一次跳跃的类型发送落地消息
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag != TagName.GroundTag || !isInAir)
        {
            return;
        }
        isInAir = false;
        standGround = collision.gameObject;
        // Outside a round, such as a fall onto the ground before ShowPlayer, the block is still
        // recorded but gets no press and no message.
        if (isPlaying)
        {
            standGround.GetComponent<GroundPrefab>().PlayPressAnimation();
            QMsgDispatcher.SendGlobalMsg(this, lastJumpType == JumpType.smallJump ? MessageName.EndSmallJump : MessageName.EndBigJump, standGround);
        }
    }

    /// <summary>
    /// 显示当前使用的英雄
    /// </summary>
    public void ShowPlayer(params object[] paramsList)
    {
        GameInfo gameInfo = (GameInfo)paramsList[0];
        foreach (Transform child in transform)
        {
            // Every child must carry HeroInfo, else this throws; exactly the matching hero stays
            // active.
            child.gameObject.SetActive(child.GetComponent<HeroInfo>().heroId == gameInfo.currentHeroId);
        }
        heroJump.OnGameReStart();
        isPlaying = true;
        isInAir = true;
    }

    public void SetPlayerPos(params object[] paramsList)
    {
        // The argument must be a boxed Vector2, else unboxing throws InvalidCastException; z
        // becomes 0.
        transform.position = (Vector2)paramsList[0];
    }
}
