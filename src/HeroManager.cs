/*
 * Keeps a registry of heroes keyed by integer id and syncs their unlock and in-use flags with
 * DataManager's saved data. Start reads the saved current id, so heroes must be added before it
 * runs or usingHero stays null. Every unlock change writes the whole array built by
 * GetUnlockHeroID back to storage.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroManager : ElraVexSingleton<HeroManager>
{

    private Dictionary<int,Hero> heroDic=new Dictionary<int, Hero>();
    //当前使用的人物
    [HideInInspector]
    public Hero usingHero;

    private void Start()
    {      
        usingHero = GetHero(DataManager.Instance.GetCurrentHeroId());
    }
    //人物解锁（测试用）
    public void SetAllHeroUnlock()
    {
        foreach (var p in heroDic.Values)
        {
            p.isUnlock = true;
        }
        // InitUnlockHero reads the saved list before the next line overwrites it, so isUse flags
        // come from the old save.
        InitUnlockHero();
        DataManager.Instance.SetUnlockHeroId(GetUnlockHeroID());
    }

    //根据本地数据对英雄的解锁做初始化
    public void InitUnlockHero()
    {
        int[] unlockHeroId = DataManager.Instance.GetUnlockHeroId();
        for (int i = 0; i < unlockHeroId.Length; i++)
        {
            foreach (var p in heroDic.Values)
            {
                if (p.heroId == unlockHeroId[i])
                {
                    p.isUnlock = true;
                    // Among matched heroes, only the saved current hero gets isUse true.
                    if (p.heroId == DataManager.Instance.GetCurrentHeroId())
                    {
                        p.isUse = true;
                    }
                    else
                    {
                        p.isUse = false;
                    }
                }
            }
            GetHero(i).Init();
        }
        usingHero = GetHero(DataManager.Instance.GetCurrentHeroId());
    }

    public void AddHero(int id,Hero hero)
    {
    
        // A duplicate id is logged, and the first registration is kept.
        if(heroDic.ContainsKey(id))
        {
            Debug.Log(hero.name + "已存在！");
            return;
        }
        heroDic.Add(id, hero);

    }
    public void RemoveHero(int id)
    {   
        if (!heroDic.ContainsKey(id))
        {
            Debug.Log(id + "不存在！");
            return;
        }
        heroDic.Remove(id);
    }

    public Hero GetHero(int id)
    {
        if (heroDic.ContainsKey(id))
        {
          return  heroDic[id];
        }
        else
        {
            Debug.Log("不存在！");
        }
        // Callers receive null for an unknown id.
        return null;
    }


    /// <summary>
    /// 根据解锁情况获取解锁数组
    /// </summary>
    /// <returns></returns>
    public int[] GetUnlockHeroID()
    {
        int[] ids = new int[heroDic.Count];

        // Keys 0 to Count-1 are read as indices, so ids must run contiguously from zero. For
        // example, three heroes with 0 and 2 unlocked give {0, -1, 2}.
        for (int i = 0; i < heroDic.Count; i++)
        {
            if (heroDic[i].isUnlock)
            {
               ids[i] = i;
            }
            else
            {
                ids[i] = -1;
            }
        }
       
        return ids;
    }
    /// <summary>
    /// 根据id解锁英雄
    /// </summary>
    /// <param name="id"></param>
    public void SetUnlockHero(int id)
    {
        if(heroDic.ContainsKey(id))
        {
            heroDic[id].isUnlock = true;
        }
        else
        {
            Debug.Log("不存在");
            // An unknown id returns before saving, so stored data stays unchanged.
            return;
        }
        DataManager.Instance.SetUnlockHeroId(GetUnlockHeroID());
    }
}
