/*
 * Animates a guide line from startPos to endPos. Its front image grows in 27-unit steps every 0.1
 * seconds of real time and resets to zero near the end, so the growth repeats. Nothing animates
 * until InitGuideDragLine has positioned and rotated the object and set the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideDragLine : MonoBehaviour 
{
	public Image FrontImg;
	public Image ArrowImg;
	public Vector3 startPos;
	public Vector3 endPos;
	private float mLength;

	private float floatingLength;
	private bool movingToggle = false;
	private float timer = 0.0f;
	private float timeSpan = 0.1f;

	// Use this for initialization
	void Start () 
	{
	
	}

    // Update is called once per frame
    void Update()
    {
        if (movingToggle)
        {
            // Real time keeps the animation running when Time.timeScale changes.
            if (Time.realtimeSinceStartup > timeSpan + timer)
            {
				Rect rect = FrontImg.GetComponent<RectTransform>().rect;
				// With floatingLength 100 the width steps 0, 27, 54, 81, and the check below
				// resets 81 to 0 in the same tick because it is within 27 of 100.
				if(rect.width < floatingLength-27f)
				{
					FrontImg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,FrontImg.GetComponent<RectTransform>().rect.width + 27f);
				}
                timer = Time.realtimeSinceStartup;

				{
					Rect rect2 = FrontImg.GetComponent<RectTransform>().rect;
					if (rect2.width - floatingLength > 0 || Mathf.Abs(FrontImg.GetComponent<RectTransform>().rect.width - floatingLength) < 27f)
					{
						FrontImg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
					}
				}
            }
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="startP"></param>
    /// <param name="endP"></param>
    public void InitGuideDragLine(Vector3 startP,Vector3 endP)
    {
		FrontImg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
        startPos = startP;
        endPos = endP;
        mLength = Vector3.Distance(startPos, endPos);
        transform.localPosition = startPos;
        // The z angle of the rotation from forward to the direction is sign-adjusted below by the
        // quadrant the direction points into.
        float rotationValue = Quaternion.FromToRotation(Vector3.forward,endPos-startPos).eulerAngles.z;

        bool dirX = endPos.x - startPos.x>0;
        bool dirY = endPos.y - startPos.y > 0;

        if(dirX)
        {
            if(dirY)
            {
                rotationValue = -rotationValue;
			}
		}
		if(!dirX)
		{
			if(dirY)
			{
				rotationValue = 180 - rotationValue;
			}
		}
		
		if((dirX && !dirY) )
		{
			rotationValue = -rotationValue;
		}
		if((!dirX && !dirY))
		{
			rotationValue = 180 - rotationValue;
		}
        transform.localRotation = Quaternion.Euler(0f, 0f, rotationValue);


        // The line stops 13 units short of the full distance.
        floatingLength = mLength - 13;
        movingToggle = true;
    }
}
