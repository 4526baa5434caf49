/*
 * Fills one before-and-after attribute row with its icon, name and both values, and alternates its
 * background by row index.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EvolutionSuccessArrItem : MonoBehaviour
{
    public AtlasImage mIcon;
    public Text BeforNum;
    public Text AfterNum;
    public Text Name;
    public GameObject mBg1;
    public GameObject mBg2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Info(int num, string name, string befornum, string afternum, string icon)
    {
        mIcon.spriteName = icon;
        Name.text = name;
        BeforNum.text = befornum;
        AfterNum.text = afternum;

        // Odd row numbers show mBg2 and even ones show mBg1, so rows 0, 1 and 2 get bg1, bg2 and
        // bg1.
        if (num % 2 == 1)
        {
            mBg2.SetActive(true);
            mBg1.SetActive(false);
        }
        else
        {
            mBg2.SetActive(false);
            mBg1.SetActive(true);
        }              
            
        
    }
}
