/*
 * Shows one obtained entry from the jiangyin table, with its name colored by quality and its icon,
 * then plays a short flip-in animation before calling back.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShowGetChancelViewItem : MonoBehaviour
{

    public Text txtName;
    public Image Quality;
    public AtlasImage icon;
    public Transform goItemPos;
    private Callback mShowOverBack;

	// Use this for initialization
	void Start ()
	{
	    
	}

    public void InitItem(int pDataID, Callback showOverBack)
    {
        mShowOverBack = showOverBack;
        TableInfo tableInfo = TableDataManager.GetInstance().jiangyinTable; 
        int quality = tableInfo.GetInt(pDataID, "jiangyin_quality");
        txtName.text = UIHellper.GetColorStringByGrade((QualityEnum) quality, tableInfo.GetString(pDataID, "jiangyin_name"));
        icon.spriteName = tableInfo.GetString(pDataID, "jiangyin_icon");
        // Starts turned 140° about Y and rotates back to zero over 0.2 s. The callback runs when
        // the tween completes.
        goItemPos.localRotation = Quaternion.Euler(0, 140, 0);
        goItemPos.DOLocalRotate(Vector3.zero, 0.2f).SetEase(Ease.InCirc).OnComplete(OnRotateComplete);
    }

    void OnRotateComplete()
    {
        if (mShowOverBack != null)
        {
            mShowOverBack();
            // Cleared after the call so the callback fires once per InitItem.
            mShowOverBack = null;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
