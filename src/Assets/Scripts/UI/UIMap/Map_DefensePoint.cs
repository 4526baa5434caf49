/*
 * Declares an empty MonoBehaviour with no fields or methods, adding no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using Common.Tools;

public class Map_DefensePoint : MonoBehaviour
{
}
