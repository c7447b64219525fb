/*
 * Awake builds a name-to-info map and a name-to-queue map from poolInfo, filling each queue with
 * hidden copies. Taken copies are moved and activated before being handed out; returned ones are
 * hidden and queued behind the others, so a block is reused only after those already waiting.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按PoolInfo预先生成对象，每个对象用PoolObject记下它属于哪个池
/// </summary>
public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; any caller that runs earlier sees null.
    /// </summary>
    public static ObjectPool instance;
    public PoolInfo[] poolInfo;

    private Dictionary<string, PoolInfo> poolInfoDic = new Dictionary<string, PoolInfo>();
    private Dictionary<string, Queue<GameObject>> poolDic = new Dictionary<string, Queue<GameObject>>();

    private void Awake()
    {
        instance = this;
        foreach (var info in poolInfo)
        {
            // A repeated poolName makes Dictionary.Add throw ArgumentException.
            poolInfoDic.Add(info.poolName, info);
            poolDic.Add(info.poolName, new Queue<GameObject>());
            for (int i = 0; i < info.poolSize; i++)
            {
                // Fresh copies go straight through ReturnObjectToPool so they start hidden and
                // counted as pooled.
                ReturnObjectToPool(CreateObject(info));
            }
        }
    }

    private GameObject CreateObject(PoolInfo info)
    {
        GameObject go = Instantiate(info.prefab);
        go.AddComponent<PoolObject>().poolName = info.poolName;
        return go;
    }

    /// <summary>
    /// 从池中取出等待最久的对象；池空时只有不固定大小的池才新建，否则返回null
    /// </summary>
    public GameObject GetObjectFromPool(string poolName, Vector3 position, Quaternion rotation)
    {
        GameObject go;
        // An unknown pool name throws KeyNotFoundException.
        if (poolDic[poolName].Count > 0)
        {
            go = poolDic[poolName].Dequeue();
        }
        else if (!poolInfoDic[poolName].fixedSize)
        {
            go = CreateObject(poolInfoDic[poolName]);
        }
        else
        {
            return null;
        }
        go.transform.position = position;
        go.transform.rotation = rotation;
        // Cleared so the copy can be returned again later.
        go.GetComponent<PoolObject>().isPooled = false;
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// 回收对象并隐藏，已在池中的对象不会重复回收
    /// </summary>
    public void ReturnObjectToPool(GameObject go)
    {
        PoolObject poolObject = go.GetComponent<PoolObject>();
        if (poolObject.isPooled)
        {
            return;
        }
        poolObject.isPooled = true;
        poolDic[poolObject.poolName].Enqueue(go);
        go.SetActive(false);
    }
}
