/*
 * Builds a two-piece arrow along its local X axis. Awake records the head and tail X scales, and
 * SetArrowLength depends on those values. SetArrowLength places the head and tail and stretches
 * the tail to span the requested length, tiling its texture to match. SetArrowRotate aims the
 * arrow along a direction.
 */
using UnityEngine;

public class CommanderSkillArrow : MonoBehaviour 
{
	public GameObject ArrowHead;
	public GameObject ArrowTail;
	private Material mArrowTailMaterial;
	private float mArrowHeadOriginalXScale;
	private float mArrowTailOriginalXScale;

	void Awake()
	{
		// 箭头朝向X轴
		// 初始不能小于箭头的长度（箭头放大10倍后的长度）
		mArrowHeadOriginalXScale= ArrowHead.transform.localScale.x; 
		mArrowTailOriginalXScale = ArrowTail.transform.localScale.x;
		mArrowTailMaterial = ArrowTail.GetComponent<Renderer>().material;
	}

	void Start ()
	{
	
	}

	void Update()
	{
	
	}

	/// <summary>
	/// 设置箭长度
	/// </summary>
	/// <param name="arrawLength">Arraw length.</param>
	public void SetArrowLength(float arrawLength)
	{
		// 箭头位置
		Vector3 tempPosition = Vector3.zero;
		// The head sits at the negative X end. Example: head scale 2 (length 20) and arrow length
		// 100 give x = -(50 - 10) = -40.
		tempPosition.x = (arrawLength / 2 - mArrowHeadOriginalXScale * 10 / 2) * -1;
		ArrowHead.transform.localPosition = tempPosition;
		// 箭身位置
		tempPosition = Vector3.zero;
		// The tail is centred on the part of the arrow the head does not cover. Example: length
		// 100 with head length 20 gives x = 50 - 80/2 = 10.
		tempPosition.x = arrawLength / 2 - (arrawLength - mArrowHeadOriginalXScale * 10) / 2;
		ArrowTail.transform.localPosition = tempPosition;
		// 箭身大小
		Vector3 tempScale = ArrowTail.transform.localScale;
		tempScale.x = mArrowTailOriginalXScale;
		// This is the factor that makes the tail span length minus head length. Example: 80 / (10
		// * 1) = 8 for a tail scale of 1, so the texture also repeats 8 times along X to avoid
		// stretching.
		float addXScale = (arrawLength - mArrowHeadOriginalXScale * 10) / (10 * mArrowTailOriginalXScale);
		tempScale.x *= addXScale;
		ArrowTail.transform.localScale = tempScale;
		mArrowTailMaterial.mainTextureScale = new Vector2(addXScale, 1);
	}

	/// <summary>
	/// 设置箭朝向
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void SetArrowRotate(Vector3 direction)
	{
		gameObject.transform.forward = direction;
		// Rotating 90° about Y sends local +X to -forward, so the head (placed at negative X)
		// points along direction.
		gameObject.transform.localRotation *= Quaternion.Euler(0, 90, 0);
	}
}
