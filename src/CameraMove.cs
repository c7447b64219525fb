/*
 * Scrolls the camera along world x every frame: Update chooses the speed and LateUpdate applies
 * it. The base speed and the position come from global messages. Once "StartGame" supplies the
 * player, the camera uses a fixed speed of 10 whenever the player is ahead of it, so it catches
 * up.
 */
using UnityEngine;

public class CameraMove: MonoBehaviour, IMsgReceiver, IMsgSender
{
    public float speed;
    [SerializeField] private float moveSpeed;
    [SerializeField] private GameObject Player;  
    public void Start()
    {
        QMsgDispatcher.RegisterGlobalMsg(this, "CameraSpeedChange", SetSpeed);
        QMsgDispatcher.RegisterGlobalMsg(this, "CameraPosChange", SetPosition);
        QMsgDispatcher.RegisterGlobalMsg(this, "StartGame", OnGameStart);
    }  
    public void Update()
    {
        IgnoreCameraMoveBeyondMid();
    }
    private void LateUpdate()
    {
        Move();
    }

    /// <summary>
    /// 游戏开始,找到主角的Gameobject
    /// </summary>
    /// <param name="paramsList"></param>
    private void OnGameStart(params object[] paramsList)
    {
        Player = GameObject.FindGameObjectWithTag(TagName.Player);
    }

    /// <summary>
    /// 主角超出摄像机的x坐标，相机加速
    /// </summary>
    private void IgnoreCameraMoveBeyondMid()
    {
        if (Player != null)
        {
            // Example: with the camera at x 3 and the player at x 4 the speed becomes 10; with the
            // player at x 2 it falls back to the message-set speed.
            if (Player.transform.position.x > transform.position.x)
            {
                moveSpeed = 10;
            }
            else
                moveSpeed = speed;
        }
    }
    private void Move()
    {
        transform.Translate(moveSpeed * Time.deltaTime, 0, 0, Space.World);
    }

    /// <summary>
    /// 设置位置的速度
    /// </summary>
    /// <param name="paramsList"></param>
    public void SetSpeed(params object[] paramsList)
    {
        // The boxed value must be a float; an int or double in the message would fail this
        // unboxing cast.
        speed =(float)paramsList[0];
    }
    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="paramsList"></param>
    public void SetPosition(params object[] paramsList)
    {
        // The Vector2 is widened to a Vector3 with z set to 0.
        transform.position = (Vector2)paramsList[0];
    }
}
