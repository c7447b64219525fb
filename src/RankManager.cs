/*
 * Loads rank bands from the "Rank" JSON resource. On "UpdataRankImage" it maps a percentage to a
 * level and a star count, then shows the matching level image and that many star images. Each band
 * covers the half-open range above min up to and including max. The first band in file order that
 * contains the value wins.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RankInfo
{
    public int id;
    public int level;
    public int star;
    public double min;
    public double max;
}
public class RankManager : ElraVexSingleton<RankManager>, IMsgReceiver
{
    [SerializeField] private List<RankInfo> rankInfoList = new List<RankInfo>();

    public List<GameObject> levelImages = new List<GameObject>();
    public List<GameObject> starImages = new List<GameObject>();


    private void Start()
    {
        JsonToData();
        QMsgDispatcher.RegisterGlobalMsg(this,"UpdataRankImage", OnChangeRankImage);
    }
    public void JsonToData()
    {
        TextAsset rankJson = Resources.Load("Rank") as TextAsset;
        JsonData data = JsonMapper.ToObject(rankJson.text);
        for (int i = 0; i < data.Count; i++)
        {
            //创建RankInfo类。将其中的id level star min max赋给rankInfoList
            RankInfo rankInfo = new RankInfo();
            // Ids are assigned from array position, starting at 1, rather than read from the JSON.
            rankInfo.id = i + 1;
            rankInfo.level = (int)data[i]["level"];
            rankInfo.star = (int)data[i]["star"];
            // Going through ToString lets min and max be stored in the JSON as either integers or
            // decimals.
            rankInfo.min = System.Convert.ToDouble(data[i]["min"].ToString());
            rankInfo.max = System.Convert.ToDouble(data[i]["max"].ToString());
            rankInfoList.Add(rankInfo);
        }
    }

    /// <summary>
    /// 改变对应等级小图片等级背景和星级
    /// </summary>
    public void OnChangeRankImage(params object [] paramsList)
    {
        int level = GetLevel((double)paramsList[0]);
        ShowLevelUI(level);
        int stars = GetStar((double)paramsList[0]);
        ShowStarUI(stars);
    }
    public int GetLevel(double num)
    {
        foreach (var item in rankInfoList)
        {
            //如果num大于最小值且小于等于最大值
            if(num > item.min && num <= item.max)
            {
                return item.level;
            }
        }
        // A value outside every band yields level 0, so levelImages needs an entry at index 0.
        return 0;
    }
    public int GetStar(double num)
    {
        foreach (var item in rankInfoList)
        {
            //如果num大于最小值且小于等于最大值
            if (num > item.min && num <= item.max)
            {
                return item.star;
            }
        }
        return 0;
    }
    public void ShowLevelUI(int num)
    {
        //将对应列表全设置为false
        foreach (var item in levelImages)
        {
            item.SetActive(false);
        }
        levelImages[num].SetActive(true);
    }
    public void ShowStarUI(int num)
    {
        //将对应列表全设置为false
        foreach (var item in starImages)
        {
            item.SetActive(false);
        }
        // Shows the first num star objects; num must not exceed starImages.Count.
        for (int i = 0;i<num;i++)
        {
            starImages[i].SetActive(true);
        }
    }
}
