/*
 * Drives a map vehicle along waypoints with DOTween and manages a resource-collect icon button.
 * Start wires the button to a one-key collect, hides it and starts a once-per-second poll that
 * reveals it when enough server time has passed and a producing point exists. MoveIn walks the
 * waypoints by chaining tweens through MoveNext, then idles and shows the icon. OnResourceCollect
 * reads a collect reply, flies an effect for each resource that grew, stores the new amounts,
 * hides the icon and records the collection time.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;

public class CarController : MonoBehaviour 
{
	public GameObject[] PathPoints;
	public float[] Durations;
	public GameObject IconButton;

	/// <summary>
	/// Index of the waypoint currently being tweened toward, shared by MoveNext and MovePre.
	/// </summary>
	private int mNextIndex;
	private Animator mAnimator;	
	// Use this for initialization
	void Start () 
	{
		mAnimator =gameObject.GetComponent<Animator>();
		IconButton.GetComponent<ClickEventHandler>().callback = OnButtonClick;
		// The icon starts hidden; only the poll or reaching the path's end turns it on.
		IconButton.gameObject.SetActive(false);
		CheckIconTime();
	}

	void OnDestroy()
	{
	}
    
    private void OnButtonClick()
    {
        UIMap.OneKeyCollectResource();
    }

	//检查手动收取资源按钮的时间
	private void CheckIconTime()
	{
        if ((Singleton<ServerTimer>.GetInstance().GetServerTime() - MonoSingleton<MapDataManager>.GetInstance().LastCollectTime) > (60 * 1000) && MonoSingleton<MapDataManager>.GetInstance().IsHasResProducePoint())
        {
			this.IconButton.SetActive(true);
		}
		
		// Reschedules itself with Invoke, so the check repeats every second while the component
		// lives; it only ever shows the icon, and hiding is left to the collect reply.
		Invoke("CheckIconTime", 1);
	}

	private void OnResourceCollect(object Sender, System.EventArgs Pack)
	{
        NetProto.msg_g2c_map_res_collect_once result = new NetProto.msg_g2c_map_res_collect_once();
		result = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_res_collect_once>();
		// A result of 0 counts as success; only then are amounts compared and stored.
		if((int)result.result == 0)
		{
            // Reply money is read at indices 1 to 4 for gold, wood, stone and obsidian. An effect
            // plays only when the new total exceeds the amount held now, so these checks must run
            // before SetMoney overwrites it.
            if ((long)result.money[1] > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
            {
                ShowAnimation(SourceType.Gold);
            }

            if ((long)result.money[2] > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Wood))
            {
                ShowAnimation(SourceType.Wood);
            }

            if ((long)result.money[3] > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Stone))
            {
                ShowAnimation(SourceType.Stone);
            }

            if ((long)result.money[4] > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Obsidian))
            {
                ShowAnimation(SourceType.Obsidian);
            }

			Singleton<PlayerManager>.GetInstance().SetMoney(result.money
				, FirebaseAnalytics.Param.res_collect, 0);
        }

		// These steps run whatever the result: the icon is hidden, the screen lock is released and
		// the clock is synced from the reply before being stored as the last collect time.
		this.IconButton.SetActive(false);
		Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
		
		Singleton<ServerTimer>.GetInstance().UpdateTime(result.server_timestamps);
        MonoSingleton<MapDataManager>.GetInstance().LastCollectTime = Singleton<ServerTimer>.GetInstance().GetServerTime();

        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_main_get");
	}

    private void ShowAnimation(SourceType type)
    {
        string effectalias = string.Empty;
        Vector3 posAnima = Vector3.zero;

        switch (type)
        {
            case SourceType.Gold:
                effectalias = "Prefab/UIEffect/effects_ui_getgold";
                posAnima = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goGold.GetComponent<RectTransform>().position;
                break;
            case SourceType.Wood:
                effectalias = "Prefab/UIEffect/effects_ui_getwood";
                posAnima = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goWood.GetComponent<RectTransform>().position;
                break;
            case SourceType.Stone:
                effectalias = "Prefab/UIEffect/effects_ui_getstone";
                posAnima = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goStone.GetComponent<RectTransform>().position;
                break;
            case SourceType.Obsidian:
                effectalias = "Prefab/UIEffect/effects_ui_getmonster_crystal";
                posAnima = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goMonsterCrystal.GetComponent<RectTransform>().position;
                break;
            default:
                break;
        }

        // The effect spawns at this object's UI position and flies for one second to the matching
        // counter on the main UI, where OnMoveComplete destroys it.
        GameObject effect = GameObject.Instantiate(ResourceLoader.LoadResource<GameObject>(effectalias), Vector3.zero, Quaternion.identity) as GameObject;
        MonoSceneSingleton<EffectCanvasController>.GetInstance().AddEffect(effect.GetComponent<RectTransform>(), Util.GetUIPosition(transform.position));

        Vector3 targetPos = Util.GetUIPosition(posAnima, MonoSceneSingleton<UICamera>.GetInstance().GetCamera());
        Tweener tween = effect.GetComponent<RectTransform>().DOLocalMove(targetPos, 1f);
        tween.SetAutoKill(true);
        tween.OnComplete(() => {
            OnMoveComplete(effect);
        });
        tween.Play();
    }

    private void OnMoveComplete(GameObject effect)
    {
        GameObject.Destroy(effect);        
    }
	
	void Update() 
	{
	}
	
	private void AnimaIdleBegin()
	{
	}

	private void AnimaIdleEnd()
	{
	}

	private void AnimaWalkBegin()
	{
	}

	private void AnimaWalkEnd()
	{

	}

	private void Stop()
	{
		mAnimator.Play("idle");
	}

	public void MoveIn()
	{
		mAnimator.Play("walk");
		transform.position = PathPoints[0].transform.position;
		mNextIndex = 0;
		MoveNext();
	}
	
	public void MoveNext()
	{
		mNextIndex++;
        if (mNextIndex >= PathPoints.Length)
		{
			Stop();
			this.IconButton.SetActive(true);
			return;
        }
		
		 // The leg to waypoint k uses Durations[k-1]; each completion calls MoveNext for the next
		 // leg.
		 transform.DOMove(PathPoints[mNextIndex].transform.position, Durations[mNextIndex-1])
						.Play()
						.OnComplete(MoveNext);
	}

	public void ShowIcon()
	{
	}
	
	private void MovePre()
	{
		mNextIndex--;
		if(mNextIndex < 0)
		{
			Stop();
			return;
		}
		
		 // Walking backward uses Durations[mNextIndex] for the leg to that point; dropping below
		 // index 0 switches the animator to idle.
		 transform.DOMove(PathPoints[mNextIndex].transform.position, Durations[mNextIndex])
						.Play()
						.OnComplete(MovePre);
	}
}
