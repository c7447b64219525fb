/*
 * An empty MonoBehaviour that defines no fields or behaviour.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PayManager : MonoBehaviour
{
  

}
