/*
 * Lets the player select the heart tree in the main scene to show a one-button handle panel, and
 * shows a floating can-click tip above the tree while it is not selected. The selection lives both
 * in bIsSelected and in BuildingEditor's current heart tree. A mouse up toggles it, and the
 * UNSELECT_HEART_TREE message clears it. Camera drag and stretch messages re-place the panel and
 * the tip. ShowTipChange for HEART_TREE re-checks whether the tip should show.
 */
using Common.Base;
using UnityEngine;

// 心之大树：点击选中，弹出只有帮助按钮的操作框（联系客服）；有新的客服回复时显示可点击提示
public class HeartTreeController : MonoBehaviour
{
	public BuildingTipUIController	GameObjectHandle;
	private GameObject				mShowCanClickTip;
	private GameObject				mGameObjectHandleCanvas;
	private float					mHandlePanelYOffset;
	private bool					bIsSelected;

	void Start()
	{
		Messenger.AddListener("UNSELECT_HEART_TREE", OnUnSelectHeartTree);
		Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
		Messenger.AddListener<ShowCanClickType>("ShowTipChange", OnShowTipChange);

		// The tip is built at start so it exists before any message re-places it.
		CanClickTipShow();
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("UNSELECT_HEART_TREE", OnUnSelectHeartTree);
		Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
		Messenger.RemoveListener<ShowCanClickType>("ShowTipChange", OnShowTipChange);
	}

	private void OnShowTipChange(ShowCanClickType type)
	{
		if(type == ShowCanClickType.HEART_TREE)
		{
			CanClickTipShow();
		}
	}

	private void CanClickTipShow()
	{
		if(mShowCanClickTip == null)
		{
			// Created once and reused; later calls only re-parent, re-show and re-place it.
			mShowCanClickTip = (GameObject) Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowCanClickTip"));
		}

		if(mGameObjectHandleCanvas == null)
		{
			// Looked up by tag once; the tip is parented under this canvas.
			mGameObjectHandleCanvas = GameObject.FindGameObjectWithTag("Main_GameObjectHandle");
		}
		mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);

		// The tip shows only while the tree is not selected and the tip judgment allows it for the
		// heart tree.
		mShowCanClickTip.gameObject.SetActive(!bIsSelected && Singleton<BuildingShowTipJudgeMent>.GetInstance().JudgeBuildTipShowOrNot(ShowCanClickType.HEART_TREE, 0, 0));

		mShowCanClickTip.GetComponent<ShowCanClickTip>().MType = ShowCanClickType.HEART_TREE;

		SetShowCanClickTipTransform();
	}

	private void SetShowCanClickTipTransform()
	{
		if(mShowCanClickTip == null)
		{
			return;
		}

		Vector3		vUpPos = base.gameObject.transform.position;
		// The tip sits 300 units above the tree and is lifted by half its own height.
		vUpPos.y += 300;
		float		fHandlePanelYOffset = mShowCanClickTip.GetComponent<RectTransform>().rect.height / 2;

		Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mShowCanClickTip, vUpPos, fHandlePanelYOffset, mGameObjectHandleCanvas);
	}

	private void OnMouseUp()
	{
		// The click is ignored outside the main scene, when the guide does not allow this object,
		// while the build confirm canvas is open, or when the pointer is over UI.
		if (MonoSceneSingleton<SceneConfig>.GetInstance().type != SceneType.Main)
		{
			return;
		}

		if(!UserGuideWhiteList.IfCanClick(this.gameObject))
		{
			return;
		}

		if(Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
		{
			return;
		}

		if(Util.IsPointerOverUIObject(Input.mousePosition))
		{
			return;
		}

		// Any selected heart tree, not only this one, turns this click into a deselect.
		if(Singleton<BuildingEditor>.GetInstance().GetCurSelectedHeartTree() != null)
		{
			bIsSelected = false;
			Singleton<BuildingEditor>.GetInstance().SetCurSelectedHeartTree(null);
			GameObjectHandle.OneButtonHelp.SetActive(false);

			CanClickTipShow();
		}
		else
		{
			ShowHandlePanel();
		}
	}

	private void ShowHandlePanel()
	{
		Singleton<BuildingEditor>.GetInstance().SetCurSelectedHeartTree(this.gameObject);

		Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.OneButtonHelp, base.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);

		GameObjectHandle.OneButtonHelp.SetActive(true);
		// Making it the first sibling draws it behind the canvas's later children.
		GameObjectHandle.OneButtonHelp.transform.SetAsFirstSibling();

		bIsSelected = true;

		if(mShowCanClickTip != null)
		{
			mShowCanClickTip.gameObject.SetActive(false);
		}
	}

	private void RefreshHandlePanel()
	{
		Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.OneButtonHelp, base.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
	}

	private void OnUnSelectHeartTree()
	{
		if(bIsSelected == true)
		{
			bIsSelected = false;
			GameObjectHandle.OneButtonHelp.SetActive(false);

			CanClickTipShow();
		}
	}

	private void OnCameraDrag(object obj)
	{
		if(bIsSelected == true)
		{
			RefreshHandlePanel();
		}

		// The panel moves only while the tree is selected; the tip is re-placed every time, even
		// when hidden.
		SetShowCanClickTipTransform();
	}

	private void OnCameraStretch()
	{
		if(bIsSelected == true)
		{
			RefreshHandlePanel();
		}

		SetShowCanClickTipTransform();
	}
}
