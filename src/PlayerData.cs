/*
 * Plain data holder for the player's counts and for sign-in, lottery and first-resurrection state;
 * its timestamps start at the creation time as "yyyy-MM-dd HH:mm:ss" text. The seven missionInfo
 * arrays default to -1 in every slot and are stored as pipe-joined strings. Each setMissionInfo_n
 * parses one such string into its array, and each getMissionInfo_n joins the array back into a
 * string.
 */
using UnityEngine;
using System;

public class PlayerData
{
    public int flowerCount = 0;
    public int coinCount = 0;
    public int bananaCount = 0;
    public int siginCount = 0;

    public string siginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    public int siginRewardNum = 0;
    public string siginRewardShunxu = "1_2_3"; //0：金币，1：香蕉，2：英雄，3：武器
    public string siginRewardIsGet = "0_0_0"; //领取情况
    public int isXinshouPack = 0;
    public int isLottery = 0;
    public string lotteryTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

    public int isFristResurrection = 0;
    public string fristResurrectionTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    

    /// <summary>
    /// Slot counts differ per group (five, five, five, five, two, three, three), so a saved string
    /// longer than its group cannot be loaded.
    /// </summary>
    public int[] missionInfo_1 = new int[5] { -1, -1, -1, -1, -1 };

    public int[] missionInfo_2 = new int[5] { -1, -1, -1, -1, -1 };

    public int[] missionInfo_3 = new int[5] { -1, -1, -1, -1, -1 };

    public int[] missionInfo_4 = new int[5] { -1, -1, -1, -1, -1 };

    public int[] missionInfo_5 = new int[2] { -1, -1 };

    public int[] missionInfo_6 = new int[3] { -1, -1, -1 };

    public int[] missionInfo_7 = new int[3] { -1, -1, -1 };

    public void setMissionInfo_1(string str)
    {
        setMissionInfo(missionInfo_1, str);
    }

    public string getMissionInfo_1()
    {
        return getMissionInfo(missionInfo_1);
    }

    public void setMissionInfo_2(string str)
    {
        setMissionInfo(missionInfo_2, str);
    }

    public string getMissionInfo_2()
    {
        return getMissionInfo(missionInfo_2);
    }

    public void setMissionInfo_3(string str)
    {
        setMissionInfo(missionInfo_3, str);
    }

    public string getMissionInfo_3()
    {
        return getMissionInfo(missionInfo_3);
    }

    public void setMissionInfo_4(string str)
    {
        setMissionInfo(missionInfo_4, str);
    }

    public string getMissionInfo_4()
    {
        return getMissionInfo(missionInfo_4);
    }

    public void setMissionInfo_5(string str)
    {
        setMissionInfo(missionInfo_5, str);
    }

    public string getMissionInfo_5()
    {
        return getMissionInfo(missionInfo_5);
    }

    public void setMissionInfo_6(string str)
    {
        setMissionInfo(missionInfo_6, str);
    }

    public string getMissionInfo_6()
    {
        return getMissionInfo(missionInfo_6);
    }

    public void setMissionInfo_7(string str)
    {
        setMissionInfo(missionInfo_7, str);
    }

    public string getMissionInfo_7()
    {
        return getMissionInfo(missionInfo_7);
    }



    /// <summary>
    /// Writes the parts into the array by position: "3|7" on a five-slot array sets slots 0 and 1
    /// and keeps the rest. More parts than slots throws IndexOutOfRangeException, and a part that
    /// is not an integer makes int.Parse throw.
    /// </summary>
    private void setMissionInfo(int[] missionInfo, string saved)
    {
        string[] parts = saved.Split('|');
        for (int i = 0; i < parts.Length; i++)
        {
            missionInfo[i] = int.Parse(parts[i]);
        }
    }

    /// <summary>
    /// Joins the values with '|' and no trailing separator; for example, {3,-1} becomes "3|-1".
    /// </summary>
    private string getMissionInfo(int[] missionInfo)
    {
        string str = string.Empty;
        for (int i = 0; i < missionInfo.Length; i++)
        {
            if (i == 0)
            {
                str = str + missionInfo[i];
            }
            else
            {
                str = str + "|" + missionInfo[i];
            }
        }
        return str;
    }   
}
