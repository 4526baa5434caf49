using Common.Base;
using UnityEngine;

/// <summary>
/// 士兵控制组件
/// </summary>
public class SoldierController : MonoBehaviour
{
    #region 士兵数据
    /// <summary>
    /// 士兵数据
    /// </summary>
    private SoldierData mData;
    #endregion

    #region MonoBehaviour Methond
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region Public Interface

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data">士兵数据</param>
    public void Init(SoldierData data)
    {
        mData = data;
    }

    /// <summary>
    /// Init must run first, or this throws. GetArmySoldierData returns null until then.
    /// </summary>
    public Vector3 armyOffset { get { return mData.offset; } }

    /// <summary>
    /// 选中士兵
    /// </summary>
    public void OnSelect()
    {
    }

    public SoldierData GetArmySoldierData()
    {
        return mData;
    }
    #endregion
}
