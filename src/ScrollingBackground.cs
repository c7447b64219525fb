/*
 * Keeps one randomly chosen background active, picking a new one at start, on restart and on back.
 * FixedUpdate meanwhile scrolls the texture offset of every background in the list horizontally at
 * speed units per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingBackground : MonoBehaviour, IMsgReceiver
{
    /// <summary>
    /// 背景移动速度
    /// </summary>
    public float speed;
    public List<GameObject> bgList = new List<GameObject>();

    private void Start()
    {
        QMsgDispatcher.RegisterGlobalMsg(this, "StartGame", OnGameStart);
        QMsgDispatcher.RegisterGlobalMsg(this, "RestartGame", OnGameReStart);
        QMsgDispatcher.RegisterGlobalMsg(this, "Back", OnGameBack);
        RandomBG();
    }
    private void FixedUpdate()
    {
        foreach (var item in bgList)
        {
            // Reading Renderer.material gives each renderer its own material instance, so the
            // offset change affects only that object.
            Material material = item.GetComponent<Renderer>().material;
            material.mainTextureOffset = new Vector2(material.mainTextureOffset.x + speed * Time.deltaTime, 0);
        }
    }
    public void OnGameStart(params object[] paramsList)
    {
        
    }
    public void OnGameReStart(params object[] paramsList)
    {
        RandomBG();
    }
    public void OnGameBack(params object[] paramsList)
    {
        RandomBG();
    }
    public void RandomBG()
    {
        foreach (var item in bgList)
        {
            item.SetActive(false);
        }
        // Random.Range with ints excludes the upper bound, so the index lies between 0 and Count
        // minus 1; an empty list makes the lookup throw.
        int index = Random.Range(0, bgList.Count);
        bgList[index].SetActive(true);
    }
}
