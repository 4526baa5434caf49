/*
 * Toggles a selection ring on the pawn. On mouse release, a pending land drag is consumed instead
 * of being treated as a click. Otherwise, in a fight scene in the SELECT_SKILL state, the release
 * triggers Util.LandTrace.
 */
using UnityEngine;
using Common.Base;

public class Selectable : MonoBehaviour {

	public GameObject mRing;

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		mRing.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void select()
	{
		if(mRing != null)
			mRing.SetActive(true);
	}

	public void unselect()
	{
		if(mRing != null)
        {
			mRing.SetActive(false);
        }
	}

	void OnMouseUp()
	{
		// The drag flag is cleared here, so only the first release after a drag is swallowed.
		if(Land.IsLandDraged())
		{
			Land.SetLandDraged(false);
			return;
		}
		if(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight && MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.SELECT_SKILL)
		{
			Util.LandTrace();
		}
	}
}
