/*
 * A hero card in the unlock panel. It registers itself with HeroManager by heroId, then finds its
 * child buttons and the shared BuyPanel and Tip objects. Button visibility follows isUnlock and
 * isUse. The price button opens BuyHeroManager for this hero when gold is sufficient, and
 * otherwise flashes the tip. The use button swaps HeroManager's usingHero and saves the id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Hero : MonoBehaviour, IMsgSender
{

    public int heroId;
    public int price;
    public bool isUnlock;
    public bool isUse;



    GameObject usingGo;
    Button priceButton;
    Text priceText;
    Button useButton;
    GameObject buyPanel;
    GameObject tip;

    private void Awake()
    {
        // heroId must already be set in the inspector, because registration happens in Awake.
        HeroManager.Instance.AddHero(heroId, this);
    }

    // Use this for initialization
    public void Start()
    {
        FindGameObject();
        AddEventToButton();
    }

    public void FindGameObject()
    {
        usingGo = transform.FindChild(UIName.Using).gameObject;
        priceButton = transform.FindChild(UIName.Price).GetComponent<Button>();
        useButton = transform.FindChild(UIName.Use).GetComponent<Button>();
        // BuyPanel and Tip are looked up three parents up, so cards must sit three levels below
        // that object.
        buyPanel = transform.parent.parent.parent.FindChild(UIName.BuyPanel).gameObject;
        tip = transform.parent.parent.parent.FindChild(UIName.Tip).gameObject;
        Init();
    }

    public void AddEventToButton()
    {
        if (priceButton != null && useButton != null)
        {
            priceButton.onClick.AddListener(ClickPriceBtn);
            useButton.onClick.AddListener(ClickUseBtn);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (buyPanel == null)
        {
            // FindGameObject calls Init again after the lookups; the second call sees buyPanel set
            // and does not loop.
            FindGameObject();
        }
        buyPanel.SetActive(false);
        tip.SetActive(false);
        // A locked hero shows the price button, an unlocked hero not in use shows the use button,
        // and the hero in use shows the using marker.
        priceButton.gameObject.SetActive(!isUnlock);
        useButton.gameObject.SetActive(isUnlock && !isUse);
        usingGo.SetActive(isUse);
    }


    /// <summary>
    /// 点击购买英雄角色按钮
    /// </summary>
    public void ClickPriceBtn()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);

        var ownGold = DataManager.Instance.Gold;
        if (ownGold >= price)
        {
            buyPanel.SetActive(true);
            buyPanel.GetComponent<BuyHeroManager>().hero = this;
            buyPanel.GetComponent<BuyHeroManager>().UIShow();
        }
        else
        {
            ShowTip();
        }
    }

    /// <summary>
    /// 点击使用按钮
    /// </summary>
    public void ClickUseBtn()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.PressButton, SoundType.SceneEffectSound, AudioSourceName.Press);
        // usingHero must be non-null. The previous hero's UnUse, which also marks it unlocked,
        // runs before this hero takes its place.
        HeroManager.Instance.usingHero.UnUse();
        HeroManager.Instance.usingHero = this;
        HeroManager.Instance.usingHero.isUse = true;
        DataManager.Instance.SetCurrentHeroId(heroId);

        Close(useButton.gameObject);
        Close(priceButton.gameObject);
        Show(usingGo);
    }

    /// <summary>
    /// 取消使用
    /// </summary>
    public void UnUse()
    {
        isUse = false;
        isUnlock = true;

        Close(usingGo);
        Show(useButton.gameObject);
    }

    /// <summary>
    /// 解锁角色
    /// </summary>
    public void Unlocked()
    {
        // Only swaps the buttons; isUnlock is not changed here.
        priceButton.gameObject.SetActive(false);
        useButton.gameObject.SetActive(true);
    }

    public void Close(GameObject go)
    {
        go.SetActive(false);
    }

    public void Show(GameObject go)
    {
        go.SetActive(true);
    }

    public void ShowTip()
    {
        tip.SetActive(true);
        // The tip hides itself after 1 second.
        StartCoroutine(Hide(tip, 1f));
    }

    private IEnumerator Hide(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }
}
