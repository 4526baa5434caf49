using UnityEngine;
using DG.Tweening;

/// <summary>
/// Has no behaviour; Start and Update are empty.
/// </summary>
public class DigEndTip : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
