/*
 * Keeps the current month's sign-in list and the player's sign-in state from the server.
 * RefleshSignData builds one SignInData per day of the server's current month and records that
 * date. GetCurMonthsSignInList reuses the list until the server month changes. InitDatasFromServer
 * stores today's flag and the day count before rebuilding.
 */
using System;
using System.Collections.Generic;
using Common.Utils;
using Common.Base;
using NetProto;

public class SignInManager : Singleton<SignInManager>
    {
        private Dictionary<int, SignInData> mSignInList;
        public List<int> IDlist;
        private List<SignInData> mCurMonSignInDatas = new List<SignInData>();

        private DateTime date;
        public int TodayFlag;
        public int SignDays;

        public SignInManager()
        {
        }
        public DateTime Date { get { return date; } }

        public List<SignInData> GetCurMonthsSignInList()
        {
            // Server time is divided by 1000 before it is converted to a date.
            DateTime servertm = Util.GetDateTimeFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime() / 1000);
            if(mCurMonSignInDatas.Count == 0)
            {
                RefleshSignData();
            }
            else
            {
                // Only the month is compared with the stored date.
                if(date.Month == servertm.Month)
                {
                    return mCurMonSignInDatas;
                }
                RefleshSignData();
            }
            return mCurMonSignInDatas;
        }

        public void InitDatasFromServer(msg_g2c_sign_load msg)
        {
            TodayFlag = (int)msg.today_flag;
            SignDays = (int)msg.sign_day;
            RefleshSignData();
        }

        private void RefleshSignData()
        {
            //根据当前时间生成数据
            DateTime servertm = Util.GetDateTimeFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime() / 1000);
            date = servertm;
            int days = DateTime.DaysInMonth(date.Year, date.Month);
            int month = date.Month;
            mCurMonSignInDatas.Clear();
            for(int i = 1; i <= days; ++i)
            {
                SignInData data = new SignInData();
                // The ID combines month and day: month 3, day 5 gives 10000 + 3 * 100 + 5 = 10305.
                int dataID = 10000 + month * 100 + i;
                data.Init(dataID);
                mCurMonSignInDatas.Add(data);
            }
        }
    }
