/*
 * Shows an icon that rocks back and forth to mark something as clickable, with the sprite chosen
 * by the ShowCanClickType assigned through MType. Start begins a DOTween rotation to +10 degrees,
 * and each tween's OnComplete calls DoRotate, which picks the next target from the current angle
 * and starts the next tween, so the loop runs for the life of the object. MType must be set while
 * ImageTipIcon is assigned, since its setter writes the sprite name straight away.
 */
using Common.Tools;
using DG.Tweening;
using UnityEngine;
public class ShowCanClickTip : MonoBehaviour
{
    public AtlasImage ImageTipIcon;
    private ShowCanClickType mType;

    private void Start()
    {
        // The first swing goes to +10 degrees; its OnComplete starts the endless DoRotate chain.
        ImageTipIcon.transform.DOLocalRotate(new Vector3(0, 0, 10), 0.5f).OnComplete(DoRotate);
    }

    private void DoRotate()
    {    
        // Each tween chains the next, so the loop has no exit condition inside this class.
        ImageTipIcon.transform.DOLocalRotate(GetRotateTarget(), 0.5f).OnComplete(DoRotate).SetEase(Ease.InCubic);
    }

    private Vector3 GetRotateTarget()
    {
        // The check relies on truncation: a z just under 10 gives 9 and sends the icon to -10,
        // while -10 reads back as about 350 in eulerAngles, so it sends the icon back to +10.
        return (int)ImageTipIcon.transform.localRotation.eulerAngles.z == 9 ? new Vector3(0, 0, -10) : new Vector3(0, 0, 10);
    }

    public ShowCanClickType MType
    {
        get { return mType; }
        // Setting the type swaps the sprite at once; ImageTipIcon must already be assigned.
        set { mType = value; ImageTipIcon.spriteName = GetIconNameByType(mType); }
    }

    private string GetIconNameByType(ShowCanClickType PType)
    {
        // Types with no case below keep the empty name, which is then assigned as the sprite name.
        string resultSpriteName = string.Empty;
        switch (PType)
        {
            case ShowCanClickType.RsBuilding:
                resultSpriteName = "prompt_lvup03";
                break;
            case ShowCanClickType.Barracks:
                resultSpriteName = "prompt_barrac01";
                break;
            case ShowCanClickType.XueShiTa:
                resultSpriteName = "prompt_lvup01";
                break;
            case ShowCanClickType.Pub:
                resultSpriteName = "prompt_tavern01";
                break;
            case ShowCanClickType.TieJiangPu:
                resultSpriteName = "prompt_lvup02";
                break;
            case ShowCanClickType.HEART_TREE:
                resultSpriteName = "prompt_help01";
                break;
            case ShowCanClickType.CARRIAGE:
                resultSpriteName = "prompt_lock01";
                break;
            case ShowCanClickType.WangGuoFangShouZhan:
                resultSpriteName = "prompt_fsz01";
                break;
            case ShowCanClickType.Family:
                resultSpriteName = "prompt_family01";
                break;
            case ShowCanClickType.Dragon:
                resultSpriteName = "prompt_dragon01";
                break;
        }
        return resultSpriteName;
    }
}
