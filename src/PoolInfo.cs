/*
 * Serializable settings for one object pool: its name, prefab, size and a fixed-size flag.
 */
using UnityEngine;

[System.Serializable]
public class PoolInfo
{
    public string poolName;
    public GameObject prefab;
    public int poolSize;
    public bool fixedSize;
}
