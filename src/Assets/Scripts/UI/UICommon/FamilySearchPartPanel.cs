/*
 * Builds the filter panel for a family search and sends the search request. Opening the panel
 * resets three numeric filters to defaults read from shared config entries 100145, 100146 and
 * 100174. Each entry is a '|'-separated list of allowed values. Paired reduce and plus buttons
 * step each filter through its list, wrapping at both ends. The search button sends the filters,
 * the name text and the toggle state as message 12306, then locks the screen until reply 22306
 * arrives. On a zero result the reply is handed to FamilyManager and the result panel is opened.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;

public class FamilySearchPartPanel : UIPanel
{
    public InputField InputFieldFriendName;
    public Button ButtonFriendSearch;
    public Toggle ToggleIfShowICanJoin;

    public Button ButtonFmlLvChooseReduce;
    public Text TextmlLvChoose;
    public Button ButtonFmlLvChoosePlus;

    public Button ButtonHonorLimitReduce;
    public Text TextHonorLimit;
    public Button ButtonHonorLimitPlus;

    public Button ButtonMemNumReduce;
    public Text TextMemNum;
    public Button ButtonMemNumAdd;

    /// <summary>
    /// Click handlers and the toggle listener are wired once per object lifetime here, not on every
    /// open.
    /// </summary>
    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, OnButtonFriendSearchClick);
        EventTriggerManager.SetClickHandler(ButtonFmlLvChooseReduce.gameObject, OnButtonFmlLvChooseReduceClick);
        EventTriggerManager.SetClickHandler(ButtonFmlLvChoosePlus.gameObject, OnButtonFmlLvChoosePlusClick);
        EventTriggerManager.SetClickHandler(ButtonHonorLimitReduce.gameObject, OnButtonHonorLimitReduceClick);
        EventTriggerManager.SetClickHandler(ButtonHonorLimitPlus.gameObject, OnButtonHonorLimitPlusClick);
        EventTriggerManager.SetClickHandler(ButtonMemNumReduce.gameObject, OnButtonMemNumReduceClick);
        EventTriggerManager.SetClickHandler(ButtonMemNumAdd.gameObject, OnButtonMemNumAddClick);

        ToggleIfShowICanJoin.onValueChanged.AddListener(OnToggleValueChange);
    }

    /// <summary>
    /// Passes null for each button Start wired and removes the toggle listener, undoing Start
    /// before the object goes away.
    /// </summary>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFmlLvChooseReduce.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFmlLvChoosePlus.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonHonorLimitReduce.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonHonorLimitPlus.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonMemNumReduce.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonMemNumAdd.gameObject, null);
        ToggleIfShowICanJoin.onValueChanged.RemoveListener(OnToggleValueChange);
    }
    /// <summary>
    /// Every opening resets all filters and the name field, so choices from an earlier opening are
    /// not kept.
    /// </summary>
    protected override void OnOpenPanel()
    {
        InitFamilySearchPartPanel();
    }
    protected override void OnClosePanel()
    {
    }

    private void InitFamilySearchPartPanel()
    {
        curIfShowICanJoin = true;
        ToggleIfShowICanJoin.isOn = true;

        // The first list entry is the default; for a value "1|5|10" the level starts at 1.
        // int.Parse throws if that entry is not an integer.
        string s_c_lmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100145, "value");
        string[] s_c_lmt_split = s_c_lmt.Split('|');
        curFmlLimitLevel = int.Parse(s_c_lmt_split[0]);
        TextmlLvChoose.text = curFmlLimitLevel.ToString();

        string s_c_slmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100146, "value");
        string[] s_c_slmt_split = s_c_slmt.Split('|');
        curHonorLimit = int.Parse(s_c_slmt_split[0]);
        TextHonorLimit.text = curHonorLimit.ToString();

        string s_c_mem = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100174, "value");
        string[] s_c_mem_split = s_c_mem.Split('|');
        curMemberLimit = int.Parse(s_c_mem_split[0]);
        TextMemNum.text = curMemberLimit.ToString();

        InputFieldFriendName.text = string.Empty;
    }
    /// <summary>
    /// The search request takes the filter values as they stand, with no check against the config
    /// lists.
    /// </summary>
    private void OnButtonFriendSearchClick(GameObject go, PointerEventData eventData)
    {
        // The reply handler is registered before sending so the reply cannot be missed.
        // OnSearchResponse removes it again, so each click adds one registration.
        NetMsgQueue.AddHandler(22306, OnSearchResponse);

        msg_c2g_coc_search msgCocSearch = new msg_c2g_coc_search();
        msgCocSearch.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msgCocSearch.cup = (uint)curHonorLimit;
        msgCocSearch.lv = (uint)curFmlLimitLevel;
        // The flag is 1 when the toggle is on and 0 when it is off, read straight from the toggle.
        msgCocSearch.filter_falg = (uint)(ToggleIfShowICanJoin.isOn ? 1 : 0);
        msgCocSearch.name = InputFieldFriendName.text;
        msgCocSearch.mem = (uint)curMemberLimit;

        NetController.Send(12306, msgCocSearch, true);
        // The screen stays locked until OnSearchResponse unlocks it, whatever the result code.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }
    private void OnSearchResponse(object sender, System.EventArgs pk)
    {
        NetMsgQueue.RemoveHandler(22306, OnSearchResponse);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        // The event args are cast to EventArgsNetPackage to get at the decoded reply.
        msg_g2c_coc_search msgCocSearch = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_search>();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgCocSearch.server_timestampms);
        // On a nonzero result the screen is already unlocked and the panel stays open with its
        // filters unchanged.
        if (msgCocSearch.result == 0)
        {
            Singleton<FamilyManager>.GetInstance().OnSearchResponse(msgCocSearch);
            ClosePanel();
            // The result panel gets its list from FamilyManager, so the data must be stored before
            // this broadcast.
            Messenger.Broadcast<RightPanelType>("FmlOpenSonPanel", RightPanelType.FamilySearchResultPartPanel);
        }
    }

    /// <summary>
    /// Current level filter; after opening it holds the string form of one entry of config 100145.
    /// </summary>
    int curFmlLimitLevel;
    /// <summary>
    /// Steps back one entry in the config list, wrapping from the first entry to the last. With
    /// "1|5|10" and a current value of 5, this gives 1, then 10.
    /// </summary>
    private void OnButtonFmlLvChooseReduceClick(GameObject go, PointerEventData eventData)
    {
        string s_c_lmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100145, "value");
        string[] s_c_lmt_split = s_c_lmt.Split('|');
        for (int j = 0; j < s_c_lmt_split.Length; j++)
        {
            // Matching is by string, so the current value must equal an entry's text exactly. If
            // no entry matches, the loop ends without a change and the label is rewritten with the
            // same value.
            if (s_c_lmt_split[j] == curFmlLimitLevel.ToString())
            {
                if (j == 0)
                {
                    curFmlLimitLevel = int.Parse(s_c_lmt_split[s_c_lmt_split.Length - 1]);
                }
                else
                {
                    curFmlLimitLevel = int.Parse(s_c_lmt_split[j - 1]);
                }
                break;
            }
        }
        TextmlLvChoose.text = curFmlLimitLevel.ToString();
    }
    /// <summary>
    /// Steps forward one entry, wrapping from the last entry to the first. With "1|5|10", 10
    /// becomes 1.
    /// </summary>
    private void OnButtonFmlLvChoosePlusClick(GameObject go, PointerEventData eventData)
    {
        string s_c_lmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100145, "value");
        string[] s_c_lmt_split = s_c_lmt.Split('|');
        for (int j = 0; j < s_c_lmt_split.Length; j++)
        {
            if (s_c_lmt_split[j] == curFmlLimitLevel.ToString())
            {
                if (j == s_c_lmt_split.Length - 1)
                {
                    curFmlLimitLevel = int.Parse(s_c_lmt_split[0]);
                }
                else
                {
                    curFmlLimitLevel = int.Parse(s_c_lmt_split[j + 1]);
                }
                break;
            }
        }
        TextmlLvChoose.text = curFmlLimitLevel.ToString();
    }


    /// <summary>
    /// Honor filter, cycled through the list in config 100146 the same way as the level.
    /// </summary>
    int curHonorLimit;
    private void OnButtonHonorLimitReduceClick(GameObject go, PointerEventData eventData)
    {
        string s_c_lmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100146, "value");
        string[] s_c_lmt_split = s_c_lmt.Split('|');
        for (int j = 0; j < s_c_lmt_split.Length; j++)
        {
            if (s_c_lmt_split[j] == curHonorLimit.ToString())
            {
                if (j == 0)
                {
                    curHonorLimit = int.Parse(s_c_lmt_split[s_c_lmt_split.Length - 1]);
                }
                else
                {
                    curHonorLimit = int.Parse(s_c_lmt_split[j - 1]);
                }
                break;
            }
        }
        TextHonorLimit.text = curHonorLimit.ToString();
    }
    private void OnButtonHonorLimitPlusClick(GameObject go, PointerEventData eventData)
    {
        string s_c_lmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100146, "value");
        string[] s_c_lmt_split = s_c_lmt.Split('|');
        for (int j = 0; j < s_c_lmt_split.Length; j++)
        {
            if (s_c_lmt_split[j] == curHonorLimit.ToString())
            {
                if (j == s_c_lmt_split.Length - 1)
                {
                    curHonorLimit = int.Parse(s_c_lmt_split[0]);
                }
                else
                {
                    curHonorLimit = int.Parse(s_c_lmt_split[j + 1]);
                }
                break;
            }
        }
        TextHonorLimit.text = curHonorLimit.ToString();
    }

    /// <summary>
    /// Member count filter, cycled through the list in config 100174.
    /// </summary>
    int curMemberLimit;
    private void OnButtonMemNumReduceClick(GameObject go, PointerEventData eventData)
    {
        string s_c_lmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100174, "value");
        string[] s_c_lmt_split = s_c_lmt.Split('|');
        for (int j = 0; j < s_c_lmt_split.Length; j++)
        {
            if (s_c_lmt_split[j] == curMemberLimit.ToString())
            {
                if (j == 0)
                {
                    curMemberLimit = int.Parse(s_c_lmt_split[s_c_lmt_split.Length - 1]);
                }
                else
                {
                    curMemberLimit = int.Parse(s_c_lmt_split[j - 1]);
                }
                break;
            }
        }
        TextMemNum.text = curMemberLimit.ToString();
    }
    /// <summary>
    /// Wraps from the last entry back to the first, matching the other plus buttons.
    /// </summary>
    private void OnButtonMemNumAddClick(GameObject go, PointerEventData eventData)
    {
        string s_c_lmt = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100174, "value");
        string[] s_c_lmt_split = s_c_lmt.Split('|');
        for (int j = 0; j < s_c_lmt_split.Length; j++)
        {
            if (s_c_lmt_split[j] == curMemberLimit.ToString())
            {
                if (j == s_c_lmt_split.Length - 1)
                {
                    curMemberLimit = int.Parse(s_c_lmt_split[0]);
                }
                else
                {
                    curMemberLimit = int.Parse(s_c_lmt_split[j + 1]);
                }
                break;
            }
        }
        TextMemNum.text = curMemberLimit.ToString();
    }

    /// <summary>
    /// Kept equal to the toggle state; it is reset to true on each opening together with the
    /// toggle.
    /// </summary>
    bool curIfShowICanJoin;
    private void OnToggleValueChange(bool arg0)
    {
        curIfShowICanJoin = ToggleIfShowICanJoin.isOn;
    }
}
