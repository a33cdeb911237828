/*
 * Runs the paid or ad-funded revive. Refresh reads the revive count from PlayerPrefs
 * "ResurrectionNum" and the stone balance from LevelDataProxy, places the buttons, writes the text
 * and sets needLS to 10, 15 or 20. The summon button either opens toolsFrom or calls
 * thrrShow(true), which spends needLS and counts the revive; the ad path calls thrrShow(false) for
 * free. thrrShow hides the panel, runs a looping tween on "ld" that replaces one random monster
 * cell per step, then LoopFinish saves the level and finishLSSystem restores the main page and
 * closes. needLS and lpro come from Refresh, so Refresh has to run before a paid revive.
 */
using System.Collections.Generic;
using UnityEngine;
using TinyTeam.UI;
using UnityEngine.UI;
using DG.Tweening;
using Language;
using System;
using PureMVC.Patterns;
using LitJson;

/// <summary>
/// Revive pop-up: spends the currency (10, 15, then 20) or watches an ad, then clears up to 7
/// random monster cells and closes.
/// </summary>
public class GameOverHightFrom : TTUIPage
{
    /// <summary>
    /// Level data proxy fetched from the PureMVC facade; the summon button handler reads it, so it
    /// stays null until Refresh or thrrShow has assigned it.
    /// </summary>
    LevelDataProxy lpro;
    //复活需要消耗的天罚数量
    int needLS;

    public GameOverHightFrom() : base(UIType.PopUp, UIMode.HideOther, UICollider.None) {
        uiPath = "UIPrefab/GameOverHight";
    }

    public override void Awake(GameObject go)
    {
        // InterCallBack sets "IsPlayCM" to 1 after the ad revive, so a later wake hides the ad
        // button; within one wake, Refresh moves the button off screen instead.
        if (PlayerPrefs.GetInt("IsPlayCM") > 0)
        {
            transform.Find("Image/lookCM").gameObject.SetActive(false);
        }
        transform.Find("Image/cloaseButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The action follows the same test as Refresh's label: too few stones for needLS opens
            // the shop, else the lightning is summoned, whatever the language.
            if (lpro.Getthunderstone() < needLS)
            {
                ShowPage<toolsFrom>();
            }
            else
            {
                thrrShow(true);
            }
            
        });

        // The interstitial's callback, InterCallBack, grants a revive with no stone cost.
        transform.Find("Image/lookCM").GetComponent<Button>().onClick.AddListener(() =>
        {
            TJAnalyze.Events("YXGGFH");
            test._test.ShowInterstitial(InterCallBack);
        });

