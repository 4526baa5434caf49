/*
 * Controls a flag object in the main town scene. It keeps a floating 'can click' tip above the
 * flag and, when tapped, selects the flag in BuildingEditor and shows the OneButtonKingDef panel
 * beside it. The selection is cleared by tapping again or by the UNSELECT_FLAG message, and camera
 * drag or zoom messages reposition both UI pieces. The tip and all interaction are held back until
 * the base building reaches level 3.
 */
using Common.Base;
using UnityEngine;

public class FlagController : MonoBehaviour
{
	public BuildingTipUIController	GameObjectHandle;
	private GameObject				mShowCanClickTip;
	private GameObject				mGameObjectHandleCanvas;
	private float					mHandlePanelYOffset;
	private bool					bIsSelected;
	private float					mCurMoveDistance;
	private bool					bIsMoving;

	void Start()
	{
		// The listeners added here are removed in OnDestroy with the same names and handlers; a
		// mismatch would leave calls going into a destroyed object.
		Messenger.AddListener("UNSELECT_FLAG", OnUnSelectFlag);
		Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);

		CanClickTipShow();
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("UNSELECT_FLAG", OnUnSelectFlag);
		Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
	}
	
	void Update()
	{
	
	}

	private void CanClickTipShow()
	{
		// Created once; later calls only re-parent, re-show and reposition it.
		if(mShowCanClickTip == null)
		{
			mShowCanClickTip = (GameObject) Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ShowCanClickTip"));
		}

		if(mGameObjectHandleCanvas == null)
		{
			mGameObjectHandleCanvas = GameObject.FindGameObjectWithTag("Main_GameObjectHandle");
		}
		mShowCanClickTip.transform.SetParent(mGameObjectHandleCanvas.transform);

		// Below base level 3 the tip is hidden but still positioned.
		if(Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < 3)
		{
			mShowCanClickTip.gameObject.SetActive(false);
		}
		else
		{
			mShowCanClickTip.gameObject.SetActive(true);
		}

		mShowCanClickTip.GetComponent<ShowCanClickTip>().MType = ShowCanClickType.WangGuoFangShouZhan;

		SetShowCanClickTipTransform();
	}

	private void SetShowCanClickTipTransform()
	{
		if(mShowCanClickTip == null)
		{
			return;
		}

		Vector3		vUpPos = base.gameObject.transform.position;
		// Anchored 300 units above the flag and offset by half the tip's height.
		vUpPos.y += 300;
		float		fHandlePanelYOffset = mShowCanClickTip.GetComponent<RectTransform>().rect.height / 2;

		Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, mShowCanClickTip, vUpPos, fHandlePanelYOffset, mGameObjectHandleCanvas);
	}

	private void OnMouseUp()
	{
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

		if(bIsMoving)
		{
			return;
		}

		if(Util.IsPointerOverUIObject(Input.mousePosition))
		{
			return;
		}

		// 城堡3级以下不能操作校场
		if(Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < 3)
		{
			return;
		}

		// The check is for any selected flag, not only this one, so a tap while another flag is
		// selected clears that selection instead of selecting this flag.
		if(Singleton<BuildingEditor>.GetInstance().GetCurSelectedFlag() != null)
		{
			bIsSelected = false;
			Singleton<BuildingEditor>.GetInstance().SetCurSelectedFlag(null);
			GameObjectHandle.OneButtonKingDef.SetActive(false);

			CanClickTipShow();
		}
		else
		{
			ShowHandlePanel();
		}
	}

	public void ShowHandlePanel()
    {
		Singleton<BuildingEditor>.GetInstance().SetCurSelectedFlag(this.gameObject);

		Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.OneButtonKingDef, base.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
		
		GameObjectHandle.OneButtonKingDef.SetActive(true);
		// As the first sibling, the panel is drawn before the other children of its parent.
		GameObjectHandle.OneButtonKingDef.transform.SetAsFirstSibling();

		bIsSelected = true;

		if(mShowCanClickTip != null)
		{
			mShowCanClickTip.gameObject.SetActive(false);
		}
	}

	private void RefreshHandlePanel()
	{
		Util.SetAttachmentUIPosition(AttachmentUIType.MAIN_SCENE, GameObjectHandle.OneButtonKingDef, base.gameObject.transform.position, mHandlePanelYOffset, GameObjectHandle.gameObject);
	}

	private void OnUnSelectFlag()
	{
		// Only the selected flag reacts, so other flags ignore the broadcast.
		if(bIsSelected == true)
		{
			bIsSelected = false;
			Singleton<BuildingEditor>.GetInstance().SetCurSelectedFlag(null);
			GameObjectHandle.OneButtonKingDef.SetActive(false);

			CanClickTipShow();
		}
	}

	private void OnCameraDrag(object obj)
	{
		if(bIsSelected == true)
		{
			// Screen positions change when the camera moves, so the panel (when shown) and the tip
			// are re-anchored.
			RefreshHandlePanel();
		}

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
