/*
 * Low-score game-over pop-up: on wake it hides the ad button once "IsPlayCM" has been set, and its
 * close button opens ShoppingForm.
 */
using UnityEngine;
using TinyTeam.UI;
using UnityEngine.UI;
using DG.Tweening;

public class GameOverLowForm : TTUIPage
{
    public GameOverLowForm() : base(UIType.PopUp, UIMode.HideOther, UICollider.None) {
        uiPath = "UIPrefab/GameOverLow";
    }

    public override void Awake(GameObject go)
    {
        if (PlayerPrefs.GetInt("IsPlayCM") > 0)
        {
            transform.Find("Image/lookCM").gameObject.SetActive(false);
        }
        transform.Find("Image/cloaseButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            ShowPage<ShoppingForm>();
        });
    }
}
