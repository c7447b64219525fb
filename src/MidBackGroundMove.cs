using UnityEngine;

/// <summary>
/// 中间的背景层
/// </summary>
public class MidBackGroundMove : ElraVexSingleton<MidBackGroundMove>, IMsgReceiver
{

    /// <summary>
    /// 背景的移动速度
    /// </summary>
    private float speed;
    // Start is called before the first frame update
    void Start()
    {
        QMsgDispatcher.RegisterGlobalMsg(this,"StartSmallJump", Move);
        QMsgDispatcher.RegisterGlobalMsg(this, "StartBigJump", Move);
        QMsgDispatcher.RegisterGlobalMsg(this,"EndGame",StopMove);

    }

    /// <summary>
    /// 角色死亡时 停止背景移动
    /// </summary>
    /// <param name="pramsList"></param>
    public void StopMove(params object[] pramsList)
    {
        speed = 0;
    }
    /// <summary>
    /// 开始移动
    /// </summary>
    /// <param name="pramsList"></param>
    public void Move(params object[] pramsList)
    {
        // Both jump kinds set the same speed, which stays until EndGame sets it to 0.
        speed = -0.01f;
    }
    /// <summary>
    /// Runs per physics step, so the speed is distance per step: -0.01 at a 0.02 s step is 0.5
    /// units per second.
    /// </summary>
    private void FixedUpdate()
    {
        //友情提示，Translate的单位是米,但是背景是放在地上的，坐标都在第三象限
        //坐标正负与group一样。
        transform.Translate(speed, 0, 0);
        //显示在组件面板上的，都是此物体位置减去父对象的位置
        if(transform.localPosition.x - transform.parent.localPosition.x <= -1.5)
        { 
            // Jumps 3 units forward once 1.5 behind the parent: an offset of -1.5 becomes 1.5. z
            // is forced to -1.
            transform.localPosition = new Vector3(transform.localPosition.x + 3, transform.localPosition.y,-1f);
        }

    }
}
