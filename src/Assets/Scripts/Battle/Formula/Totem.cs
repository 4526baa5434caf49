/*
 * Applies a totem's effect to every target that GetAttackTarget finds around it. In the Fight
 * scene, Update fires TotemEffect each time Interval milliseconds have passed. A negative Interval
 * disables the timer, and the totem then fires once when BUILDING_CREATE_END_FOR_FIGHT is
 * broadcast. Init must supply the TotemBuilding before Update runs in a fight, because Update
 * reads it without a null check.
 */
using UnityEngine;
using Common.Base;

public class Totem : MonoBehaviour 
{
    TotemBuilding mTotemBuilding;
    float mLastEffectTime = -1;

    public void Init(TotemBuilding totemBuilding)
    {
        mTotemBuilding = totemBuilding;
    }

	// Use this for initialization
	void Awake () 
    {
        // The timer starts at Awake, so the first pulse comes one full interval later rather than
        // immediately.
        mLastEffectTime = Time.time;
        Messenger.AddListener("BUILDING_CREATE_END_FOR_FIGHT", AllBuildingsCreateEnd);
	}
 
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update()
	{
	    if (MonoSceneSingleton<SceneConfig>.GetInstance() == null)
        {
            return;
        }

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            if (mTotemBuilding.Interval < 0)
            {
                return;
            }

            // Interval is in milliseconds. An Interval of 2000 fires once at least 2 seconds have
            // passed since the last pulse.
            if (Time.time - mLastEffectTime >= (float)mTotemBuilding.Interval * 1f / 1000)
            {
                mLastEffectTime = Time.time;

                TotemEffect();
            }
        }
	}

    void TotemEffect()
    {
        DefenseBuildingTarget target = Pitfall.GetAttackTarget(
            (DefenseFunctionBuildingEffectTarget)mTotemBuilding.EffectTarget,
            (DefenseFunctionBuildingEffectTargetType)mTotemBuilding.EffectTargetType,
            this.gameObject.transform.position,
            mTotemBuilding.EffectRange,
            mTotemBuilding.bEffectAir);

        if (target.targets.Count == 0)
        {
            return;
        }

        for (int i = 0; i < target.targets.Count; ++i)
        {
            mTotemBuilding.ImpactTarget(target.targets[i]);
        }

    }

    public TotemBuilding GetTotemBuilding()
    {
        return mTotemBuilding;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("BUILDING_CREATE_END_FOR_FIGHT", AllBuildingsCreateEnd);
    }

    void AllBuildingsCreateEnd()
    {
        // The broadcast can arrive before Init, in which case it is ignored.
        if (mTotemBuilding == null)
        {
            return;
        }

        if (mTotemBuilding.Interval < 0)
        {
            TotemEffect();
        }
    }
}
