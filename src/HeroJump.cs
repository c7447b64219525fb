/*
 * Moves the hero in fixed-length hops along x. ClickLeft and ClickRight only raise a request flag
 * while the hero is grounded. Update turns that request into a hop by recording the start point,
 * the target and the arc constants. FixedUpdate then steps a parabola each physics tick until x
 * reaches the target. A ground collision marks the hero grounded again, after which a coroutine
 * snaps x to the rounded target; OnGameEnd stops motion by clearing isLive.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroJump : MonoBehaviour
{
    private bool isClickLeft = false;
    private bool isClickRight = false;

    [HideInInspector]
    public bool isLive = true;//是否存活
    [HideInInspector]
    public bool isOnGround = true;//是否在地面上

    public GameObject test;

    /// <summary>
    /// These starting values are replaced by the short or big jump values before any hop moves the
    /// hero.
    /// </summary>
    private float Speed = 10f;
    private float G = -200f;

    //短跳速度参数
    private float smallJumpSpeed = 8;
    private float smallJumpG = -100;
    //大跳速度参数
    private float bigJumpSpeed = 13;
    private float bigJumpG = -100;

    //最小跳和最大跳的距离
    private float minJumpDistance = 2f;
    private float maxJumpDistance = 4f;
    /// <summary>
    /// The end point of the current hop; zero means no landing snap is pending.
    /// </summary>
    private Vector2 targetPos = Vector2.zero;

    [HideInInspector]
    public float m_time;

    private Vector3 m_ori = Vector3.zero;

    private float m_len;
    private void Awake()
    {
     
    }

    void Start()
    {
        InitStartPosition();
        m_ori = transform.position;
    }

    public void InitStartPosition()
    {//小人初始位置

    }
    /// <summary>
    /// 游戏层调用—游戏结束回调
    /// </summary>
    public void OnGameEnd()
    {
        isLive = false;
    }
    /// <summary>
    /// 游戏层调用—游戏重新开始回调
    /// </summary>
    public void OnGameReStart()
    {
        isLive = true;
        isOnGround = true;
        targetPos = Vector2.zero;
        InitStartPosition();

    }


    public void ClickLeft()
    {
        if (isOnGround)
        {
            isClickLeft = true;
        }
    }
    public void ClickRight()
    {
        if (isOnGround)
        {
            isClickRight = true;
        }
    }
    void Update()
    {

        // If both flags are set in one frame, this block clears both and sets isOnGround false, so
        // only the short hop runs.
        if (isClickLeft)
        {  
            //点击左边
            if (isOnGround)
            {
                m_time = 0f;
                m_ori = transform.position;

                targetPos = new Vector2(transform.position.x + minJumpDistance, transform.position.y);

                isClickLeft = false;
                isClickRight = false;
                isOnGround = false;
                Speed = smallJumpSpeed;
                G = smallJumpG;
            }
           
            
        }

        if (isClickRight)
        {
            //点击右边
            if (isOnGround)
            {
                m_time = 0f;
                m_ori = transform.position;

                targetPos = new Vector2(transform.position.x + maxJumpDistance, transform.position.y);

                isClickLeft = false;
                isClickRight = false;
                isOnGround = false;
                Speed = bigJumpSpeed;
                G = bigJumpG;
            }
                      
        }
    }

    void FixedUpdate()
    {
        BezierMove();

        // This only logs a message and does not end the game.
        if(transform.position.y<-5f)
        {
            print("掉下去了");
        }
    }

    public void BezierMove()
    {
        if(!isOnGround && isLive)
        {
            // Motion stops once x reaches the target, and the hero holds that position until a
            // ground collision.
            if (transform.position.x < targetPos.x)
            {
                m_len = targetPos.x - m_ori.x;
                // G is negative, so y rises from 0 and comes back to 0 at t = |m_len|/Speed. For a
                // short hop, m_len 2 and Speed 8 land at t = 0.25, with the apex at t = 0.125
                // where y = -100·(0.015625 - 0.03125) = 1.5625. A big hop, with m_len 4 and Speed
                // 13, peaks at about 2.37.
                float y = G * (m_time * m_time - Mathf.Abs(m_len) * m_time / Speed);
                float x = Mathf.Sign(m_len) * Speed * m_time;
                transform.position = m_ori + new Vector3(x, y, 0);
                // Because this runs from FixedUpdate, Time.deltaTime returns the fixed physics
                // step.
                m_time += Time.deltaTime;
            }
        }
        if(isOnGround)
        {
            // Before the first hop, after a snap and after a restart the target is zero, so no snap
            // happens.
            if(targetPos==Vector2.zero)
            {
                return;
            }
            if(transform.position.x>=targetPos.x)
            {
                // Rounding lands the hero on a whole-number x; for example, 4.03 becomes 4.
                int num = Mathf.RoundToInt(targetPos.x);
                StartCoroutine(Delay(num));
            }
        }


    }

    /// <summary>
    /// Waits one physics step before snapping, so the snap follows the current hop update; the target
    /// is then cleared, so a landing snaps once.
    /// </summary>
    IEnumerator Delay(int num)
    {
        yield return new WaitForFixedUpdate();
        Vector3.MoveTowards(transform.position, new Vector2(num, targetPos.y), 0.02f);
        transform.position= new Vector2(num, targetPos.y);    
        targetPos = Vector2.zero;
    }



    /// <summary>
    /// 碰撞检测进入地面
    /// </summary>
    /// <param name="other"></param>
    public void OnCollisionEnter(Collision other)
    {    
        if (other.collider.gameObject.tag==TagName.GroundTag)
        {
            // Only Ground-tagged collisions end a hop; any other collision leaves the hero
            // airborne.
            isOnGround = true;
        }

    }


}
