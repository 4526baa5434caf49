/*
 * Shows one returned item: its icon and count from a dictionary entry, plus a quality frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

/// <summary>
/// 返还道具List单个道具TT
/// </summary>
public class ImageRepatriateGetItemBg : MonoBehaviour
{
    public AtlasImage ImageRepatriateGetBg;
    //返还道具头像
    public AtlasImage ImageRepatriateGetItem;

    public Text TextSkillUpStoneNum;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This reads item.Current, so the caller must already have advanced the enumerator with
    /// MoveNext. Quality is Key % 10000 / 100, e.g. key 20305 gives 305 / 100 = 3.
    /// </summary>
    internal void InitItem(System.Collections.Generic.Dictionary<int, int>.Enumerator item)
    {
        string itemSpriteName = TableDataManager.GetInstance().itemsTable.GetString(item.Current.Key, "icon");
        ImageRepatriateGetItem.spriteName = itemSpriteName;
        TextSkillUpStoneNum.text = item.Current.Value.ToString();
        ImageRepatriateGetBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)(item.Current.Key % 10000 / 100));
    }
}
