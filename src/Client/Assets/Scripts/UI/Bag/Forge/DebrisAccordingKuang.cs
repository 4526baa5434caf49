/*
 * Holds one fragment's icon and its owned/needed count text.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using Common.Utils;
using Common;

public class DebrisAccordingKuang : MonoBehaviour
{
	//碎片图片
	public Image ImageDebrisItemIcon;
	//当前拥有数及需要数
	public Text TextHaveAndNeedItems;
}
