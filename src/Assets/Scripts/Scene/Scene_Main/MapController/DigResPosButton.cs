/*
 * Button that shows a depth number and, when clicked, scrolls its parent BackgroundScrollRect to
 * this button's height.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DigResPosButton : MonoBehaviour
{
    public Text DeepText;

    public void InitButton(int deep)
    {
        if (DeepText != null)
        {
            DeepText.text = deep.ToString();
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Maps local y into 0..1 with the parent's centre at 0.5: parent height 400 and y −100 give
    /// (−100 + 200) / 400 = 0.25.
    /// </summary>
    private float GetMyNormalizePositionOfY()//获取点击区域在工作区域中的相对偏移
    {
        RectTransform tempRT = gameObject.transform.parent.gameObject.GetComponent<RectTransform>();
        float temp = (gameObject.transform.localPosition.y + tempRT.rect.height / 2) / tempRT.rect.height;
        return temp;
    }

    public void OnClick()
    {
        BackgroundScrollRect tempBsr = gameObject.transform.parent.gameObject.GetComponent<BackgroundScrollRect>();

        // Does nothing if the parent has no BackgroundScrollRect.
        if (tempBsr != null)
        {
            tempBsr.SetScrollbarValue(GetMyNormalizePositionOfY());
        }
    }
}
