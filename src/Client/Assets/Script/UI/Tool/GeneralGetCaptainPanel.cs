/*
 * Presents a newly obtained captain. InitGetObj fills art, name, description and skill icons from
 * the captain tables, slides two layout blocks in and starts a looping fade on the click prompt.
 * Clicks close the panel only after Func01 has run one second later. Closing runs the optional
 * callback and broadcasts the obtained object.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;

public class GeneralGetCaptainPanel : UIPanel
{
    public Image ImageBg;
    public AtlasImage ImageDragonIcon;
    public Text TextCapatainName;
    public Text TextCaptainDes;
    public AtlasImage[] ImageSkillIcons;
    public Text TextClickPmt;
    private bool ifCanClose;
    public RectTransform[] tfLayout;

    private GetObj mGetObj;
    private Callback mCallback;

    private Vector2[] mInitPos;
    private Vector2[] mShowPos;

    protected override void InitData(DialogData data)
    {
        base.InitData(data);
        // Start and end anchored positions for tfLayout[0] and tfLayout[1], indexed the same way.
        mInitPos = new[] { new Vector2(-362.7f, -7.5f), new Vector2(683.39f, -112.5f) };
        mShowPos = new[] { new Vector2(209.93f, -7.5f), new Vector2(202.9f, -121) };
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(gameObject, CloseThis);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(gameObject, CloseThis);
    }

    //显示具体内容
    public void InitGetObj(GetObj obj, Callback fnCallback = null)
    {
        if (obj.type == GetObjType.Captain)
        {
            mGetObj = obj;
            mCallback = fnCallback;
            gameObject.SetActive(true);
            ImageBg.sprite = Util.LoadResource<Sprite>("Textures/{0}", Singleton<TableDataManager>.GetInstance().captainTable.GetString(obj.dataID, "bigphoto"));
            ImageDragonIcon.SpriteBlendName = "UIDragon/" + Singleton<TableDataManager>.GetInstance().captainTable.GetString(obj.dataID, "captianphoto");
            TextCapatainName.text = Singleton<TableDataManager>.GetInstance().captainTable.GetString(obj.dataID, "name");
            TextCaptainDes.text = Singleton<TableDataManager>.GetInstance().captainTable.GetString(obj.dataID, "introduction");
            int skillid = Singleton<TableDataManager>.GetInstance().captainTable.GetInt(obj.dataID, "skill");
            string[] icons = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(skillid, "icon");
            // Every skill icon slot takes the matching entry, so the icon array must hold at least
            // ImageSkillIcons.Length names.
            for (int i = 0; i < ImageSkillIcons.Length; i++)
            {
                ImageSkillIcons[i].spriteName = icons[i];
            }
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_get_captain");
        }

        // These steps run for any object type, not only captains. Func01 is invoked by name, so it
        // must keep that name.
        Invoke("Func01", 1);
        TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);
        // This is integer division: a dataID of 10203 passes 102.
        Singleton<CommanderHeroManager>.GetInstance().SetCommanderRead(obj.dataID / 100);
        Messenger.Broadcast(PrinceName.NOTIFY_OPEN_GET_CAPTAIN);

        tfLayout[0].anchoredPosition = mInitPos[0];
        tfLayout[1].anchoredPosition = mInitPos[1];

        // Only x is tweened; each block keeps the y of its start position.
        tfLayout[0].DOLocalMoveX(mShowPos[0].x, 0.3f).SetEase(Ease.InCubic);
        tfLayout[1].DOLocalMoveX(mShowPos[1].x, 0.3f).SetEase(Ease.InCubic);
    }

    private void DoFlicker()
    {
        // Toggles alpha between 0 and 1 every 0.9 s by chaining itself on completion, so the
        // flicker keeps repeating.
        TextClickPmt.DOFade(TextClickPmt.color.a == 0 ? 1 : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }

    public void Func01()
    {
        ifCanClose = true;
    }

    private void CloseThis(GameObject go, PointerEventData eventData)
    {
        if (ifCanClose)
        {
            // Cleared first, so further clicks do nothing until Func01 sets the flag again.
            ifCanClose = false;
            ClosePanel();
            if (mCallback != null)
            {
                mCallback();
            }
            Messenger.Broadcast("OnShowHeroOrCaptainClose", mGetObj);
            Messenger.Broadcast(PrinceName.NOTIFY_CLOSE_GET_CAPTAIN);
        }
    }
}
