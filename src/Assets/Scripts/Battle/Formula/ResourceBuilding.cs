/*
 * Shows how full the player's stock of ResourceType is, but only in the Main scene.
 * ContainStates[0] is active when the amount is above zero and below max, ContainStates[1] when it
 * has reached max, and neither is active at zero. The display is refreshed on Start and whenever
 * ON_PLAYER_DATA_CHANGE is broadcast. The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using Common.Base;

public class ResourceBuilding : MonoBehaviour 
{
	public SourceType ResourceType = SourceType.NONE;
	
	public GameObject[] ContainStates;

    void Awake()
    {
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChanged);
    }

	void Start () 
	{
		SetContainState();
	}
	
	void Update () {
	    
	}

    void OnDestroy()
    {
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChanged);
    }
	
	/// <summary>
	/// Requires at least two entries in ContainStates. Each object is toggled only when its state
	/// differs.
	/// </summary>
	private void SetContainState()
	{
		if( MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Main )
		{
			return;
		}
		int cur = Singleton<PlayerManager>.GetInstance().GetMoney(ResourceType);
		int max = Singleton<PlayerManager>.GetInstance().GetMoneyMax(ResourceType);
		if( cur == 0 )
		{
			if( ContainStates[0].activeSelf )
			{
				ContainStates[0].SetActive(false);
			}
			if( ContainStates[1].activeSelf )
			{
				ContainStates[1].SetActive(false);
			}
		}
		else if( cur < max )
		{
			if( !ContainStates[0].activeSelf )
			{
				ContainStates[0].SetActive(true);
			}
			if( ContainStates[1].activeSelf )
			{
				ContainStates[1].SetActive(false);
			}
		}
		else
		{
			if( ContainStates[0].activeSelf )
			{
				ContainStates[0].SetActive(false);
			}
			if( !ContainStates[1].activeSelf )
			{
				ContainStates[1].SetActive(true);
			}
		}
	}

    private void OnPlayerDataChanged()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Main)
        {
            return;
        }

        SetContainState();
    }
}
