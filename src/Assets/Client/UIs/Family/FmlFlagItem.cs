/*
 * Draws a family flag from one packed flag ID. The ten-thousands part selects the icon row in
 * family_iconTable. The hundreds part selects the background colour row and the last two digits
 * select the icon colour row, both in family_colorTable. Each colour is parsed from its colorcode
 * string.
 */
using UnityEngine;
using Common.Tools;
using Common.Base;
using System;
using NetProto;
using UnityEngine.UI;

public class FmlFlagItem : MonoBehaviour {
    public Image ImageFmlFlagBg;
    public AtlasImage ImageFmlFlag;
    public uint mFlagID;

    public void Init(uint flagID)
    {
        // The atlas is assigned only when none is set, so reused items keep the one already in
        // place.
        if (ImageFmlFlag.atlas == null)
        {
            ImageFmlFlag.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Family);
        }
        mFlagID = flagID;
        // ID 0 shows the empty-flag sprite. A nonzero ID up to 10000 leaves the sprite and colours
        // unchanged.
        if (flagID == 0)
        {
            ImageFmlFlag.spriteName = "gh_nonee";
        }
        if (mFlagID > 10000)
        {
            // Example: 30205 gives icon row 3, background colour row 30205 % 10000 / 100 = 2, and
            // icon colour row 5.
            ImageFmlFlag.spriteName = Singleton<TableDataManager>.GetInstance().family_iconTable.GetString((int)mFlagID / 10000, "icon");
            var str = Singleton<TableDataManager>.GetInstance().family_colorTable.GetString((int)mFlagID % 10000 / 100, "colorcode");
            var color = ImageFmlFlagBg.color;
            // The colour code is read as a leading character followed by two hex digits each for
            // red, green and blue, each scaled to 0–1. Alpha is always forced to 1.
            color.r = Convert.ToInt32(str.Substring(1, 2), 16) * 1.0f / 255;
            color.g = Convert.ToInt32(str.Substring(3, 2), 16) * 1.0f / 255;
            color.b = Convert.ToInt32(str.Substring(5, 2), 16) * 1.0f / 255;
            color.a = 1.0f;
            ImageFmlFlagBg.color = color;
            var str2 = Singleton<TableDataManager>.GetInstance().family_colorTable.GetString((int)mFlagID % 100, "colorcode");
            var color2 = ImageFmlFlag.color;
            color2.r = Convert.ToInt32(str2.Substring(1, 2), 16) * 1.0f / 255;
            color2.g = Convert.ToInt32(str2.Substring(3, 2), 16) * 1.0f / 255;
            color2.b = Convert.ToInt32(str2.Substring(5, 2), 16) * 1.0f / 255;
            color2.a = 1.0f;
            ImageFmlFlag.color = color2;
        }
    }
}
