/*
 * Animates the guide pointer forever: two highlight frames pulse in alpha between 0.3 and 1, and
 * the arrow bobs between two points above the target. Start launches all three loops, and each
 * loop restarts itself from its tween's OnComplete. SetTargetButton supplies hRange, which is the
 * target's half height times its accumulated parent scale and places the bob points. It also picks
 * which highlight frame is visible for the step type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 箭头及闪烁框的图片控制器
/// 根据引导步骤target的BelongToObjectType值，显示闪烁框和箭头
/// </summary>
public class GuideArrowImg : MonoBehaviour
{
    public Image ArrowImage;
    public Image EffectImageRect;
    public Image EffectImageCycle;
    public float intervel = 0.2f;
    public int DelayFrame = 5;

    private float timer = 0.0f;
    private int curSpriteIndex = 0;
    private float hRange;

	// Use this for initialization
	void Start () 
	{
		DoFlickerRect();
		DoFlickerCycle();
		DoMoveArrow();		
	}

	/// <summary>
	/// 闪烁矩形框
	/// </summary>
	void DoFlickerRect()
	{
		// Each tween heads to the opposite end of the current alpha: at or below 0.3 it fades to
		// 1, otherwise to 0.3, over one second, then calls itself again.
		EffectImageRect.DOFade((EffectImageRect.color.a <=0.3f?1.0f:0.3f), 1f).OnComplete(()=>DoFlickerRect());
	}
	
	/// <summary>
	/// 闪烁圆形框
	/// </summary>
	void DoFlickerCycle()
	{
		EffectImageCycle.DOFade((EffectImageCycle.color.a <=0.3f?1.0f:0.3f), 1f).OnComplete(()=>DoFlickerCycle());
	}
	
	/// <summary>
	/// 箭头上下移动
	/// </summary>
	void DoMoveArrow()
	{
		// Both points are recomputed each cycle, so a new hRange from SetTargetButton takes effect
		// on the next bob; e.g. hRange 40 and arrow height 60 give TopPos y 50 and DownPos y 100.
		Vector3 TopPos = new Vector3(0,hRange*0.5f + (ArrowImage.GetComponent<RectTransform>().rect.height*0.5f));
		Vector3 DownPos = new Vector3(0,TopPos.y+50);
		
		// The arrow always heads for whichever point is farther from where it is now, which
		// alternates the direction.
		bool isUp = Vector3.Distance(ArrowImage.transform.localPosition,TopPos) < Vector3.Distance(ArrowImage.transform.localPosition,DownPos);

		if(isUp)
		{
			ArrowImage.transform.DOLocalMove(DownPos,0.6f,false).SetEase(Ease.OutCubic).OnComplete(()=> DoMoveArrow());
		}
		else
		{
			ArrowImage.transform.DOLocalMove(TopPos,0.6f,false).SetEase(Ease.OutCubic).OnComplete(()=> DoMoveArrow());
		}
	}


	// Update is called once per frame
    void Update ()
    {
	
	}

    /// <summary>
    /// 箭头指向目标按钮
    /// </summary>
    /// <param name="obj"></param>
    public void SetTargetButton(GameObject obj,BelongToObjectType type,int dependOnLevel)
    {
        RectTransform rect = obj.GetComponent<RectTransform>();
		
		GameObject mObj = obj;
		Vector3 fatherScale = Vector3.one;
		// Multiplies the x and y local scales of dependOnLevel ancestors; e.g. parents scaled 0.5
		// and 2 give 1. Every level walked must have a parent.
		for (int i=0; i<dependOnLevel; i++)
		{
			mObj = mObj.transform.parent.gameObject;
			fatherScale.x = fatherScale.x * mObj.transform.localScale.x;
			fatherScale.y = fatherScale.y * mObj.transform.localScale.y;
		}

        float height = obj.GetComponent<RectTransform>().rect.height / 2f;
		hRange = height * fatherScale.y;
		ArrowImage.transform.localPosition = Vector3.zero;
        // For Tip the arrow stays at the centre instead of being lifted by hRange.
        if (type == BelongToObjectType.UICycle || type == BelongToObjectType.UIRect || type == BelongToObjectType.OnlyFinger)
        {
            Vector3 pos = ArrowImage.transform.localPosition;
			pos.y = pos.y + hRange ;
            ArrowImage.transform.localPosition = pos;
        }
        
        if (rect != null)
        {
            if (type == BelongToObjectType.UICycle)
            {
                // The circle frame is 1.28 times the target's size, while the rectangle below adds
                // 38 units per axis; e.g. a 100x50 target gives 128x64 or 138x88.
                EffectImageCycle.rectTransform.sizeDelta = new Vector2(rect.sizeDelta.x * 1.28f, rect.sizeDelta.y * 1.28f);
                EffectImageCycle.gameObject.SetActive(true);
                EffectImageRect.gameObject.SetActive(false);
				EffectImageCycle.transform.localScale = fatherScale;
            }
            else if (type == BelongToObjectType.UIRect)
            {
                EffectImageRect.rectTransform.sizeDelta = new Vector2(rect.sizeDelta.x + 38, rect.sizeDelta.y + 38);
                EffectImageCycle.gameObject.SetActive(false);
                EffectImageRect.gameObject.SetActive(true);
				EffectImageRect.transform.localScale = fatherScale;
            }
			else if(type == BelongToObjectType.OnlyFinger)
			{
				EffectImageCycle.gameObject.SetActive(false);
				EffectImageRect.gameObject.SetActive(false);
			}
            else if (type == BelongToObjectType.Tip)
            {
                EffectImageCycle.gameObject.SetActive(false);
                EffectImageRect.gameObject.SetActive(false);
                // Tip hides the arrow too, and ArrowUI keeps it hidden by passing false to
                // SetFingersTrue afterwards.
                ArrowImage.gameObject.SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// 圆形方形闪烁框都设为false
	/// </summary>
	public void SetRectAndCircleFalse()
	{
		EffectImageCycle.gameObject.SetActive(false);
		EffectImageRect.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the arrow by default; pass false to hide it.
	/// </summary>
	public void SetFingersTrue(bool pbool=true)
	{
		ArrowImage.gameObject.SetActive(pbool);
	}
}
