/*
 * Lays ground tiles from the object pool in a row to the right. Each tile's x is the previous
 * tile's x plus a gap from RandomGroundDistance. Every spawned tile is recorded in
 * spawnGroundList, so ReturnAllSpawnGround can pool them all on Back or before Initail spawns a
 * fresh set. Initail runs both on the RestartGame message and directly from
 * GameController.StartGame.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundSpawnManager : MonoBehaviour,IMsgReceiver {
    [SerializeField]
    private const float zeroDistance = 1.5F;
    [SerializeField]
    private const float normalDistance = 3F;
    public static GroundSpawnManager _instance;
    [SerializeField]
    private GameObject lastGround;
    [SerializeField]
    private GameObject groundPrefabsContains;
    [SerializeField]
    private int zeroDistanceCount = 4;
    private int normalDistanceCount;
    
    [SerializeField]
    private Vector3 groundPosition = Vector3.zero;


    public List<GameObject> spawnGroundList = new List<GameObject>();
    public GameObject[] groundPrefabs;
  

    private void Awake()
    {
        _instance = this;
        QMsgDispatcher.RegisterGlobalMsg(this,MessageName.RestartGame, Initail);
        QMsgDispatcher.RegisterGlobalMsg(this,MessageName.Back, OnHideAllGround);
    }

    private void Update()
    {
    }

    public void Initail(params object[] paramsList)
    {
        // Starting at 4 means the first roll of 0 gives 5, which is not below 3, so that roll
        // yields a normal gap.
        zeroDistanceCount = 4;

        //上一块预制体（随便设置一个）
        lastGround = GameObject.Find("FirstGround");
        //prefab预制件放置容器
        groundPrefabsContains = gameObject;

        ReturnAllSpawnGround();

        // The first tile is placed after the FirstGround object found above.
        SpawnGroundPrefab(20);
    }

    public void OnHideAllGround(params object[] paramsList)
    {
        ReturnAllSpawnGround();
    }

    #region 随机生成地面块


    /// <summary>
    /// 生成地面块预制体
    /// </summary>
    public void SpawnGroundPrefab(int num)
    {
        for (int i = 0; i < num; i++)
        {
            //随机从预制件中取一个
            var prefabIndex = Random.Range(0, groundPrefabs.Length);

            //随机确定间距
            float distance = RandomGroundDistance();
            //生成位置
            groundPosition = new Vector3(lastGround.transform.position.x + distance, lastGround.transform.position.y, transform.position.z);
            //设该预制件为活跃并初始化位置
            GameObject go = ObjectPool.instance.GetObjectFromPool(groundPrefabs[prefabIndex].name, groundPosition, transform.rotation);
            // Updates lastGround, so each new tile is placed relative to the one just made.
            InitSpawedGround(go);
        }
    }

    /// <summary>
    /// 随机地面块间距
    /// </summary>
    /// <returns></returns>
    private float RandomGroundDistance()
    {
        // Random.Range(0, 2) yields 0 or 1. On 0, zeroDistanceCount is incremented; below 3 the
        // gap is 1.5, otherwise the count resets and the gap is 3. On 1, normalDistanceCount is
        // incremented; every third time it resets and the gap is 1.5, otherwise zeroDistanceCount
        // is zeroed and the gap is 3. For example, starting from 0, three zero rolls give 1.5,
        // 1.5, 3.
        var num = Random.Range(0, 2);
        switch (num)
        {
            case 0:
                zeroDistanceCount++;
                if (zeroDistanceCount < 3)
                {
                    return zeroDistance;
                }
                zeroDistanceCount = 0;
                return normalDistance;
            case 1:
                normalDistanceCount++;
                if (normalDistanceCount > 2)
                {
                    normalDistanceCount = 0;
                    return zeroDistance;
                }
                zeroDistanceCount = 0;
                return normalDistance;
        }
        return 0f;
    }

    /// <summary>
    /// 初始生成后的一些初始化
    /// </summary>
    /// <param name="go"></param>
    private void InitSpawedGround(GameObject go)
    {
        go.gameObject.SetActive(true);
        // Activation comes first, since Unity cannot start the rebind coroutine on an inactive
        // object.
        go.GetComponent<GroundPrefab>().ResetGroundHandle();
        go.transform.SetParent(groundPrefabsContains.transform);
        go.transform.localScale = new Vector3(zeroDistance, zeroDistance, zeroDistance);
        go.transform.position = groundPosition;
        lastGround = go;
        spawnGroundList.Add(go);

    }

    /// <summary>
    /// 回收所有对象池中的地面块
    /// </summary>
    public void ReturnAllSpawnGround()
    {

        // Tiles already removed by GroundPrefab's Return are no longer in this list, so they are
        // not returned a second time.
        foreach (var item in spawnGroundList)
        {
            ObjectPool.instance.ReturnObjectToPool(item);
        }
        spawnGroundList.Clear();
    }
    #endregion
}
