using UnityEngine;

/// <summary>
/// Holds no behaviour; its Start and Update are empty.
/// </summary>
public class HeroBase : MonoBehaviour {
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
}
