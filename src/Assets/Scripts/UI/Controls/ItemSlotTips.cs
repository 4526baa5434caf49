/*
 * A shared tooltip built from a prefab on first use of Instance and kept in static fields. Show
 * fills and positions it, and Hide deactivates it. Destroying it clears the statics, so the next
 * Instance builds a new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotTips : MonoBehaviour
{
    public Image imgBg;
    public RectTransform rectBg;
    public Text txtDesc;
    public RectTransform rectDesc;

    private static ItemSlotTips mItemSoltTips;

    public static ItemSlotTips Instance
    {
        get
        {
            if (mItemSoltTips == null)
            {
                mGo = Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ItemSlotTips"));
                mItemSoltTips = mGo.GetComponent<ItemSlotTips>();
            }

            return mItemSoltTips;
        }
    }

    static GameObject mGo;
    /// <summary>
    /// Show and Hide use the static mGo, which only Instance assigns, so call them through
    /// Instance.
    /// </summary>
    public void Show(string name, string desc, Vector2 pos, float heigth)
    {
        mGo.SetActive(true);
        txtDesc.text = string.Format("<color=#ffffff><size=19>{0}</size></color>\n{1}",name,desc);
        rectBg.sizeDelta = new Vector2(rectBg.rect.width,txtDesc.preferredHeight + 30);
        // Left of centre, the tip is mirrored and shifted right by half its width less 36;
        // otherwise it is shifted left, e.g. width 300 at x -200 moves to -86. It is then raised
        // by half the slot height plus half its own height.
        if (pos.x < 0)
        {
            rectDesc.localRotation = rectBg.localRotation = Quaternion.Euler(0, 180, 0);
            pos.x += (rectBg.rect.width * 0.5f) - 36;
        }
        else
        {
            rectDesc.localRotation = rectBg.localRotation = Quaternion.identity;
            pos.x -= (rectBg.rect.width * 0.5f) - 36;
        }
        pos.y += (heigth * 0.5f) + (rectBg.rect.height * 0.5f);
        pos.Set(pos.x, pos.y);
        rectBg.localPosition = pos;
    }
    public void Hide()
    {
        mGo.SetActive(false);
    }

    void OnDestroy()
    {
        Object.Destroy(mGo);
        mGo = null;
        mItemSoltTips = null;
    }
}
