/*
 * Declares an empty MonoBehaviour with no fields or methods, adding no behaviour.
 */
using UnityEngine;
using NetProto;
using UnityEngine.UI;
using Common.Tools;

public class Map_DigPoint : MonoBehaviour
{
}
