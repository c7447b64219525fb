/*
 * Loops grass pieces across the scene. Each frame, any piece at or left of the HideGrassPoint
 * object jumps 40 units to the right. Reset, run on RestartGame and Back, lays the pieces out
 * again 20 units apart.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrassManager : MonoBehaviour,IMsgReceiver {

    public List<GameObject> grassList = new List<GameObject>();
    private GameObject hideGrassPoint;
    private Vector2 pos;
    private float distance = 40F;

    public static GrassManager _instance;

    private void Awake()
    {
        _instance = this;
        QMsgDispatcher.RegisterGlobalMsg(this,MessageName.RestartGame, Reset);
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.Back, Reset);
    }

    private void Start()
    {
        hideGrassPoint = GameObject.Find("HideGrassPoint");
    }

    private void Update()
    {
        GrassMove();
    }

    public void GrassMove()
    {

        foreach (var item in grassList)
        {
            if (item.transform.position.x <= hideGrassPoint.transform.position.x)
            {
                item.transform.position = new Vector2(item.transform.position.x + distance, item.transform.position.y);
            }
        }
    }


    public void Reset(params object[] paramsList)
    {
        // Starting from -20 puts the first piece at x 0, and each later piece is 20 to the right,
        // all at the first piece's y. For example, three pieces land at x 0, 20 and 40.
        pos = new Vector2(-20,grassList[0].transform.position.y);
        foreach (var item in grassList)
        {
            item.transform.position = new Vector2(pos.x + 20,pos.y);
            pos = item.transform.position;
        }



    }


}
