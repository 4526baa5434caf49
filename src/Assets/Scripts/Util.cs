using UnityEngine;
using System.Text;
using System.IO;

using System.Runtime.Serialization.Formatters.Binary;

using Common.Base;

using UnityEngine.EventSystems;

using System.Collections.Generic;
using System;

public class Util
{
    static Material mGratMaterial;
    private static Color32 mWorldMyChatColor = new Color32(0, 238, 255, 255);
    public static Color WorldMyChatColor
    {
        get
        {
            return mWorldMyChatColor;
        }
    }

    public static Vector3 MultiplyVectors(Vector3 v1, Vector3 v2)
    {
        return new Vector3(v1.x * v2.x, v1.y * v2.y, v1.z * v2.z);
    }

    public static string FormatTimeMMSS(float seconds)
    {
        int minutes = Mathf.FloorToInt(seconds / 60);
        string text = minutes.ToString("D2") + ":" + Mathf.FloorToInt(seconds - Mathf.FloorToInt(seconds / 60) * 60).ToString("D2");
        return text;
    }

    public static bool IsPointerOverUIObjectWithExclude(Vector2 touchPos, GameObject[] excludeArray)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = touchPos;

        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        if (excludeArray == null && results.Count > 0)
        {
            return true;
        }

        bool can = true;
        for (int i = 0; i < results.Count; ++i)
        {
            can = true;
            for (int j = 0; j < excludeArray.Length; ++j)
            {
                if (excludeArray[j] == null)
                    continue;
                if (results[i].gameObject.transform.IsChildOf(excludeArray[j].transform))
                {
                    can = false;
                    break;
                }
            }
            if (can == true)
            {
                return true;
            }
        }
        return false;
    }


    public static double GetCoefficientConversionResult(TableInfo info, int tempheroID, float coefficient, int Digit,
        string content, string contentType)
    {
        float var = 0;
        switch (contentType)
        {
            case "int":
                var = info.GetInt(tempheroID - tempheroID % 100 + 1, content);
                break;
            case "float":
                var = info.GetFloat(tempheroID - tempheroID % 100 + 1, content);
                break;
        }
        if (tempheroID % 100 == 1)
            if (Digit == -1)
                return (((int)var) / 10) * 10;
            else
                return var;
        if (Digit != -1)
            return Math.Round((var + (coefficient * (float)(tempheroID % 100 - 1))), Digit);

        return (((int)(var + (coefficient * (float)(tempheroID % 100 - 1))) / 10) * 10);
    }

    public static bool IsPointerOverUIObject(Vector2 touchPos)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = touchPos;

        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        return results.Count > 0;
    }

    public static bool IsPointerClickUIObject(Vector2 touchPos, GameObject UIGO)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = touchPos;

        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        for (int i = 0; i < results.Count; ++i)
        {
            if (results[i].gameObject == UIGO)
            {
                return true;
            }
        }
        return false;
    }

    public static string GetStringFromBase64(string strPath)
    {
        string outs = string.Empty;
        strPath = strPath.Replace('$', '=');
        if (strPath == string.Empty)
            return string.Empty;
        char[] charData = strPath.ToCharArray();
        try
        {
            byte[] bTextLog = Convert.FromBase64CharArray(charData, 0, charData.Length);
            outs = Encoding.UTF8.GetString(bTextLog);
        }
        catch
        {
            GLogger.LogErrInfo("jdoe","解析Base64异常");
        }
        finally
        {

        }
        return outs;
    }

    public static string GetBase64FromString(string strPath)
    {
        byte[] bytes;
        bytes = Encoding.UTF8.GetBytes(strPath);
        int iCalcLen = (int)Math.Ceiling(bytes.Length / 3.0) * 4;
        char[] base64CharArray = new char[iCalcLen];
        Convert.ToBase64CharArray(bytes, 0, bytes.Length, base64CharArray, 0);
        string base64String = new String(base64CharArray);
        base64String = base64String.Replace('=', '$');
        return base64String;
    }

    /// <summary>
    /// 
    /// 按Byte截取字符串
    /// 
    /// </summary>
    /// <param name="str">要截取的字符串</param>
    /// <param name="startIndex">起始位置</param>
    /// <param name="len">截取长度</param>
    /// <returns>截取的字符串</returns>
    public static string CutStringByte(string str, int startIndex, int len)
    {
        if ((str == null) || (str.Trim() == string.Empty))
        {
            return string.Empty;
        }
        else if (startIndex < 0)
        {
            GLogger.LogErrInfo("jdoe","起始索引不能小于0");
            return str;
        }
        else if (len < 1)
        {
            GLogger.LogErrInfo("jdoe","索引长度不能小于1");
            return string.Empty;
        }
        if (System.Text.Encoding.UTF8.GetByteCount(str) < (startIndex + len))
        {
            return str;
        }
        List<int> bytesLength = new List<int>();
        int bytesMaxCount;
        int temp;
        for (bytesMaxCount = 0; bytesMaxCount < str.Length; bytesMaxCount++)
        {
            temp = System.Text.Encoding.UTF8.GetByteCount(str[bytesMaxCount].ToString());
            bytesLength.Add(temp);
        }
        int endByteCount = 0;
        int startIndexChar = 0;
        int endIndexChar = 0;
        int iTemp = 0;
        int i;
        for (i = 0; i < bytesLength.Count; i++)
        {
            endByteCount = endByteCount + bytesLength[i];
            if (startIndex < endByteCount)
            {
                if (endByteCount - startIndex - bytesLength[i] == 0)
                    startIndexChar = i;
                else
                    startIndexChar = i + 1;
                break;
            }
        }

        int j;
        for (j = 0; j < bytesLength.Count; j++)
        {
            iTemp = iTemp + bytesLength[j];
            if ((startIndex + len) <= iTemp)
            {
                if (iTemp - startIndex - len == 0)
                    endIndexChar = j;
                else
                    endIndexChar = j - 1;
                break;
            }
        }
        if (endIndexChar - startIndexChar + 1 > 0)
        {
            return str.Substring(startIndexChar, endIndexChar - startIndexChar + 1);
        }
        else
        {
            GLogger.LogErrInfo("jdoe","索引长度不能小于1");
            return string.Empty;
        }
    }


    public static bool IsPointerClickUIObjectOrChild(Vector2 touchPos, Transform tempTransform)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = touchPos;

        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        for (int i = 0; i < results.Count; ++i)
        {
            if (results[i].gameObject.transform.IsChildOf(tempTransform))
            {
                return true;
            }
        }
        return false;
    }

    static string mMyDeviceId = string.Empty;
    public static bool IsOnTouchDevice()
    {
        return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
    }

    public static string GetDeviceId()
    {
        if (PlayerPrefs.HasKey("MY_DEVICE_ID_SAVE_KEY"))
        {
            mMyDeviceId = PlayerPrefs.GetString("MY_DEVICE_ID_SAVE_KEY");
        }
        else
        {
            if (SDKFactory.GetInterface != null)
            {
                mMyDeviceId = SDKFactory.GetInterface.GetDeviceID();
            }
            if (string.IsNullOrEmpty(mMyDeviceId))
            {
                mMyDeviceId = "not found";
            }
            else
            {
                PlayerPrefs.SetString("MY_DEVICE_ID_SAVE_KEY", mMyDeviceId);
            }
        }
        return mMyDeviceId;
    }

    public static string GetRealDeviceId()
    {
        return Common.Base.MonoSingleton<VersionManager>.GetInstance().RealDeviceID;
    }

    public static string GetAdVertisingID()
    {
        string adId = null;
        adId = Common.Base.MonoSingleton<VersionManager>.GetInstance().AdVertisingID;
        if (string.IsNullOrEmpty(adId))
        {
            adId = "not found";
        }
        return adId;
    }

    public static int GetNewBuildId()
    {
        System.Random rnd = new System.Random();
        return rnd.Next(300, 99999);
    }

    public static void RemoveAllChildren(GameObject parent)
    {
        for (int i = 0; i < parent.transform.childCount; ++i)
        {
            UnityEngine.Object.Destroy(parent.transform.GetChild(i).gameObject);
        }
    }

    public static void SafeDestroy(GameObject obj)
    {
        if (obj != null)
        {
            UnityEngine.Object.Destroy(obj);
        }
    }

    public static List<T> AutoSort<T>(List<T> testList, params MemberInfoStringBool[] members)
    {
        List<T> tempResultList = new List<T>();
        List<SortTempClass<T>> tempSortList = new List<SortTempClass<T>>();
        long[] tempMax = new long[members.Length];
        for (int i = 0; i < testList.Count; ++i)
        {
            SortTempClass<T> tempSortNode = new SortTempClass<T>();
            if (testList[i] == null)
            {
                continue;
            }
            tempSortNode.tempT = testList[i];
            tempSortNode.numbers = new long[members.Length];
            for (int j = 0; j < members.Length; ++j)
            {
                System.Reflection.FieldInfo tempFieldInfo = typeof(T).GetField(members[j].fieldName);
                long tempSortNum = System.Int64.Parse(tempFieldInfo.GetValue(testList[i]).ToString());
                tempSortNode.numbers[j] = tempSortNum;
                if (tempMax[j] < tempSortNum)
                {
                    tempMax[j] = tempSortNum;
                }
            }
            tempSortList.Add(tempSortNode);
        }
        for (int i = 0; i < tempSortList.Count; ++i)
        {
            for (int j = 0; j < members.Length; ++j)
            {
                if (members[j].isPositive)
                {
                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMax[j] + 1) + tempSortList[i].numbers[j];
                }
                else
                {
                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMax[j] + 1) + (tempMax[j] + 1) - tempSortList[i].numbers[j];
                }
            }
        }

        tempSortList.Sort();
        for (int i = 0; i < tempSortList.Count; ++i)
        {
            tempResultList.Add(tempSortList[i].tempT);
        }

        return tempResultList;
    }

    public static T[] AutoSort<T>(T[] testList, params MemberInfoStringBool[] members)
    {
        T[] tempResultList = new T[testList.Length];
        List<SortTempClass<T>> tempSortList = new List<SortTempClass<T>>();
        long[] tempMax = new long[members.Length];
        for (int i = 0; i < testList.Length; ++i)
        {
            SortTempClass<T> tempSortNode = new SortTempClass<T>();
            if (testList[i] == null)
            {
                continue;
            }
            tempSortNode.tempT = testList[i];
            tempSortNode.numbers = new long[members.Length];
            for (int j = 0; j < members.Length; ++j)
            {
                System.Reflection.FieldInfo tempFieldInfo = typeof(T).GetField(members[j].fieldName);
                long tempSortNum = System.Int64.Parse(tempFieldInfo.GetValue(testList[i]).ToString());
                tempSortNode.numbers[j] = tempSortNum;
                if (tempMax[j] < tempSortNum)
                {
                    tempMax[j] = tempSortNum;
                }
            }
            tempSortList.Add(tempSortNode);
        }
        for (int i = 0; i < tempSortList.Count; ++i)
        {
            for (int j = 0; j < members.Length; ++j)
            {
                if (members[j].isPositive)
                {
                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMax[j] + 1) + tempSortList[i].numbers[j];
                }
                else
                {
                    tempSortList[i].sumNumber = tempSortList[i].sumNumber * (tempMax[j] + 1) + (tempMax[j] + 1) - tempSortList[i].numbers[j];
                }
            }
        }

        tempSortList.Sort();
        for (int i = 0; i < tempSortList.Count; ++i)
        {
            tempResultList[i] = tempSortList[i].tempT;
        }

        return tempResultList;
    }

    public static void SetStrongholdPos(GameObject StrongholdPanelGameObject, Vector3 ViewPos, float StrongholdPanelWidth, float StrongholdPanelHeight, float mapPointWidth, float mapPointHeight, Transform parent, float expandFactor)
    {
        if (StrongholdPanelGameObject == null)
            return;
        Vector3 tempPanelPos;
        tempPanelPos = new Vector3();

        if (parent == null)
            return;

        tempPanelPos.x = (Screen.width * ViewPos.x - Screen.width / 2) * expandFactor;
        tempPanelPos.y = (Screen.height * ViewPos.y - Screen.height / 2) * expandFactor;

        if (tempPanelPos.y + StrongholdPanelHeight + mapPointHeight / 2 < (Screen.height / 2) * expandFactor)
        {
            if (tempPanelPos.x - StrongholdPanelWidth / 2 > (-1) * (Screen.width / 2) * expandFactor)
            {
                if (tempPanelPos.x + StrongholdPanelWidth / 2 < ((Screen.width) / 2) * expandFactor)
                    tempPanelPos.y += (StrongholdPanelHeight / 2 + mapPointHeight / 2);
                else
                {
                    if (tempPanelPos.y - StrongholdPanelHeight / 2 > (-1) * (Screen.height / 2) * expandFactor)
                        tempPanelPos.x -= (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                    else
                    {
                        tempPanelPos.y += ((-1) * (Screen.height / 2) * expandFactor - (tempPanelPos.y - StrongholdPanelHeight / 2));
                        tempPanelPos.x -= (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                    }
                }
            }
            else
            {
                if (tempPanelPos.y - StrongholdPanelHeight / 2 > (-1) * (Screen.height / 2) * expandFactor)
                    tempPanelPos.x += (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                else
                {
                    tempPanelPos.y += ((-1) * (Screen.height / 2) * expandFactor - (tempPanelPos.y - StrongholdPanelHeight / 2));
                    tempPanelPos.x += (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                }
            }
        }
        else
        {
            if (tempPanelPos.x - StrongholdPanelWidth / 2 > (-1) * (Screen.width / 2) * expandFactor)
            {
                if (tempPanelPos.x + StrongholdPanelWidth / 2 < (Screen.width / 2) * expandFactor)
                    tempPanelPos.y -= (StrongholdPanelHeight / 2 + mapPointHeight / 2);
                else
                {
                    if (tempPanelPos.y + StrongholdPanelHeight / 2 < (Screen.height / 2) * expandFactor)
                        tempPanelPos.x -= (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                    else
                    {
                        tempPanelPos.y -= (tempPanelPos.y + StrongholdPanelHeight / 2 - (Screen.height / 2) * expandFactor);
                        tempPanelPos.x -= (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                    }
                }
            }
            else
            {
                if (tempPanelPos.y + StrongholdPanelHeight / 2 < (Screen.height / 2) * expandFactor)
                    tempPanelPos.x += (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                else
                {
                    tempPanelPos.y -= (tempPanelPos.y + StrongholdPanelHeight / 2 - (Screen.height / 2) * expandFactor);
                    tempPanelPos.x += (StrongholdPanelWidth / 2 + mapPointWidth / 2);
                }
            }
        }

        StrongholdPanelGameObject.transform.SetParent(parent);
        StrongholdPanelGameObject.transform.localScale = Vector3.one;
        StrongholdPanelGameObject.transform.localPosition = tempPanelPos;
    }

    public static void SetMapPointPos(GameObject MapPointGameObject, int bossPointID, int pointPos = 0)
    {
        GameObject tempObj = GameObject.Find("MapRoot");
        if (tempObj == null)
            return;
        Transform tempTransform = tempObj.transform.FindChild("MapPlane");
        if (tempTransform == null)
            return;
        tempTransform = tempTransform.transform.FindChild("Map");
        if (tempTransform == null)
            return;
        MapPointGameObject.transform.SetParent(tempTransform);
        MapPointGameObject.transform.localScale = Vector3.one;
        MapPointGameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        if (bossPointID < 0)
        {
            MapPointGameObject.transform.localPosition = GetMapPointPos(pointPos);
        }
        else
        {
            Vector3 Pos = Vector3.zero;
            int[] tempLocation = Singleton<TableDataManager>.GetInstance().bosspointTable.GetIntArray(bossPointID, "location");
            Pos.x = tempLocation[0];
            Pos.y = tempLocation[1];
            MapPointGameObject.transform.localPosition = Pos;
        }
    }

    public static Vector3 GetMapPointPos(int Pos)
    {
        Vector3 tempPos;
        tempPos = new Vector3();
        tempPos.x = (int)(Pos >> 16 & 0x7FFF);
        if ((Pos >> 31 & 0x01) > 0)
            tempPos.x *= -1;
        tempPos.y = (int)(Pos & 0x7FFF);
        if ((Pos & 0x8000) > 0)
            tempPos.y *= -1;
        return tempPos;
    }

    public static int MakeBossPointPos(int bossPointID)
    {
        return MakeMapPointPos(Singleton<TableDataManager>.GetInstance().bosspointTable.GetIntArray(bossPointID, "location"));
    }

    public static int MakeMapPointPos(int[] pos)
    {
        int test = System.Math.Abs(pos[0]) << 16 | System.Math.Abs(pos[1]) & 0x00FFff;
        if (pos[0] < 0)
            test |= unchecked((int)(0x80000000));
        if (pos[1] < 0)
            test |= (int)0x8000;

        return test;
    }

    public static string GetAppearTimeStr(UInt64 Millinosecond)
    {
        string msg = string.Empty;
        TimeSpan pass = new TimeSpan(((Int64)Millinosecond) * 10000);

        if (pass.Days > 0)
        {
            string d = Lang.GetUIString(210002);
            msg = string.Format(d, pass.Days, pass.Hours);
        }
        else if (pass.Hours > 0)
        {
            string d = Lang.GetUIString(210003);
            msg = string.Format(d, pass.Hours, pass.Minutes);
        }
        else if (pass.Minutes > 0)
        {
            string d = Lang.GetUIString(210004);
            msg = string.Format(d, pass.Minutes);
        }
        else
        {
            string d = Lang.GetUIString(210009);
            msg = d;
        }
        return msg;
    }

    public static string GetNeedTimeStr(UInt64 Millinosecond)
    {
        string msg = string.Empty;
        TimeSpan pass = new TimeSpan(((Int64)Millinosecond) * 10000);
        if (pass.Days > 0)
        {
            string d = Lang.GetUIString(210005);
            msg = string.Format(d, pass.Days, pass.Hours);
        }
        else if (pass.Hours > 0)
        {
            string d = Lang.GetUIString(210006);
            msg = string.Format(d, pass.Hours, pass.Minutes);
        }
        else if (pass.Minutes > 0)
        {
            string d = Lang.GetUIString(210007);
            msg = string.Format(d, pass.Minutes, pass.Seconds);
        }
        else
        {
            string d = Lang.GetUIString(210008);
            msg = string.Format(d, pass.Seconds);
        }

        return msg;
    }

    public static DateTime GetDateTimeFromServerTimeStamps(Int64 time)
    {
        DateTime converted = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        Int64 timstamp = Int64.Parse(time + "0000000");
        TimeSpan timespan = new System.TimeSpan(timstamp);
        return converted.Add(timespan);
    }

    public static DateTime GetUTCFromServerTimeStamps(Int64 timestamps)
    {
        DateTime convertedDateTime;

        DateTime converted = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        Int64 timstamp = timestamps * 10000;
        TimeSpan timeSpan = new System.TimeSpan(timstamp);

        timeSpan -= TimeZone.CurrentTimeZone.GetUtcOffset(new DateTime(1970, 1, 1));

        convertedDateTime = converted.Add(timeSpan);
        return convertedDateTime;
    }

    public static int GetDiffBetweenLocalTimeAndServerTime()
    {
        return (int)TimeZone.CurrentTimeZone.GetUtcOffset(new DateTime(1970, 1, 1)).TotalSeconds - ServerTimer.GetInstance().GetTimeDiff();
    }


    public static void SetAttachmentUIPosition(AttachmentUIType type, GameObject uiGameObject, Vector3 worldPosition, float uiOffsetY,
        GameObject parentCanvas = null)
    {
        Camera tempCamera = MainCamera.GetInstance().GetCamera();
        if (tempCamera == null || tempCamera.cullingMask == 0)
        {
            return;
        }
        if (uiGameObject == null)
        {
            return;
        }
        if (parentCanvas == null)
        {
            parentCanvas = GameObject.Find("GameObjectHandle");
        }
        Vector3 TgtNewScale = Vector3.zero;
        float scale_Coefficient = 0f;
        if (type == AttachmentUIType.MAIN_SCENE)
        {
            scale_Coefficient = 4255f;
        }
        else if (type == AttachmentUIType.FAMILY_DOMAIN)
        {
            scale_Coefficient = 350f;
        }
        float obj_Scale = scale_Coefficient / MainCamera.GetInstance().GetCamera().transform.position.y;
        TgtNewScale.x = obj_Scale;
        TgtNewScale.y = TgtNewScale.x;
        TgtNewScale.z = TgtNewScale.x;
        uiGameObject.transform.localScale = TgtNewScale;
        

        Vector3 ScreenPos = MainCamera.GetInstance().GetCamera().WorldToScreenPoint(worldPosition);


        // 屏幕坐标转UI坐标
        ScreenPos.x = ScreenPos.x - Screen.width / 2f;
        ScreenPos.x *= MonoUtil.GetInstance().GetExpandFactor();
        ScreenPos.y = ScreenPos.y - Screen.height / 2f;
        ScreenPos.y *= MonoUtil.GetInstance().GetExpandFactor();
        float addOffsetY = uiOffsetY * uiGameObject.transform.localScale.y;
        ScreenPos.y += addOffsetY;
        ScreenPos.z = 0f;
        uiGameObject.transform.localPosition = ScreenPos;
    }

    public static Vector3 GetAttachmentUIPosition(Vector3 worldPosition, float uiOffsetY, GameObject parentCanvas = null)
    {
        Camera tempCamera = MainCamera.GetInstance().GetCamera();
        if (tempCamera == null || tempCamera.cullingMask == 0)
        {
            return Vector3.zero;
        }
        if (parentCanvas == null)
        {
            parentCanvas = GameObject.Find("GameObjectHandle");
        }
        Vector3 TgtNewScale = Vector3.zero;
        float obj_Scale = 4255f / MainCamera.GetInstance().GetCamera().transform.position.y;
        TgtNewScale.x = obj_Scale;
        TgtNewScale.y = TgtNewScale.x;
        TgtNewScale.z = TgtNewScale.x;
        Vector3 ScreenPos = MainCamera.GetInstance().GetCamera().WorldToScreenPoint(worldPosition);
        // 屏幕坐标转UI坐标
        ScreenPos.x = ScreenPos.x - Screen.width / 2f;
        ScreenPos.x *= MonoUtil.GetInstance().GetExpandFactor();
        ScreenPos.y = ScreenPos.y - Screen.height / 2f;
        ScreenPos.y *= MonoUtil.GetInstance().GetExpandFactor();
        float addOffsetY = uiOffsetY * TgtNewScale.y;
        ScreenPos.y += addOffsetY;
        ScreenPos.z = 0f;

        return ScreenPos;
    }

    //根据开放条件获取开放等级
    public static int[] getOpenLevels(string rowName, TableInfo info, int fromIndex, int endIndex, int datatype)
    {
        List<int> openLevels = new List<int>();
        int beforeV = 0;
        for (int i = fromIndex; i <= endIndex; i++)
        {
            int count = 0;
            switch (datatype)
            {
                case 1:
                    count = info.GetInt(i, rowName);
                    break;
                case 2:
                    count = info.GetIntArray(i, rowName)[0];
                    break;
                default:
                    break;
            }

            if (count > beforeV)
            {
                int tempV = count - beforeV;
                beforeV = count;
                for (int j = 0; j < tempV; ++j)
                {
                    openLevels.Add(i % 100);
                }
            }
        }
        return openLevels.ToArray();
    }


    public static T LoadResourceForMapEditor<T>(string path) where T : UnityEngine.Object
    {
#if UNITY_EDITOR || MELSATRA_MAPEDITOR
        return UnityEditor.AssetDatabase.LoadAssetAtPath<T>(path);
#else
        return null;
#endif
    }

    public static T LoadResource<T>(string path) where T : UnityEngine.Object
    {
        return Common.Base.ResourceLoader.LoadResource<T>(path, null);
    }

    public static T LoadResource<T>(string path, params object[] args) where T : UnityEngine.Object
    {
        return Common.Base.ResourceLoader.LoadResource<T>(string.Format(path, args), null);
    }

    public static T LoadResource<T>(string path, object args) where T : UnityEngine.Object
    {
        return Common.Base.ResourceLoader.LoadResource<T>(string.Format(path, args), null);
    }

    public static float RecursionGetValueByValue(int level, string FirstValuecolumnName, string growthCoefficient)
    {
        float number = 0;

        return number;
    }

    public static T DeepCopy<T>(T realObject)
    {
        using (Stream objectStream = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            //unity支持对象的深度备份，然而其中不包括Unity内置的数据类型，
            //对于无法支持的类型，我们需要进行手动配置
            System.Runtime.Serialization.SurrogateSelector surrogateSelector = new System.Runtime.Serialization.SurrogateSelector();
            surrogateSelector.AddSurrogate(typeof(Vector3), new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All), new Vector3SerializationSurrogate());
            formatter.SurrogateSelector = surrogateSelector;

            formatter.Serialize(objectStream, realObject);
            objectStream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(objectStream);
        }
    }

    public static void LandTrace()
    {
        Ray Numring = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hits = Physics.RaycastAll(Numring);

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform.gameObject == Land.GetLandGameObject())
            {
                TouchLandEventArgs e = new TouchLandEventArgs();
                e.pos = hits[i].point;

                Messenger.Broadcast<object, Vector3>("TOUCH_LAND", null, hits[i].point);

                break;
            }
        }
    }

	public static PlaceArmyArea PlaceArmyAreaTrace(Vector3 startPosition,bool mouseDown)
    {
		Ray numring = Camera.main.ScreenPointToRay(startPosition);
		RaycastHit[] hits = Physics.RaycastAll(numring);

		for (int i = 0; i < hits.Length; i++)
		{
			PlaceArmyArea area = hits[i].transform.gameObject.GetComponent<PlaceArmyArea>();
			if(area == null)
			{
				continue;
			}

			if(mouseDown)
			{

			}
			else
			{
				area.OnMouseUpByTrace(hits[i].point);
              
			}


			return area;
		}

        return null;
    }

    public static bool CircleAndBuildingIsOverlap(Vector3 circleCenter, float radius, MapBuilding building)
    {
        float bounds = building.BuildingGridSize * GlobalConfig.GetInstance().GridSizeForBuilding * 1.0f / 2;

        float right = building.CenterPos.x + bounds;
        float left = building.CenterPos.x - bounds;
        float top = building.CenterPos.z + bounds;
        float bottom = building.CenterPos.z - bounds;

        if (circleCenter.x > left
            && circleCenter.x < right
            && circleCenter.z > bottom
            && circleCenter.z < top)
        {
            return true;
        }

        Vector3 closestPos = circleCenter;

        //将坐标根据Rect进行截断
        closestPos.x = Mathf.Clamp(closestPos.x, left, right);
        closestPos.z = Mathf.Clamp(closestPos.z, bottom, top);

        if ((Mathf.Pow(closestPos.x - circleCenter.x, 2) + Mathf.Pow(closestPos.z - circleCenter.z, 2)) < Mathf.Pow(radius, 2))
        {
            return true;
        }

        return false;
    }

    public static int GetTreasureType(int treasureID)
    {
        return treasureID / 10000;
    }

    public static int GetTreasureQuality(int treasureID)
    {
        return treasureID % 100;
    }

    public static int GetHeroQuality(int heroID)
    {
        return heroID / 100 % 100;
    }

    public static int GetHeroType(int heroID)
    {
        return heroID / 10000;
    }

    public static int GetHeroLevel(int heroID)
    {
        return heroID % 100;
    }

    public static int GetHighestThreeBitOfNormalBuildingID(int id)
    {
        return id / 100;
    }
    public static int GetHighestTwoBitOfNormalBuildingID(int id)
    {
        return id / 1000;
    }



    public static int GetHighestBitOfNormalBuildingID(int buildingID)
    {
        return buildingID / 10000;
    }

    public static int GetHighestBitOfPitfallOrTotemID(int buildingID)
    {
        return buildingID / 10000000;
    }

    public static int GetTrapAndTotemLevel(int dataid)
    {
        int tempnum = dataid / 100;
        return tempnum % 100;
    }

    public static int GetBuildingLevel(int buildingID)
    {
        return buildingID % 100;
    }

    public static Vector2 GetUIPosition(Vector3 worldPos, Camera camera = null)
    {
        if (camera == null)
        {
            camera = Camera.main;
        }
        Vector3 tempPos = camera.WorldToScreenPoint(worldPos);
        float outX = tempPos.x - Screen.width / 2;
        float outy = tempPos.y - Screen.height / 2;
        float expandFactor = (float)Screen.height / 640f;
        if ((float)Screen.width / (float)Screen.height < 1.5f)
        {
            expandFactor = (float)Screen.width / 960f;
        }
        return new Vector2(outX / expandFactor, outy / expandFactor);
    }

    public static bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    public static string  GetTimeStamp()
    {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
    }

    public static string GetTimeStamp(DateTime dt)
    {
        return Convert.ToInt64((dt - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
    }


    internal class AcceptAllCertificatePolicy : System.Net.ICertificatePolicy
    {
        public AcceptAllCertificatePolicy()
        {

        }
        public bool CheckValidationResult(System.Net.ServicePoint sPoint, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Net.WebRequest wRequest, int certProb)
        {
            return certProb == 0;
        }

    }

    public static Material GetGrayMaterial()
    {
        if (mGratMaterial != null)
        {
            return mGratMaterial;
        }

        mGratMaterial = Resources.Load("Materials/ImageGray") as Material;
        return mGratMaterial;
    }

    public static void SetMaterialNormalOrGray(GameObject go, bool ifNormal)
    {
        if (go != null)
        {
            UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
            if (image != null)
            {
                if (ifNormal)
                {
                    image.material = null;
                }
                else
                {
                    image.material = GetGrayMaterial();
                }
            }
        }
    }

    public static bool isReleaseVersion()
    {
#if VERSION_DEBUG
    return false;
#else
        return true;
#endif
    }

    public static string GetPlayerContryIcon(UInt64 guid)
    {
        UInt64 serverId = (guid >> 32) & 0xff;
        string resPath = Singleton<TableDataManager>.GetInstance().world_idTable.GetString((int)serverId, "flag");
        return resPath;
    }

    /// <summary>
    /// 根据周是几获得对应的语言字符
    /// </summary>
    public static string GetWeekString(int week)
    {
        switch (week)
        {
            case 0:
                return Common.Base.Lang.GetUIString(217996);
            case 1:
                return Common.Base.Lang.GetUIString(217990);
            case 2:
                return Common.Base.Lang.GetUIString(217991);
            case 3:
                return Common.Base.Lang.GetUIString(217992);
            case 4:
                return Common.Base.Lang.GetUIString(217993);
            case 5:
                return Common.Base.Lang.GetUIString(217994);
            case 6:
                return Common.Base.Lang.GetUIString(217995);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 某时刻是否在范围时刻
    /// </summary>
    /// <param name="time">实际的绝对时间</param>
    /// <param name="rangeStartDay">范围的起始周几，星期日为首</param>
    /// <param name="rangeStartTime">范围的起始小时,考虑到时分秒比较麻烦，目前表格里没配,时分秒上线时间统一为00:00</param>
    /// <param name="rangeEndDay">范围的结束周几，星期日为首</param>
    /// <param name="rangeEndTime">范围的结束小时</param>
    public static bool IsTimeInRange(DateTime time, int rangeStartDay, int rangeStartTime, int rangeEndDay, int rangeEndTime)
    {
        int rangeStart = rangeStartDay * 24 + rangeStartTime;
        int rangeEnd = rangeEndDay * 24 + rangeEndTime;
        int nowTime = (int)time.DayOfWeek * 24 + time.Hour;
        if (rangeStart < rangeEnd)
        {
            if (nowTime >= rangeStart && nowTime < rangeEnd)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (nowTime >= rangeStart)
            {
                return true;
            }
            else
            {
                if (nowTime < rangeEnd)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// 距离周几周几几点，还有多少时间
    /// </summary>
    /// <param name="cur">当前时间</param>
    /// <param name="endDay">结束时间的周几</param>
    /// <param name="endHour">最后一个小时</param>
    public static int GetRemainTime(DateTime cur, int endDay, int endHour)
    {
        int inderval = 0;//ms
        if (endDay > (int)cur.DayOfWeek)
        {
            inderval = (endDay - (int)cur.DayOfWeek - 1) * 24 * 3600 * 1000;//一整天的毫秒数
            inderval += endHour * 3600 * 1000;//小时
            inderval += (23 - cur.Hour) * 3600 * 1000;
            inderval += (59 - cur.Minute) * 60 * 1000;
            inderval += (59 - cur.Second) * 1000;
            inderval += 1000 - cur.Millisecond;
        }
        else if (endDay == (int)cur.DayOfWeek)
        {
            if (endHour == cur.Hour)
            {
                inderval = 0;
                return inderval;
            }
            else
            {
                inderval = (endHour - cur.Hour - 1) * 3600 * 1000;
                inderval += (59 - cur.Minute) * 60 * 1000;
                inderval += (59 - cur.Second) * 1000;
                inderval += 1000 - cur.Millisecond;
            }
        }
        else
        {
            inderval = endDay * 24 * 3600 * 1000;//一整天的毫秒数
            inderval += endHour * 3600 * 1000;//小时
            inderval += (6 - (int)cur.DayOfWeek) * 24 * 3600 * 1000;
            inderval += (23 - cur.Hour) * 3600 * 1000;
            inderval += (59 - cur.Minute) * 60 * 1000;
            inderval += (59 - cur.Second) * 1000;
            inderval += 1000 - cur.Millisecond;
        }
        return inderval;
    }

    /// <summary>
    /// 转换英雄id
    /// </summary>
    /// <param name="id">例：string型100606</param>
    /// <returns>例：string型100601</returns>
    public static int HeroIdConvert(int id)
    {
        string temp = id.ToString();
        temp = string.Format("{0}01", temp.Substring(0, temp.Length - 2));
        return int.Parse(temp);
    }

    public static string GetIPWithHostName(string hostName)
    {
        return string.Empty;
    }
}
