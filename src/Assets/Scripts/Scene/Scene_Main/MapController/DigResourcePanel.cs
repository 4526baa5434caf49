/*
 * Holds UI references and private dig state (ID, position, depth, whether digging is allowed) for
 * a dig resource panel; Start and Update are empty.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class DigResourcePanel : MonoBehaviour
{
    public List<GameObject> ObtainResourceList = new List<GameObject>();
    public Image NeedResourceImage;
    public Text NeedResourceCountText;
    public Text NeedTimeText;
    public Button DigButton;

    private int DigID = 0;
    private int Position = 0;
    private char DigDeep;

    private bool bCanDig = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
