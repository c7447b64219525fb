/*
 * Each closed type T keeps its own cached instance, searched for on first use and again whenever
 * the cache reads null.
 */
using UnityEngine;

/// <summary>
/// 单例基类，Instance在场景中查找该组件，所以在它自己的Awake之前也能使用
/// </summary>
public class ElraVexSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
