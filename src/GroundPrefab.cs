/*
 * A ground tile's own behaviour. Each frame, a tile with isCanPool set checks whether it has
 * passed left of the Destructor-tagged object. If so, the Return coroutine asks the spawner for
 * one replacement, drops the tile from the spawner's list and gives it back to the object pool.
 * Jump calls fire animator triggers, and tiles with isReset rebind their animator after 0.5
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GroundPrefab : MonoBehaviour  {

    private GameObject Destructor;
    public bool isCanPool = true;
    public bool isReset;
    private Animator mAnimator;

    private bool isPress;

    private void Start()
    {
        mAnimator = GetComponent<Animator>();
        Destructor = GameObject.FindGameObjectWithTag(TagName.Destructor);
    }

    private void Update()
    {
        if (isCanPool)
        {
            //当地面块超出范围 回收掉并随机生成地面块
            if (transform.position.x < Destructor.transform.position.x)
            {
                HideSelf();

            }
        }

    }
    private void Initail()
    {
        
    }

    /// <summary>
    /// 被按动动画
    /// </summary>
    public void PlayPressAnimation()
    {
        // isPress stops the press trigger from firing again until SetIdleState clears it.
        if (!isPress)
        {
            mAnimator.SetTrigger("press");
            isPress = true;
        }
    }

    /// <summary>
    /// 小跳动画
    /// </summary>
    public void PlaySamllJumpAnimation()
    {
        print("小跳");
        mAnimator.SetTrigger("smallDuang");
        if (isReset)
        {
            ResetGroundHandle();
        }
    }

    /// <summary>
    /// 大跳动画
    /// </summary>
    public void PlayBigJumpAnimation()
    {
        print("大跳");
        mAnimator.SetTrigger("bigDuang");
        if (isReset)
        {
            ResetGroundHandle();
        }
    }

    

    /// <summary>
    /// 重新设置该地面块
    /// </summary>
    public void ResetGroundHandle()
    {
        StartCoroutine(SetIdleState());
    }

    private void HideSelf()
    {
        StartCoroutine(Return());
    }

    
    private IEnumerator Return()
    {
        yield return new WaitForEndOfFrame();
        // The replacement is placed after the spawner's lastGround before this tile leaves the
        // spawner's list and the pool.
        GroundSpawnManager._instance.SpawnGroundPrefab(1);
        GroundSpawnManager._instance.spawnGroundList.Remove(gameObject);
        ObjectPool.instance.ReturnObjectToPool(gameObject);
        gameObject.SetActive(false);
    }


    private IEnumerator SetIdleState()
    {
        yield return new WaitForSeconds(0.5F);
        print("设为idle");
        // Rebind puts the animator back in its default state; clearing isPress re-arms the press
        // animation.
        mAnimator.Rebind();
        isPress = false;
    }
}
