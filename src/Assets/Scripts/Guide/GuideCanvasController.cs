/*
 * Runs the scene-wide guide overlay as a singleton. It places the arrow, via GuideArrowImg, over a
 * UI control or a 3D object, and it shows a dialogue panel. The panel's character image and word
 * backing are laid out from a bracketed header at the start of the text. It also stores many
 * inspector-set camera positions, move times, waits and skill values for guide sequences.
 * ClearArrow hides the arrow, both highlight frames and the dialogue panel together.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;
using System.Globalization;
/// <summary>
/// 引导UI控制器（箭头、文字）
/// </summary>
public class GuideCanvasController : MonoSingleton<GuideCanvasController>
{
	public RectTransform ArrowImage;
	public GameObject ImagedMessagePanel;
	
	public Vector3 CameraTarPosAfterBuildingCreate = Vector3.zero;
	public int AttackPawnInitAngle;
	public int DefensePawnInitAngle;
	public float CameraMoveTimeAfterBuildingCreate;
	public Vector3 CameraTarPosBeforeSkill = Vector3.zero;
	public Vector3 CameraTarPosAfterSkill = Vector3.zero;
	public Vector3 CameraTarPosBeforeBattle = Vector3.zero;
	
	public int SkillIDForDefenseFight = 0;
	public Vector3 SkillPosForForDefenseFight = Vector3.zero;
	
	public Image CharacterImage = null;
	public AtlasImage WordBack = null;
	public Text WordText = null;
	public Image WordPanel = null;
	
	public Vector3 CameraStartPosForEnterScene = Vector3.zero;
	public Vector3 CameraEndPosForEnterScene = Vector3.zero;
	public float CameraMoveTimeForEnterScene = 0f;
	
	public Vector3[] PlaceArmyPos;
	public float WaitTime1ForMoveCamera = 0f;
	public Vector3 CameraMoveEndPosAfterFirstPlaceArmy = Vector3.zero;
	public float CameraMoveTimeAfterFirstPlaceArmy = 0f;
	public float WaitTime2ForMoveCamera = 0f;
	public Vector3 CameraMoveEndPosAfterSecondPlaceArmy = Vector3.zero;

	public Vector3 SkillPosForFight = Vector3.zero;
	public float CameraMoveTimeAfterSecondPlaceArmy = 0f;
	
	public Vector3 CameraMoveEndPosAfterBarrackTrigger = Vector3.zero;
	public float CameraMoveTimeAfterBarrackTrigger = 0f;
	
	public Vector3 CameraMoveEndPosAfterBarracProgressFlash = Vector3.zero;
	public float CameraMoveTimeAfterBarracProgressFlash = 0f;
	public float WaitTimeAfterThirdPlaceArmy = 0f;
	public Vector3 CameraMoveEndPosAfterThirdPlaceArmy = Vector3.zero;
	public float CameraMoveTimeAfterThirdPlaceArmy = 0f;
	public float CameraMoveTimeAfterBarrackDestroy = 0f;
	public Vector3 CameraMoveEndPosAfterBarrackDestroy = Vector3.zero;
	public Vector3 CameraMoveEndPosBeforeMyDragonAppear = Vector3.zero;
	public float CameraMoveTimeBeforeMyDragonAppear = 0f;
	public Vector3 MyDragonAppearPos = Vector3.zero;
	public float WaitTimeAfterEnemyArmyAppear = 0f;
	public int MyDragonID = 0;
	public Vector3 MyDragonSkillPos = Vector3.zero;
	public string DragonAppearEffect;
	public float DragonAppearEffectPersistTime = 0f;
	public float WaitTimeAfterDragonAppear = 0f;
	public float TotalMoveTimeForEnterFightScene = 0f;
	public Vector3 CameraStartPosForEnterFightScene = Vector3.zero;
	public Vector3 CameraEndPosForEnterFightScene = Vector3.zero;
	public float CamraTotalMoveTime1 = 0f;
	public float CamraTotalMoveTime2 = 0f;
	
	public Vector3 CameraEndPos1 = Vector3.zero;
	public Vector3 CameraEndPos2 = Vector3.zero;
	public Vector3 SkillPos1 = Vector3.zero;
	public Vector3 SkillPos2 = Vector3.zero;
	public int EnergyValue = 0;
	public float WaitTime1 = 0f;
	public float WaitTime2 = 5f;
	public Vector3 CameraEndPos3 = Vector3.zero;
	public float CamraTotalMoveTime3 = 0f;
	public Vector3 CameraEndPos4 = new Vector3(-5157f,4411f,-3787f);
	public float CamraTotalMoveTime4 = 1f;
    public float GuideTextAppearIntervalTime = 0.2f;
    public float GuideTextPersistentTime = 10f;

    #region 箭头
    /// <summary>
    /// 显示箭头到UI的某个控件上
    /// </summary>
    /// <param name="target"></param>
    /// <param name="rotation"></param>
    public void ArrowUI(GameObject target, Vector3 rotation, int dependOn, BelongToObjectType type = BelongToObjectType.UIRect)
    {
        // Converts the target's world position through the UI camera into the arrow's anchored
        // position.
        ArrowImage.anchoredPosition = Util.GetUIPosition(target.transform.position, MonoSceneSingleton<UICamera>.GetInstance().GetCamera());
        ArrowImage.gameObject.SetActive(true);
		// SetTargetButton runs before SetFingersTrue, so a Tip step ends with the arrow hidden,
		// while any other type re-shows an arrow that an earlier Tip step hid.
		ArrowImage.GetComponent<GuideArrowImg>().SetTargetButton(target, type, dependOn);
		ArrowImage.GetComponent<GuideArrowImg>().SetFingersTrue(type!=BelongToObjectType.Tip);
		ArrowUIRotation(rotation);
		
		Vector2 tartPivot = target.GetComponent<RectTransform>().pivot;
		Vector3 tarScale =  target.transform.lossyScale;
		float width,height;
		width = target.GetComponent<RectTransform>().rect.width;
		height = target.GetComponent<RectTransform>().rect.height;
		// Shifts the arrow from the target's pivot to its rect centre; e.g. pivot (0,1) with size
		// 200x80 gives offset (-100,40), and subtracting it moves the arrow 100 right and 40 down.
		Vector2 newPivot = tartPivot - new Vector2(0.5f,0.5f);
		Vector3 offsetPos = new Vector3(newPivot.x*width,newPivot.y*height,0);
		ArrowImage.transform.localPosition -= offsetPos;
    }

    private void ArrowUIRotation(Vector3 rotation)
    {
        ArrowImage.transform.localRotation = Quaternion.Euler(rotation);
    }
    /// <summary>
    /// 显示箭头到某个三维物体身上
    /// </summary>
    /// <param name="target"></param>
    public void ArrowThreeD(GameObject target)
    {
        // A 3D target always uses the default arrow orientation.
        ArrowImage.transform.localRotation = Quaternion.Euler(Vector3.zero);
		ArrowImage.GetComponent<GuideArrowImg>().SetFingersTrue(true);
        Vector3 vec1 = Camera.main.WorldToScreenPoint(target.transform.position);

        float x = vec1.x - Screen.width/2;
        float y = vec1.y - Screen.height/2;

        // Maps screen pixels to a 960x640 reference canvas, using the height unless the aspect
        // ratio is below 1.5; e.g. 1920x1080 gives rate 1.6875, and 1024x768 gives 1024/960.
        float rate = Screen.height / 640f;
		if(((float)Screen.width / (float)Screen.height) < 1.5f)
		{
			rate = Screen.width / 960f;
		}
		
        // The offset is taken from the screen centre, so it matches an arrow anchored at the
        // canvas centre.
        ArrowImage.anchoredPosition = new Vector2(x / rate, y / rate);
        ArrowImage.gameObject.SetActive(true);
		// 3D targets get no highlight frame, only the arrow.
		ArrowImage.GetComponent<GuideArrowImg>().SetRectAndCircleFalse();
    }
    /// <summary>
    /// 箭头消失
    /// </summary>
    public void ClearArrow()
    {
        ArrowImage.gameObject.SetActive(false);
		ArrowImage.GetComponent<GuideArrowImg>().SetRectAndCircleFalse();
		// Clearing the arrow also closes any open dialogue panel.
		HideAlertIf(false);
    }
    #endregion

    /// <summary>
    /// 拖动的手指
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <param name="dis"></param>
    public void DragFinger(Vector3 startPos, Vector3 endPos,float dis)
    {

    }

    #region 文字
    /// <summary>
    /// 显示文字
    /// </summary>
    /// <param name="str"></param>
    public void ShowAlert(string str)
    {
		// Only text starting with "[#" is shown, in the form "[#key=value#key=value]body"; any
		// other string leaves the panel unchanged.
		if(str.Length >2 && str.Substring(0,2) == "[#")
		{
			int j = str.IndexOf("]");
			// The header between "[#" and the first ']' is split into key=value pairs on '#'.
			string[] temparry = str.Substring(2,j-2).Split('#');
			// Starting from the current transforms means keys left out of the header keep their
			// previous values.
			Vector3 isScale = CharacterImage.rectTransform.localScale;
			Vector3 ipPos = CharacterImage.rectTransform.anchoredPosition;
			Vector3 wsScale = WordBack.rectTransform.localScale;
			Vector3 wpPos = WordBack.rectTransform.anchoredPosition;
			for(int i=0;i<temparry.Length;i++)
			{
				string[] tempstr = temparry[i].Split('=');
				if(tempstr[0] == "img")
				{
					// The value "-1" hides the character image; any other value shows it at its
					// native size, and the value is not otherwise read.
					if(tempstr[1] == "-1")
					{
						CharacterImage.gameObject.SetActive(false);
					}
					else
					{
						CharacterImage.gameObject.SetActive(true);
						CharacterImage.SetNativeSize();
					}
				}
				else if(tempstr[0] == "isx")
				{
					// Invariant culture makes '.' the decimal separator on every device locale.
					isScale.x = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
					
				}
				else if(tempstr[0] == "isy")
				{
					isScale.y = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
				}
				else if(tempstr[0] == "ipx")
				{
					ipPos.x = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
				}
				else if(tempstr[0] == "ipy")
				{
					ipPos.y = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
				}
				else if(tempstr[0] == "wsx")
				{
					wsScale.x = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
				}
				else if(tempstr[0] == "wsy")
				{
					wsScale.y = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
				}
				else if(tempstr[0] == "wpx")
				{
					wpPos.x = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
				}
				else if(tempstr[0] == "wpy")
				{
					wpPos.y = float.Parse(tempstr[1], CultureInfo.InvariantCulture);
				}
				else if(tempstr[0] == "wimg")
				{
					WordBack.spriteName = tempstr[1];
				}
				// These writes sit inside the pair loop, so they repeat after every pair; the last
				// pass holds all parsed values, and the body after ']' becomes the text.
				CharacterImage.rectTransform.localScale = isScale;
				CharacterImage.rectTransform.anchoredPosition = ipPos;
				WordBack.rectTransform.localScale = wsScale;
				// The wpx and wpy values move WordPanel's local position, not WordBack.
				WordPanel.rectTransform.localPosition = wpPos;
				WordText.text = str.Substring(j+1);
				// The text box is 314.16 by 199 units scaled by the word-back scale, taken as
				// absolute so a mirrored backing still gives a positive size; e.g. wsx=-1 gives
				// width 314.16.
				WordText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,Mathf.Abs(314.16f*wsScale.x));
				WordText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,Mathf.Abs(199f*wsScale.y));
				ImagedMessagePanel.SetActive(true);
			}
		}
    }

    /// <summary>
    /// Sets the dialogue panel's visibility to pbool, but only while this controller's object is
    /// active and the panel is assigned.
    /// </summary>
    public void HideAlertIf(bool pbool)
    {
        if (gameObject != null && gameObject.activeSelf && ImagedMessagePanel != null)
        {
            ImagedMessagePanel.gameObject.SetActive(pbool);
        }
    }
    #endregion
}
