/*
 * Holds tag strings as constants so checks such as HeroJump's ground test use one spelling; each
 * value must match a tag defined in the project's Unity tag settings.
 */
using UnityEngine;

public class TagName
{
     public const string Player = "Player";
     public const string MainCamera = "MainCamera";
     public const string BackGround = "Background";
     public const string GroundTag = "Ground";
     public const string BirthGroundTag = "BirthGround";
     public const string DropTriggerTag = "DropTrigger";
     public const string PressTriggerTag = "PressTrigger";
     public const string GameControllerTag = "GameController";
     public const string PlayerSpawnTag = "PlayerSpawn";
     public const string Destructor = "Destructor";
}
