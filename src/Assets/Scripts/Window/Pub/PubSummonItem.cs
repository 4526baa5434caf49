/*
 * Drives one summon panel: it shows the remaining free pulls or the cooldown countdown, and sets
 * the one-pull and ten-pull cost labels in red or white depending on whether the player can afford
 * them. CurItemType 0 uses prestige balances and 2 uses ADVICES balances. Init sets up the panel
 * from its value object, and Refresh updates it after a pull. CountDownTime ticks once a second
 * through InvokeRepeating until the cooldown ends. Button clicks become codes 0 to 3 passed to the
 * value object's CallBack. When ADVICES run short, a diamond confirmation box comes first.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PubSummonItem : MonoBehaviour
{
    public Text TextLeftTime;
    public Text TextFreePmt;
    public Text TextButtonOne;
    public Text TextButtonTen;
    public Image ImageOneCostIcon;
    public Image ImageTenCostIcon;
    public Image imgBtnOne;
    public Image imgBtnTen;
    public GameObject goExploreOne;
    public GameObject goExploreTen;
    public Text TextHaveSourceCount;
    public GameObject goButtonEffects;
    private PubSummonItemVo mData;
    /// <summary>
    /// Remaining cooldown in whole seconds, lowered by one on each CountDownTime tick.
    /// </summary>
    private uint mRefTime;
    /// <summary>
    /// Time of the last accepted ten-pull click, in real seconds since startup.
    /// </summary>
    private float lastClickTenTime;

    public void Init(PubSummonItemVo vo)
    {
        // mData must be set before the cost setters below, because they read CurItemType.
        this.mData = vo;
        EventTriggerManager.SetClickHandler(this.goExploreOne, new VoidPointerDataDelegate(this.OnExplore));
        EventTriggerManager.SetClickHandler(this.goExploreTen, new VoidPointerDataDelegate(this.OnExploreTen));
        this.TenNeedMoney = this.mData.tenNeedMoney;
        this.OneNeedMoney = this.mData.oneNeedMoney;
        if (this.mData.CurItemType == 0)
        {
            this.TextHaveSourceCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.PRESTIGE).ToString();
            string str = string.Empty;
            if (this.mData.ResidueTimes > 0)
            {
                str = this.mData.ResidueTimes.ToString();
                if (this.mData.CDTime > 0L)
                {
                    // The cast binds before the division, so 480,000 ms becomes 480 seconds.
                    this.mRefTime = (uint) this.mData.CDTime/1000u;
                    // Cancelling first keeps a repeated Init from running two countdowns at once.
                    base.CancelInvoke("CountDownTime");
                    base.InvokeRepeating("CountDownTime", 0f, 1f);
                    this.goButtonEffects.SetActive(false);
                    this.TextFreePmt.gameObject.SetActive(true);
                }
                else
                {
                    // Cooldown already over: the label shows remaining and total pulls, and the
                    // one-pull cost reads 0 because the pull is free.
                    this.TextLeftTime.text = string.Format(Lang.GetUIString(12202), new object[] {str, this.mData.TotalTimes});
                    this.OneNeedMoney = 0L;
                    this.TextFreePmt.gameObject.SetActive(false);
                    this.goButtonEffects.SetActive(true);
                    // The glow effect stays off while the base building is level 1 or lower.
                    if (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() <= 1)
                    {
                        this.goButtonEffects.SetActive(false);
                    }
                }
            }
            else
            {
                this.OneNeedMoney = this.mData.oneNeedMoney;
                // With no free pulls left, the count is shown in red and the normal cost applies.
                str = string.Format("<color=#ff2a00>{0}</color>", this.mData.ResidueTimes);
                this.TextLeftTime.text = string.Format(Lang.GetUIString(12202), new object[] {str, this.mData.TotalTimes});
                this.TextFreePmt.gameObject.SetActive(false);
                this.goButtonEffects.SetActive(false);
            }
        }
        else if (this.mData.CurItemType == 2)
        {
            this.TextHaveSourceCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES).ToString();
            // Diamond panel: a running cooldown starts the countdown, otherwise the free-ready
            // text is shown and the one-pull cost is 0.
            if (this.mData.CDTime > 0L)
            {
                this.mRefTime = (uint) this.mData.CDTime/1000u;
                base.InvokeRepeating("CountDownTime", 0f, 1f);
                this.goButtonEffects.SetActive(false);
            }
            else
            {
                this.TextLeftTime.text = string.Format(Lang.GetUIString(12203), new object[0]);
                this.OneNeedMoney = 0L;
                this.TextFreePmt.gameObject.SetActive(false);
                this.goButtonEffects.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs once at once and then every second. Each call shows the formatted remaining time until
    /// mRefTime reaches 0. At 0 it shows the ready text, stops repeating and turns the effect on.
    /// It then sets the one-pull cost to 0 when free pulls remain, or to the normal cost when none
    /// do.
    /// </summary>
    private void CountDownTime()
    {
        if (this.mRefTime == 0)
        {
            if (this.mData.SourceType == SourceType.ADVICES)
            {
                this.TextLeftTime.text = Lang.GetUIString(12203);
            }
            else
            {
                this.TextLeftTime.text = string.Format(Lang.GetUIString(12202), this.mData.ResidueTimes, this.mData.TotalTimes);
            }
            this.TextFreePmt.gameObject.SetActive(false);
            base.CancelInvoke("CountDownTime");
            this.goButtonEffects.SetActive(true);
            if (this.mData.ResidueTimes > 0)
            {
                this.OneNeedMoney = 0L;
            }
            else
            {
                this.OneNeedMoney = this.mData.oneNeedMoney;
            }
        }
        else
        {
            // mRefTime is unsigned, and the check above keeps it from wrapping below zero.
            this.mRefTime--;
            this.TextLeftTime.text = TimerManager.FormatTimeBySecond(this.mRefTime);
        }
    }

    private bool ToGray
    {
        set
        {
            if (!value)
            {
                Material material = Util.LoadResource<Material>("Materials/ImageGray");
                if (material != null)
                {
                    this.imgBtnOne.material = material;
                }
            }
            else
            {
                this.imgBtnOne.material = null;
            }
        }
    }

    /// <summary>
    /// Type 0 updates the one-pull state from the new free count and cooldown, and type 2 does the
    /// same for the diamond panel. Types 1 and 3 only redraw the ten-pull cost. Every type
    /// refreshes the displayed balance, since a pull changes it.
    /// </summary>
    public void Refresh(int type, int times = 0, long time = 0L)
    {
        if (type == 0)
        {
            if (times > 0)
            {
                if (time > 0L)
                {
                    // Another free pull exists but is cooling down, so the countdown restarts and
                    // the one-pull cost is charged until it ends.
                    this.mData.CDTime = time;
                    this.mRefTime = (uint) this.mData.CDTime/1000u;
                    base.CancelInvoke("CountDownTime");
                    base.InvokeRepeating("CountDownTime", 0f, 1f);
                    this.goButtonEffects.SetActive(false);
                    this.TextFreePmt.gameObject.SetActive(true);
                    this.OneNeedMoney = this.mData.oneNeedMoney;
                }
                else
                {
                    this.TextLeftTime.text = Lang.GetUIString(12203);
                    this.TextFreePmt.gameObject.SetActive(false);
                    this.goButtonEffects.SetActive(true);
                    this.OneNeedMoney = 0L;
                }
            }
            else
            {
                // No free pulls left: the count is shown and the normal cost applies.
                this.TextLeftTime.text = string.Format(Lang.GetUIString(12202), times, this.mData.TotalTimes);
                this.TextFreePmt.gameObject.SetActive(false);
                this.goButtonEffects.SetActive(false);
                this.OneNeedMoney = this.mData.oneNeedMoney;
            }
            this.TextHaveSourceCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.PRESTIGE).ToString();
        }
        if (type == 1)
        {
            this.TenNeedMoney = this.mData.tenNeedMoney;
            this.TextHaveSourceCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.PRESTIGE).ToString();
        }
        if (type == 2)
        {
            if (time > 0L)
            {
                this.mData.CDTime = time;
                this.mRefTime = (uint) this.mData.CDTime/1000u;
                base.CancelInvoke("CountDownTime");
                base.InvokeRepeating("CountDownTime", 0f, 1f);
                this.goButtonEffects.SetActive(false);
                this.TextFreePmt.gameObject.SetActive(true);
                this.OneNeedMoney = this.mData.oneNeedMoney;
            }
            else
            {
                this.TextLeftTime.text = Lang.GetUIString(12203);
                this.TextFreePmt.gameObject.SetActive(false);
                this.goButtonEffects.SetActive(true);
            }
            this.TextHaveSourceCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES).ToString();
        }
        if (type == 3)
        {
            this.TenNeedMoney = this.mData.tenNeedMoney;
            this.TextHaveSourceCount.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES).ToString();
        }
    }

    /// <summary>
    /// Write-only: it formats the one-pull cost label, white when the value is at most the balance
    /// of the panel's currency and red otherwise. A value of 0 therefore shows white for any
    /// non-negative balance. Other CurItemType values leave the label unchanged.
    /// </summary>
    public long OneNeedMoney
    {
        set
        {
            if (this.mData.CurItemType == 0)
            {
                if (value <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.PRESTIGE))
                {
                    this.TextButtonOne.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    this.TextButtonOne.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
            else if (this.mData.CurItemType == 2)
            {
                if (value <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES))
                {
                    this.TextButtonOne.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    this.TextButtonOne.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
        }
    }

    /// <summary>
    /// Same red or white rule as OneNeedMoney, applied to the ten-pull label.
    /// </summary>
    public long TenNeedMoney
    {
        set
        {
            if (this.mData.CurItemType == 0)
            {
                if (value <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.PRESTIGE))
                {
                    this.TextButtonTen.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    this.TextButtonTen.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
            else if (this.mData.CurItemType == 2)
            {
                if (value <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES))
                {
                    this.TextButtonTen.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    this.TextButtonTen.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
        }
    }

    private void OnExplore(GameObject go, PointerEventData data)
    {
        // The prestige panel sends code 0 without checking its balance here.
        if (this.mData.CurItemType == 0)
        {
            this.mData.CallBack(0);
        }
        else if (this.mData.CurItemType == 2)
        {
            // A diamond one-pull goes ahead when ADVICES cover the cost or a free diamond chance
            // exists. Otherwise the shortfall is converted to a diamond price and the player is
            // asked to confirm.
            if ((this.mData.oneNeedMoney <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES)) || Singleton<PlayerManager>.GetInstance().IfHaveFreeDiamondChance())
            {
                this.mData.CallBack(1);
            }
            else
            {
                int num = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource((int) (this.mData.oneNeedMoney - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES)), SourceType.ADVICES);
                string text = string.Format(Lang.GetUIString(214104), num);
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(text, new Callback<bool>(this.OnUseDiamondOneExploreCheck), SourceType.Diamond, num);
            }
        }
    }

    private void OnExploreTen(GameObject go, PointerEventData data)
    {
        // Ignores ten-pull clicks within 2 seconds of the last accepted one; after a click at 10.0
        // s, a click at 11.5 s is dropped and one at 12.1 s is accepted.
        if ((this.lastClickTenTime + 2f) < Time.realtimeSinceStartup)
        {
            this.lastClickTenTime = Time.realtimeSinceStartup;
            if (this.mData.CallBack != null)
            {
                if (this.mData.CurItemType == 0)
                {
                    this.mData.CallBack(2);
                }
                else if (this.mData.CurItemType == 2)
                {
                    // Unlike the one-pull, the ten-pull has no free-chance path, so only the
                    // ADVICES balance decides.
                    if (this.mData.tenNeedMoney <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES))
                    {
                        this.mData.CallBack(3);
                    }
                    else
                    {
                        int num = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource((int) (this.mData.tenNeedMoney - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES)), SourceType.ADVICES);
                        string text = string.Format(Lang.GetUIString(214104), num);
                        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(text, new Callback<bool>(this.OnUseDiamondTenExploreCheck), SourceType.Diamond, num);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs after the confirmation box. The diamond price is worked out again from the current
    /// balance, and code 1 is sent only when the player holds enough diamonds. Otherwise a
    /// buy-diamonds prompt is shown.
    /// </summary>
    private void OnUseDiamondOneExploreCheck(bool tempb)
    {
        if (tempb)
        {
            int num = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource((int) (this.mData.oneNeedMoney - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES)), SourceType.ADVICES);
            if (num > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
            else
            {
                this.mData.CallBack(1);
            }
        }
    }

    /// <summary>
    /// Same check as the one-pull confirmation, using the ten-pull cost and sending code 3.
    /// </summary>
    private void OnUseDiamondTenExploreCheck(bool tempb)
    {
        if (tempb)
        {
            int num = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource((int) (this.mData.tenNeedMoney - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.ADVICES)), SourceType.ADVICES);
            if (num > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
            else
            {
                this.mData.CallBack(3);
            }
        }
    }

    public void OnDispose()
    {
        // Stops a running countdown and detaches the button handlers so clicks no longer reach the
        // callback.
        base.CancelInvoke("CountDownTime");
        EventTriggerManager.SetClickHandler(this.goExploreOne, null);
        EventTriggerManager.SetClickHandler(this.goExploreTen, null);
    }
}

/// <summary>
/// Setup data for one PubSummonItem, filled by PubHomePage.Init.
/// </summary>
public class PubSummonItemVo
{
    /// <summary>
    /// 0 selects the prestige branches and 2 the ADVICES branches; other values match no branch.
    /// </summary>
    public int CurItemType;
    /// <summary>
    /// Free pulls left; above 0, the prestige panel's one-pull is free once the cooldown ends.
    /// </summary>
    public int ResidueTimes;
    public int TotalTimes;
    /// <summary>
    /// Remaining cooldown in milliseconds; zero or below means ready.
    /// </summary>
    public long CDTime;
    public SourceType SourceType;
    public long oneNeedMoney;
    public long tenNeedMoney;
    /// <summary>
    /// Receives the click codes: 0 and 2 from the prestige panel, and 1 and 3 from the diamond
    /// panel.
    /// </summary>
    public Callback<int> CallBack;
}
