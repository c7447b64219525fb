using UnityEngine;

/// <summary>
/// 现在对于相机的控制都是直接使用摄像机上挂的脚本
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager _instance;

    private void Awake()
    {
        // Each Awake overwrites _instance, so the last one to wake is kept.
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    }
    
    private void Move()
    {  
    }

    public Transform GetCameraTransform()
    {
        return transform;
    }
    

}
