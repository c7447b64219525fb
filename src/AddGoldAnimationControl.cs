/*
 * Plays a one-shot gold pickup effect. On the global "AddGold" message it shows the object tagged
 * "GoldAnimation" and tweens it with DOTween to a fixed local position over one second. It then
 * snaps the object back to its starting position and hides it. Start must run before the first
 * message arrives, because it both finds the object and registers the handler.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddGoldAnimationControl : MonoBehaviour, IMsgReceiver
{
    private GameObject anim;
    private Vector3 originalPos;
    private Vector3 targetPos;
    void Start()
    {
        anim = GameObject.FindGameObjectWithTag("GoldAnimation");
        originalPos = new Vector3(-153, -173.2f, 0);
        targetPos = new Vector3(-157.6f, -3.8147e-06f, 0);
        QMsgDispatcher.RegisterGlobalMsg(this, "AddGold", OnAddGold);
    }
    public void OnAddGold(params object[] paramsList)
    {
        anim.gameObject.SetActive(true);
        StartCoroutine(ObjectMove());
    }
    public IEnumerator ObjectMove()
    {
        yield return new WaitForEndOfFrame();
        Tweener tw = anim.transform.DOLocalMove(targetPos, 1f);
        tw.OnComplete(OnComplete);
    }
    public void OnComplete()
    {
        anim.transform.localPosition = originalPos;
        anim.gameObject.SetActive(false);
    }

}
