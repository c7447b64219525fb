/*
 * Awake hooks Confirm and Cancel to the panel's buttons, and a caller sets hero and calls UIShow
 * to show its price. Confirm unlocks that hero, takes the price off DataManager's gold, tells the
 * Hero and hides the panel; Cancel only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买英雄面板：确认后解锁英雄并扣除金币
/// </summary>
public class BuyHeroManager : MonoBehaviour
{
    /// <summary>
    /// Must be set before UIShow or Confirm runs.
    /// </summary>
    [HideInInspector]
    public Hero hero;
    public Text priceText;
    public Button confirmButton;
    public Button cancelButton;

    private void Awake()
    {
        confirmButton.onClick.AddListener(Confirm);
        cancelButton.onClick.AddListener(Cancel);
    }

    public void UIShow()
    {
        priceText.text = hero.price.ToString();
    }

    /// <summary>
    /// 先解锁再扣金币，Gold的setter会保存全部数据
    /// </summary>
    public void Confirm()
    {
        HeroManager.Instance.SetUnlockHero(hero.heroId);
        DataManager.Instance.Gold -= hero.price;
        hero.Unlocked();
        gameObject.SetActive(false);
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
    }
}