        // Re-shows the "Image" panel that thrrShow hides, then swaps this page for the settlement
        // page.
        transform.Find("Image/Cancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            transform.Find("Image").gameObject.SetActive(true);
            ShowPage<GameOverSettlementForm>();
            ClosePage<GameOverHightFrom>();
        });
    }

    /// <summary>
    /// The ad revive leaves ResurrectionNum and the stones unchanged; instead the IsPlayCM flag
    /// makes later Refresh calls count one extra revive (num + 1). Example: ResurrectionNum 0 with
    /// the ad used prices the next revive at 15 and shows 2 left.
    /// </summary>
    private void InterCallBack()
    {
        Refresh();
        PlayerPrefs.SetInt("IsPlayCM", 1);
        thrrShow(false);
    }

    public void thrrShow(bool isXF = true)
    {
        if (isXF)
        {
            // The stored count is what Refresh switches on to choose the next price.
            int num = PlayerPrefs.GetInt("ResurrectionNum");
            num = num + 1;
            PlayerPrefs.SetInt("ResurrectionNum", num);
            lpro = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
            // Addthunderstone with a negative amount subtracts the price from the balance.
            lpro.Addthunderstone(-needLS);
            // One analytics event per price tier; any other needLS value logs nothing.
            if (needLS == 10)
            {
                TJAnalyze.Events("LSFHY");
            }
            else if (needLS == 15)
            {
                TJAnalyze.Events("LSFHE");
            }
            else if (needLS == 20)
            {
                TJAnalyze.Events("LSFHS");
            }
        }

        // Clears the page's own backdrop and dims the main page so the lightning animation shows
        // over the board.
        transform.GetComponent<Image>().color = new Color(0, 0, 0, 0);

        transform.parent.parent.Find("NormalRoot/Main(Clone)").GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 0.2f);
        transform.Find("Image").gameObject.SetActive(false);

        // Slides "ld" to y 570 over one second; LoopFinish moves it back up to 700.
        transform.Find("ld").DOLocalMoveY(570, 1f);

        // The list is captured by the tween's step callback and shrinks by one per step, so no
        // cell is picked twice.
        List<ItemData> list = new List<ItemData>();
        foreach (ItemData data in Grid._grid.gridNodeList)
        {
            if (data._AIType == AIType.monster)
            {
                list.Add(data);
            }
        }

        // Caps the number of cells changed at 7; with 4 monster cells only 4 loops run.
        int count = 7;
        if (list.Count < count)
        {
            count = list.Count;
        }
        // Each loop step calls completeFinsh once, so count must not exceed list.Count; with 0 cells
        // the tween still runs one loop, and completeFinsh then finds the list empty.
        transform.Find("ld").DOScaleY(0.5f, 1).SetDelay(1)
                 .SetLoops(count)
                 .OnStepComplete(() =>
                 {
                     completeFinsh(list);
                 })
                .OnComplete(LoopFinish);
    }
    //随机改变一个点
    public void completeFinsh(List<ItemData> list)
    {

        if (list.Count == 0)
        {
            return;
        }
        // The int overload of Random.Range excludes the upper bound, so index lies in 0..Count-1.
        int index = UnityEngine.Random.Range(0, list.Count);
        // Destroys the cell's object, then builds a new item on the same ItemData.
        CommandSerch._CommandSerch.DestroyObj(null, list[index]);
        CommandSerch._CommandSerch.createItem(list[index]);

        list.RemoveAt(index);

    }

    //结束动画
    public void LoopFinish()
    {
        // Restores the bolt's scale, then after a one-second delay slides it up and calls
        // finishLSSystem when done.
        transform.Find("ld").DOScaleY(1, 0.5f);
        transform.Find("ld").DOLocalMoveY(700, 1f).SetDelay(1).OnComplete(finishLSSystem);

        // Saves right away, before the closing tweens finish.
        Grid._grid.saveLevels();
    }

    private void finishLSSystem()
    {
        // Undoes the dimming that thrrShow applied to the main page.
        transform.parent.parent.Find("NormalRoot/Main(Clone)").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        ClosePage<GameOverHightFrom>();
        //动画 (after the page closes, so a board still without a move opens it again)
        CommandSerch._CommandSerch.Twinkle();
    }

    public override void Refresh()
    {
        // Restores the dim backdrop and the panel that thrrShow cleared and hid.
        transform.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 0.3f);

        transform.Find("Image").gameObject.SetActive(true);

        lpro = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        int num = PlayerPrefs.GetInt("ResurrectionNum");
        int sum = lpro.Getthunderstone();
        // Buttons stack under cloaseButton in 88-unit steps. With the ad used, or no interstitial
        // ready, Cancel sits 88 below it and lookCM is pushed 1000 further down, out of view;
        // otherwise lookCM is 88 below and Cancel 176 below.
        if (PlayerPrefs.GetInt("IsPlayCM") == 1)
        {
            Vector3 pos = transform.Find("Image/cloaseButton").localPosition;
            pos.y = pos.y - 88;
            transform.Find("Image/Cancel").localPosition = pos;
            pos.y = pos.y - 1000;
            transform.Find("Image/lookCM").localPosition = pos;
            num = num + 1;
        }
        else
        {
            if (TJSDK.IsInterstitialAvailable())
            {
                transform.Find("Image/lookCM").gameObject.SetActive(true);
                Vector3 pos = transform.Find("Image/cloaseButton").localPosition;
                pos.y = pos.y - 88;
                transform.Find("Image/lookCM").localPosition = pos;
                pos.y = pos.y - 88;
                transform.Find("Image/Cancel").localPosition = pos;
            }
            else
            {
                Vector3 pos = transform.Find("Image/cloaseButton").localPosition;
                pos.y = pos.y - 88;
                transform.Find("Image/Cancel").localPosition = pos;
                pos.y = pos.y - 1000;
                transform.Find("Image/lookCM").localPosition = pos;
            }
        }

		// Defaults for a language name matched by no branch below.
		String msg1 = "剩余次 数({0}/3)\n需要{1}个天罚(您现在有{2}个)";
		String msg2 = "召唤闪电{0}";
		String msg3 = "购买闪电";
		String msg4 = "如您要使用天罚，需要{0}个天罚。";
		if (Language.LanguageService.Instance.Language.Name == "Arabic")
		{
			msg1 = "剩余次数({0}/3)\n需要{1}个天罚(您现在有{2}个)";
			msg2 = "لعنة المكالمة {0}";
			msg3 = "شراء عنة";
			msg4 = "إذا كنت ترغب في استخدام البرق، تحتاج إلى {0} راي ستون";
		}
		else if (Language.LanguageService.Instance.Language.Name == "Chinese")
		{
			msg1 = "剩余次数({0}/3)\n需要{1}个天罚(您现在有{2}个)";
			msg2 = "召唤闪电{0}";
			msg3 = "购买天罚";
			msg4 = "如您要使用闪电，需要{0}个天罚。";
		}
		else if (Language.LanguageService.Instance.Language.Name == "English")
		{
			msg1 = "({0} / 3) \n need {1} thunderbolt (you now have {2})";
			msg2 = "Summon Lightning {0}";
			msg3 = "Buy DayPenalty";
			msg4 = "If you want to use lightning, you need {0} Curse.";
		}
		else if (Language.LanguageService.Instance.Language.Name == "TraditionalChinese")
		{
			msg1 = "剩餘次數({0}/3)\n需要{1}個天罰(您現在有{2}個)";
			msg2 = "召喚閃電{0}";
			msg3 = "購買天罰";
			msg4 = "如您要使用閃電，需要{0}個天罰。";
		}
        // num is revives used: 0, 1, 2 price 10, 15, 20 and show 3, 2, 1 left; 3 or more shows 0
        // left, keeps the old needLS and hides the summon/buy button.
        transform.Find("Image/cloaseButton").gameObject.SetActive(num < 3);
        switch (num)
        {
            case 0:
                needLS = 10;
				if (sum >= 10)
				{
					// Example: sum 12 gives "(3/3) need 10 ... have 12" and a "(-10)" summon
					// label; sum 8 gives the need-10 notice and the buy label, and the button then
					// opens toolsFrom.
					transform.Find("Image/SurplusLS").GetComponent<Text>().text = string.Format(msg1,3,10,sum);
					transform.Find("Image/cloaseButton/Text").GetComponent<Text>().text=string.Format(msg2,"(-" + needLS + ")");

				}
				else
				{
					transform.Find("Image/SurplusLS").GetComponent<Text>().text = string.Format(msg4, 10);
					transform.Find("Image/cloaseButton/Text").GetComponent<Text>().text = msg3;
				}
                break;
            case 1:
                needLS = 15;
				if (sum >= 15)
				{
					transform.Find("Image/SurplusLS").GetComponent<Text>().text = string.Format(msg1, 2, 15, sum);
					transform.Find("Image/cloaseButton/Text").GetComponent<Text>().text = string.Format(msg2, "(-" + needLS + ")");
				}
				else
				{
					transform.Find("Image/SurplusLS").GetComponent<Text>().text = string.Format(msg4, 15);
					transform.Find("Image/cloaseButton/Text").GetComponent<Text>().text = msg3;
				}
                break;
            case 2:
                needLS = 20;
				if (sum >= 20)
				{
					transform.Find("Image/SurplusLS").GetComponent<Text>().text = string.Format(msg1, 1, 20, sum);
					transform.Find("Image/cloaseButton/Text").GetComponent<Text>().text = string.Format(msg2, "(-" + needLS + ")");
				}
				else
				{
					transform.Find("Image/SurplusLS").GetComponent<Text>().text = string.Format(msg4, 20);
					transform.Find("Image/cloaseButton/Text").GetComponent<Text>().text = msg3;
				}
                break;
            default:
                transform.Find("Image/SurplusLS").GetComponent<Text>().text = string.Format(msg1, 0, needLS, sum);
                break;
        }

        // Shows the current stone balance as "x" plus the count.
        transform.Find("Image/Image (1)/Text").GetComponent<Text>().text =  "x" + sum;
    }

    
}
