/*
 * Moves BtSetCanvas between its starting local position and a spot near the bottom of MainCanvas,
 * swapping which of BtUp and BtDown is visible.
 */
using UnityEngine;

public class BtSet : MonoBehaviour {
	public GameObject BtSetCanvas;
	public GameObject BtUp;
	public GameObject BtDown;

	Vector3 firstVec;
	void Start()
	{
		firstVec = transform.localPosition;
	}
	//打开顶部按钮
	public void OpenBtUp()
	{
        // Example: own height 200 and MainCanvas height 1080 give y = 100 - 540 + 10 = -430.
        BtSetCanvas.transform.localPosition = new Vector3(0, transform.GetComponent<RectTransform>().rect.height / 2 - GameObject.Find("MainCanvas").GetComponent<RectTransform>().rect.height / 2 + 10f, 0);

		BtDown.SetActive(true);
		BtUp.SetActive(false);
	}
	//关闭顶部按钮
	public void OpenBtDown()
	{
		BtSetCanvas.transform.localPosition = firstVec;
		BtDown.SetActive(false);
		BtUp.SetActive(true);
	}


}
