/*
 * Holds four public audio sources: sinking, big jump, small jump and game over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SFXmanager : MonoBehaviour
{

    public AudioSource Sinking;
    public AudioSource JumpingBig;
    public AudioSource JumpingSmall;
    public AudioSource GameOver;
}
