/*
 * Holds one attribute row, with an icon, a name and two value texts, which InitInfo fills in a
 * single call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
public class TrapAttributeItem : MonoBehaviour
{
    public Text mName;
    public Text mBeforText;
    public Text mAfterText;
    public AtlasImage mProImg;

    void Start()
    {
    }

    void Update()
    {

    }

    public void InitInfo(string name, string befornum, string afternum, string spritename)
    {
        mProImg.spriteName = spritename;
        mName.text = name;
        mBeforText.text = befornum;
        mAfterText.text = afternum;
    }
}
