/*
 * Shows one reward icon. The quality frame appears only when Quatily is not -1, and the icon
 * sprite comes from the vo's atlas; when no atlas is given, the current one is kept.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

public class KingdefenceViewInfoItem : MonoBehaviour
{
    public AtlasImage imgQuatily;
    public AtlasImage Icon;
    public Text txtNum;

    public void Init(KingdefenceViewInfoItemVo vo)
    {
        if(vo.Quatily!= -1)
        {
            imgQuatily.enabled = true;
            imgQuatily.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)(vo.Quatily));
        }
        else
        {
          imgQuatily.enabled = false; 
        }

        if (vo.MyAtlas != null)
        {
            Icon.atlas = vo.MyAtlas;
        }
        Icon.spriteName = vo.Icon;
        txtNum.text = string.Empty;
        
    }
}

/// <summary>
/// Reward data built by KingdefenceView.GetData; Quatily -1 means no frame.
/// </summary>
public class KingdefenceViewInfoItemVo
{
    public int Quatily;
    public Atlas MyAtlas;
    public string Icon;
    public uint Num;
}
