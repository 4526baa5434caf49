/*
 * One page panel holding PagNum stage cells. OnUpdata with a page record shows and initialises a
 * cell for each filled slot and hides the rest. OnUpdata with a level only restyles each cell as
 * passed, current or locked by comparing its ID with the level. GetLocalPos gives the panel's
 * position in another transform's space for the view's recycling checks.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 将探险按页面分为三个ExpeditionViewItem 进行加载
/// ExpeditionViewItem里加载组件
/// </summary>
public class ExpeditionViewItem : MonoBehaviour
{
    public RectTransform rectTf;

    public ExpeditionCustomsItem[] items;

    public void OnUpdata(ExpeditionViewItemVo data)
    {
        for (int i = 0; i < ExpeditionView.PagNum; i++)
        {
            if (data.Datas[i] != null)
            {
                items[i].gameObject.SetActive(true);
                items[i].Init(data.Datas[i]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 扫荡时候
    /// id为当前关卡
    /// </summary>
    public void OnUpdata(int id)
    {
        for (int i = 0; i < ExpeditionView.PagNum; i++)
        {
            // A cell never initialised reports ID -1, so it is styled as passed.
            if (items[i].ID < id)
                items[i].State(1);
            else if (items[i].ID == id)
                items[i].State(2);
            else
                items[i].State(3);
        }
    }

    public void GetLocalPos(Transform tf, ref Vector2 ve)
    {
        ve = tf.InverseTransformPoint(rectTf.position);
    }

    public void OnDispse()
    {
        for (int i = 0; i < ExpeditionView.PagNum; i++)
        {
            items[i].OnDispse();
        }
    }
}
