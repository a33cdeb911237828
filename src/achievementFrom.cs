/*
 * Achievement popup that reads six progress values from LevelDataProxy on each Refresh and lights
 * the matching items in a scroll list. Each category lights every earned item, turning its icon
 * and HGImage child yellow. While a category is below its cap, it also activates the next unearned
 * item so the following goal is visible. Green, red and yellow levels use items numbered from 5 to
 * 10, rounds and high score use multiples of 250, and total score uses the thresholds in zgList.
 * lpro is assigned in Awake, so Refresh depends on Awake having run.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

using PureMVC.Patterns;
public class achievementFrom : TTUIPage {

    LevelDataProxy lpro;

    public achievementFrom() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/achievement";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("header/closeButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            achievementFrom.ClosePage<achievementFrom>();
        });
        lpro = Facade.Instance.RetrieveProxy("LevelDataProxy") as LevelDataProxy;
    }
    /// <summary>
    /// Thresholds are in ascending order, and the final loop depends on this to stop at the first
    /// one not reached.
    /// </summary>
    int[] zgList = { 5000, 10000, 30000, 50000, 100000};
    public override void Refresh()
    {
        int hightScreors = lpro.GetHightScreors();

        int maxRound = lpro.GetMaxRound();

        int dealHightYellow = lpro.GetDealHightYellowLevel();

        int dealHightRed = lpro.GetDealHightRedLevel();

        int maxGreen = lpro.GetMaxGreenLevel();

        int allScreors = lpro.GetAllScreors();

        // For example, maxGreen 7 lights itemgr5 to itemgr7, and the check below shows itemgr8
        // unlit. Values under 5 light nothing.
        for (int i = 5; i <= maxGreen; i++)
        {
            transform.Find("scrollowView/Content/itemgr" + i).gameObject.SetActive(true);
            transform.Find("scrollowView/Content/itemgr" + i + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject g = transform.Find("scrollowView/Content/itemgr" + i + "/ImageIcon/HGImage").gameObject;
            g.SetActive(true);
            g.GetComponent<Image>().color = Color.yellow;
        }
        // Green also shows itemgr5 when maxGreen is exactly 4, while red and yellow need at least
        // 5. From 10 on, no next item is shown.
        if (maxGreen < 10&&maxGreen>=4)
        {
            transform.Find("scrollowView/Content/itemgr" + (maxGreen + 1)).gameObject.SetActive(true);
        }



        for (int i = 5; i <= dealHightRed; i++)
        {
            transform.Find("scrollowView/Content/itemrd" + i).gameObject.SetActive(true);
            transform.Find("scrollowView/Content/itemrd" + i + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject g = transform.Find("scrollowView/Content/itemrd" + i + "/ImageIcon/HGImage").gameObject;
            g.SetActive(true);
            g.GetComponent<Image>().color = Color.yellow;
        }

        if (dealHightRed < 10 && dealHightRed >= 5)
        {
            transform.Find("scrollowView/Content/itemrd" + (dealHightRed + 1)).gameObject.SetActive(true);
        }






        for (int i = 5; i <= dealHightYellow; i++)
        {
            transform.Find("scrollowView/Content/itemyl" + i).gameObject.SetActive(true);
            transform.Find("scrollowView/Content/itemyl" + i + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject g = transform.Find("scrollowView/Content/itemyl" + i + "/ImageIcon/HGImage").gameObject;
            g.SetActive(true);
            g.GetComponent<Image>().color = Color.yellow;
        }

        if (dealHightYellow < 10 && dealHightYellow >= 5)
        {
            transform.Find("scrollowView/Content/itemyl" + (dealHightYellow + 1)).gameObject.SetActive(true);
        }





        // For example, maxRound 800 gives 800/250 = 3, lighting itemcg250, itemcg500 and
        // itemcg750. The block below then shows itemcg1000.
        for (int i = 1; i <= maxRound / 250; i++)
        {
            transform.Find("scrollowView/Content/itemcg" + (i * 250)).gameObject.SetActive(true);
            transform.Find("scrollowView/Content/itemcg" + (i * 250) + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject g = transform.Find("scrollowView/Content/itemcg" + (i * 250) + "/ImageIcon/HGImage").gameObject;
            g.SetActive(true);
            g.GetComponent<Image>().color = Color.yellow;
        }

        // Integer division rounds down, so the next goal is one step of 250 above the last earned
        // item. From 5000 on, nothing further is shown.
        if (maxRound < 5000 && maxRound >= 250)
        {
            int roundChap = maxRound / 250;
            roundChap++;
            transform.Find("scrollowView/Content/itemcg" + (roundChap * 250)).gameObject.SetActive(true);
        }


        // Items start at itemZG500, so nothing is lit below a score of 500. For example, 1300/250
        // = 5, so i runs from 1 to 4 and lights itemZG500, 750, 1000 and 1250. The block below
        // then shows itemZG1500.
        for (int i = 1; i < hightScreors / 250; i++)
        {
            transform.Find("scrollowView/Content/itemZG" + ((i+1) * 250)).gameObject.SetActive(true);
            transform.Find("scrollowView/Content/itemZG" + ((i + 1) * 250) + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject g = transform.Find("scrollowView/Content/itemZG" + ((i+1) * 250) + "/ImageIcon/HGImage").gameObject;
            g.SetActive(true);
            g.GetComponent<Image>().color = Color.yellow;
        }

        if (hightScreors < 7000 && hightScreors >= 500)
        {
            int roundChap = hightScreors / 250;
            roundChap++;
            transform.Find("scrollowView/Content/itemZG" + (roundChap * 250)).gameObject.SetActive(true);
        }


        // For example, allScreors 12000 lights itemZF5000 and itemZF10000, shows itemZF30000 unlit
        // and stops, leaving the 50000 and 100000 items untouched.
        for (int i = 0; i < zgList.Length; i++)
        {
            if (allScreors >= zgList[i])
            {
                transform.Find("scrollowView/Content/itemZF" + zgList[i]).gameObject.SetActive(true);
                transform.Find("scrollowView/Content/itemZF" + zgList[i] + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
                GameObject g = transform.Find("scrollowView/Content/itemZF" + zgList[i] + "/ImageIcon/HGImage").gameObject;
                g.SetActive(true);
                g.GetComponent<Image>().color = Color.yellow;
            }
            else
            {
                transform.Find("scrollowView/Content/itemZF" + zgList[i]).gameObject.SetActive(true);
                break;
            }
        }
    }
    public override void Hide()
    {
        base.Hide();
    }
}
