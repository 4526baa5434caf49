/*
 * Renders one world-chat message as a row in a table view and reports its height once the text has
 * been laid out. Init fills the avatar, message, level, name, local send time and country flag
 * from a WordChatData, and colours the local player's own entries green. It then defers
 * OnCalculateSize by one frame's delta time, so the content rect has its final height. Clicks on
 * other players' messages pass the data and the avatar's world position to the message's own
 * ClickFun.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChatWorldListItem : TableViewCell
{
	public AtlasImage ImagePersonIcon;

	public Text TextChatContent;

	public RectTransform rectTfContent;

	public Text TextPersonLevel;

	public Text TextPersonName;

	public Text TextChatTime;

	public AtlasImage imgFlag;

	private WordChatData mWordChatData;

	private int mPreferred = 95;

	private void Start()
	{
		EventTriggerManager.SetClickHandler(base.gameObject, new VoidPointerDataDelegate(this.OnItemClick));
	}

	private void OnDestroy()
	{
		EventTriggerManager.SetClickHandler(base.gameObject, null);
	}

	public WordChatData GetWordChatData()
	{
		return this.mWordChatData;
	}

	/// <summary>
	/// Does nothing when the row is hidden, has no data, or shows the local player's own message.
	/// </summary>
	private void OnItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		if (this.mWordChatData == null)
		{
			return;
		}
		if (this.mWordChatData.guid == Singleton<PlayerManager>.GetInstance().Guid)
		{
			return;
		}
		this.mWordChatData.ClickFun(this.mWordChatData, this.ImagePersonIcon.transform.position);
	}

	public override void Init(object obj)
	{
		// Any object that is not a WordChatData gives null here, and the row is then left exactly
		// as it was, including whether it is active.
		this.mWordChatData = (obj as WordChatData);
		if (this.mWordChatData != null)
		{
			base.gameObject.SetActive(true);
			this.ImagePersonIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
			// The photo value, cast to int, is the key looked up in PhotosDic.
			this.ImagePersonIcon.spriteName = Singleton<PlayerManager>.GetInstance().PhotosDic[(int)this.mWordChatData.photo];
			this.TextChatContent.text = this.mWordChatData.msg;
			this.TextPersonLevel.text = string.Format("Lv.{0}", this.mWordChatData.lv);
			this.TextPersonName.text = this.mWordChatData.name;
			this.TextChatTime.text = Util.GetDateTimeFromServerTimeStamps((long)this.mWordChatData.send_tm).ToShortTimeString();
			if (this.mWordChatData.guid == Singleton<PlayerManager>.GetInstance().Guid)
			{
				Color textColor = Color.green;
				this.TextPersonLevel.color = textColor;
				this.TextPersonName.color = textColor;
			}
			else
			{
				Color textColor2 = Util.WorldMyChatColor;
				this.TextPersonLevel.color = textColor2;
				this.TextPersonName.color = textColor2;
			}
			this.imgFlag.spriteName = Util.GetPlayerContryIcon(this.mWordChatData.guid);
			// Invoked by name after one frame's delta, so the layout has already resized
			// rectTfContent when the height is measured.
			base.Invoke("OnCalculateSize", Time.deltaTime);
		}
	}

	private void OnCalculateSize()
	{
		// Each 24-unit text line past the first adds 24 to an 80 base. For example, a 72-high rect
		// gives 72/24-1=2, so the height is 80+48=128. A 60-high rect gives 1.5, which truncates
		// to 1, so 104. Anything 24 or less stays at 80.
		float num = this.rectTfContent.rect.height / 24f - 1f;
		if (num > 0f)
		{
			this.Height = 80 + 24 * (int)num;
		}
		else
		{
			this.Height = 80f;
		}
		// Tells the table the row's new height so it can lay out the rows again.
		this.OnHeightChanged(this.Index, this.Height);
	}

	public override void OnDispose()
	{
	}
}
