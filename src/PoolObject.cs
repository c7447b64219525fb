/*
 * Marks a GameObject with its pool's name and whether it is currently pooled.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour
{
    public string poolName;
    public bool isPooled;
}
