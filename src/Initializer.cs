/*
 * Boots the game on an object kept across scene loads by attaching the resource, UI, app and
 * table-data manager components to it, in that order.
 */
using UnityEngine;
/// <summary>
/// 初始化游戏
/// 挂载到场景中的Initializer游戏对象，该对象不能销毁
/// </summary>
public class Initializer : MonoBehaviour
{
    void Awake()
    {
        // Runs before StartGame, so the managers added next persist when scenes change.
        DontDestroyOnLoad(this.gameObject);
        StartGame();
    }

    void OnDestroy()
    {

    }

    void Start()
    {

    }
    /// <summary>
    /// 启动游戏
    /// </summary>
    private void StartGame()
    {
        this.gameObject.AddComponent<ResMgr>();
        this.gameObject.AddComponent<UIMgr>();
        this.gameObject.AddComponent<AppMgr>();
        this.gameObject.AddComponent<TableDataMgr>();
    }



}
