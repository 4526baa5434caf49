/*
 * Tags a scene object with a WorldObjectType and caches sibling components once in Awake, so
 * callers can use the getters instead of GetComponent. Buildings cache their building,
 * attachment-render and attackable components; for pawns those three stay null. Every pawn
 * subscribes to KING_DEFENSE_SKIP_WAVE and destroys itself when that message arrives.
 */
using UnityEngine;

public class WorldObject : MonoBehaviour
{
    public WorldObjectType WOType;
    /// <summary>
    /// 如果是建筑物则存放的是建筑组建，否则为空
    /// </summary>
    private Building mBuildingComponent;

    private AttachmentRender mAttachmentRenderComponent;
    private Attackable mAttackableComponent;

    private ImpactControllerManager mImpactControllerManagerComponent;

    public string ImpactEffectNameSuffix = string.Empty;

    void Awake()
    {
        // WOType is read only here and in OnDestroy, so it must be set on the prefab or in the
        // inspector before Awake. Changing it later neither re-caches components nor balances the
        // pawn listener.
        if (WOType == WorldObjectType.Building)
        {
            mBuildingComponent = gameObject.GetComponent<Building>();
            mAttachmentRenderComponent = gameObject.GetComponent<AttachmentRender>();
            mAttackableComponent = gameObject.GetComponent<Attackable>();
        }
        else if (WOType == WorldObjectType.Pawn)
        {
            Messenger.AddListener("KING_DEFENSE_SKIP_WAVE", OnKingDefenseSkipWave);
        }

        // Cached for every type; the getter returns null when the object has no such component.
        mImpactControllerManagerComponent = gameObject.GetComponent<ImpactControllerManager>();

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        if (WOType == WorldObjectType.Pawn)
        {
            Messenger.RemoveListener("KING_DEFENSE_SKIP_WAVE", OnKingDefenseSkipWave);
        }
    }
    public Attackable GetAttackableComponent()
    {
        return mAttackableComponent;
    }
    public Building GetBuildingComponent()
    {
        return mBuildingComponent;
    }
    public AttachmentRender GetAttachmentRenderComponent()
    {
        return mAttachmentRenderComponent;
    }
    public ImpactControllerManager GetImpactControllerManagerComponent()
    {
        return mImpactControllerManagerComponent;
    }

    /// <summary>
    /// Destroying the object triggers OnDestroy, which removes this listener again.
    /// </summary>
    private void OnKingDefenseSkipWave()
    {
        Destroy(gameObject);
    }
}
