/*
 * Shares a row of the share table through GalrinexSDK.GalrinexShare. ShareToNet passes a row id to
 * LoadImgByID, which reads the link, title, content and image URL into fields and builds the
 * description. LoadImgByURL then calls the share with those fields and the remote image URL.
 * LoadImg is a coroutine that downloads an image with WWW, writes it as PNG to mTempBytesPath and
 * then invokes the stored callback. ShareWhenLoadOver, the callback ShareToNet supplies, shares
 * again using the local picture path. Because the share data lives in singleton fields, a second
 * request overwrites the first one's values.
 */
using UnityEngine;
using System.Collections;
using Common.Base;
using System.IO;
using Common.Utils;
using LitJson;

public class DownLoadPicture : MonoSingleton<DownLoadPicture>
{
    private WWW www;
    private string mTempBytesPath; //下载到应用内部存储空间的图片路径
    private string mLocalSharePicturePath;
    private Texture2D texture2D;
    private string mSavePicName;
    private Callback mLoadOverCallBack;
    /// <summary>
    /// These four fields carry one request from LoadImgByID to the share calls, and each new
    /// request overwrites them.
    /// </summary>
    private string shareLink;
    private string shareTitle;
    private string desc;
    private string imgUrl;

    void Update()
    {
    }

    /// <summary>
    /// Records the save name and callback, then passes pURL straight to GalrinexShare as the image;
    /// the stored callback is invoked only from LoadImg.
    /// </summary>
    void LoadImgByURL(string pURL, string pSavePicName, Callback pCallBack = null)
    {
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", pURL + pSavePicName);
        //输出路径设置
        this.mSavePicName = pSavePicName;

        GLogger.LogInformation((int)CatDot.Memory_Check, "network", pURL + pSavePicName);
        this.mLoadOverCallBack = pCallBack;
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", pURL + pSavePicName + Application.platform.ToString());
        GLogger.LogInformation((int)CatDot.Memory_Check, " Application.dataPath", Application.dataPath);
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "11C2G EYOUSDK分享开始");
        GalrinexSDK.GalrinexShare(shareLink, shareTitle, desc, pURL);
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "11C2G EYOUSDK分享结束");
    }
    IEnumerator LoadImg(string pURL)
    {
        GLogger.LogInformation((int)CatDot.Memory_Check, "pURL", pURL);
        // Yields one frame if the request is not done yet, then reads the texture and re-encodes
        // it as PNG before writing it to mTempBytesPath.
        www = new WWW(pURL);
        if (!www.isDone)
        {
            yield return null;
        }
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "AAAAAAAAAAAAAA");
        texture2D = www.texture;
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "FFFFFFFFFFF");
        //如果该平台不允许动态加载图片则可以使用以下方法
        byte[] bytes = texture2D.EncodeToPNG();
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "dev---VVVVVVVVVVVVVVVV");
        File.WriteAllBytes(mTempBytesPath, bytes);
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "BBBBBBBBBBBBBBBBBB");
        if (!File.Exists(mTempBytesPath))
        {
            yield return null;
        }
        // The stored callback runs last, after the file write; for ShareToNet that callback is
        // ShareWhenLoadOver.
        if (this.mLoadOverCallBack != null)
        {
            this.mLoadOverCallBack();
        }
    }
    void LoadImgByID(int pID, string pSavePicName, Callback pCallBack)
    {
        TableInfo temptable = TableDataManager.GetInstance().shareTable;
        // Any exception from these table reads is logged and rethrown, so the share stops; on
        // success the same columns are read again below.
        try
        {
            GLogger.LogInformation((int)CatDot.Memory_Check, "network", "开启读表");
            shareLink = temptable.GetString(pID, "link1");
            GLogger.LogInformation((int)CatDot.Memory_Check, "network", "shareLink" + shareLink + pID);
            shareTitle = temptable.GetString(pID, "title");
            GLogger.LogInformation((int)CatDot.Memory_Check, "network", "shareTitle" + shareTitle + pID);

            desc = string.Format("{0}{1}", temptable.GetString(pID, "content"), shareLink);
            GLogger.LogInformation((int)CatDot.Memory_Check, "network", "desc" + desc);
        }
        catch (System.Exception)
        {
            GLogger.LogInformation((int)CatDot.Memory_Check, "network", "读表意外情况");
            throw;
        }
        //读表
        shareLink = temptable.GetString(pID, "link1");
        shareTitle = temptable.GetString(pID, "title");

        // desc is content followed by link1 with no separator, so "Play now " and "L" give "Play
        // now L".
        desc = string.Format("{0}{1}", temptable.GetString(pID, "content"), shareLink);

        imgUrl = temptable.GetString(pID, "url");
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "开始下载图片111111111" + imgUrl);

        // The save name is the id plus ".png", so id 7 gives "7.png"; the image itself comes from
        // the url column.
        LoadImgByURL(imgUrl, pID.ToString() + ".png", pCallBack);
    }

    public void ShareToNet(int id)
    {
        // Starts a share for share-table row id with ShareWhenLoadOver as the callback;
        // LoadImgByID builds its own save name and ignores the empty one passed here.
        LoadImgByID(id, string.Empty, ShareWhenLoadOver);
    }

    void ShareWhenLoadOver()
    {
        Debug.Log(shareLink);
        Debug.Log(shareTitle);
        Debug.Log(desc);
        Debug.Log(mTempBytesPath);
        Debug.Log(mLocalSharePicturePath);

        GLogger.LogInformation((int)CatDot.Memory_Check, "shareLink", shareLink);
        GLogger.LogInformation((int)CatDot.Memory_Check, "shareTitle", shareTitle);
        GLogger.LogInformation((int)CatDot.Memory_Check, "desc", desc);
        GLogger.LogInformation((int)CatDot.Memory_Check, "interfilePath", mTempBytesPath);
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", mLocalSharePicturePath);
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "11C2G EYOUSDK分享开始");
        // Shares with mLocalSharePicturePath rather than the remote URL that LoadImgByURL uses.
        GalrinexSDK.GalrinexShare(shareLink, shareTitle, desc, mLocalSharePicturePath);
        GLogger.LogInformation((int)CatDot.Memory_Check, "network", "11C2G EYOUSDK分享结束");
        TableInfo temptable = TableDataManager.GetInstance().shareTable;

        // Joins the four values with the "<~&~>" delimiter, so "L", "T", "D" and "U" give
        // "L<~&~>T<~&~>D<~&~>U".
        string param = string.Format("{0}<~&~>{1}<~&~>{2}<~&~>{3}", shareLink, shareTitle, desc, imgUrl);
    }
}
