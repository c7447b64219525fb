/*
 * Inspector data for a hero: id, price and animation type, where Normal is the only value.
 */
using UnityEngine;

public enum PlayerAnimationType
{
    Normal
}

public class HeroInfo : MonoBehaviour {
    public int heroId;
    public int price;
    public PlayerAnimationType animationType;
}
