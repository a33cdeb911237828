/*
 * Fills a records popup from PlayerPrefs on each Refresh. It shows the high score with a letter
 * grade, the total and lowest score, the max round and six max levels. Each level is shown beside
 * an icon that CommandSerch sets for a monster, player or gold type. SetRecord on the level proxy
 * runs before any key is read. Hide shows the banner unless an active toolsFrom page is
 * registered, then hides the page.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Patterns;
using TinyTeam.UI;

public class RankingListFrom : TTUIPage
{

    public RankingListFrom()
        : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/RankingList";
    }
    public override void Awake(GameObject go)
    {
        transform.Find("header/closeButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            TTUIPage.ClosePage<RankingListFrom>();
        }
      );
    }
    public override void Refresh()
    {
        LevelDataProxy _LevelData = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");//获取数据
        _LevelData.SetRecord();//检测是否存在对应的key
        //设置最高分
        int HightScreors = PlayerPrefs.GetInt("HightScreors");
        string str = GetLevelStr(HightScreors);
        // content1 shows the raw high score and content3 shows its grade.
        transform.Find("scrollowView/Content/item1/content1").GetComponent<Text>().text = HightScreors.ToString();
        transform.Find("scrollowView/Content/item1/content3").GetComponent<Text>().text = str;
        //设置总分
        int AllScreors = PlayerPrefs.GetInt("AllScreors");
        transform.Find("scrollowView/Content/item2/content").GetComponent<Text>().text = AllScreors.ToString();

        //最低分数
        int MinScreors = PlayerPrefs.GetInt("MinScreors");
        transform.Find("scrollowView/Content/item3/content").GetComponent<Text>().text = MinScreors.ToString();

        //最大回合
        int MaxRound = PlayerPrefs.GetInt("MaxRound");
        transform.Find("scrollowView/Content/item4/content").GetComponent<Text>().text = MaxRound.ToString();

        //寻灾获得最大等级
        int FindRedMaxLeve = PlayerPrefs.GetInt("FindRedMaxLeve");
        transform.Find("scrollowView/Content/item5/content").GetComponent<Text>().text = FindRedMaxLeve.ToString();
        // The icon uses the same level as the text beside it and the monster type.
        CommandSerch._CommandSerch.ChangeIconSimple( transform.Find("scrollowView/Content/item5/ImageIcon").GetComponent<Image>(),
            AIType.monster, FindRedMaxLeve);

        //契约化解获得最大等级
        int DoNowMaxGreenLevel = PlayerPrefs.GetInt("DoNowMaxGreenLevel");
        transform.Find("scrollowView/Content/item6/content").GetComponent<Text>().text = DoNowMaxGreenLevel.ToString();
        // Items 6 and 7 use the player and gold types; items 8 and 9 repeat monster and gold with
        // other keys.
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("scrollowView/Content/item6/ImageIcon").GetComponent<Image>(),
            AIType.player, DoNowMaxGreenLevel);
        int DoNowMaxYellowLevel = PlayerPrefs.GetInt("DoNowMaxYellowLevel");
        transform.Find("scrollowView/Content/item7/content").GetComponent<Text>().text = DoNowMaxYellowLevel.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("scrollowView/Content/item7/ImageIcon").GetComponent<Image>(),
            AIType.Gold, DoNowMaxYellowLevel);
        //诡计搜寻最大获得等级
        int DeakRedMaxLeve = PlayerPrefs.GetInt("DeakRedMaxLeve");
        transform.Find("scrollowView/Content/item8/content").GetComponent<Text>().text = DeakRedMaxLeve.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("scrollowView/Content/item8/ImageIcon").GetComponent<Image>(),
                  AIType.monster, DeakRedMaxLeve);
        int DealYellowMaxLevel = PlayerPrefs.GetInt("DealYellowMaxLevel");
        transform.Find("scrollowView/Content/item9/content").GetComponent<Text>().text = DealYellowMaxLevel.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("scrollowView/Content/item9/ImageIcon").GetComponent<Image>(),
                 AIType.Gold, DealYellowMaxLevel);
    }
    /// <summary>
    /// 获取等级
    /// </summary>
    /// <param name="screors"></param>
    /// <returns></returns>
    public string GetLevelStr(int screors)
    {
        string str = string.Empty;
        if (0 <= screors && screors < 500)
        {
            str = "E";
            return str;
        }
        if (500 <= screors && screors < 750)
        {
            str = "D";
            return str;
        }
        if (750 <= screors && screors < 1000)
        {
            str = "C";
            return str;
        }
        if (1000 <= screors && screors < 1500)
        {
            str = "B";
            return str;
        }
        if (1500 <= screors && screors < 1750)
        {
            str = "B+";
            return str;
        }
        if (1750 <= screors && screors < 2000)
        {
            str = "B++";
            return str;
        }
        if (2000 <= screors && screors < 2500)
        {
            str = "A";
            return str;
        }
        if (2500 <= screors && screors < 2750)
        {
            str = "A+";
            return str;
        }
        if (2750 <= screors && screors < 3000)
        {
            str = "A++";
            return str;
        }
        if (3000 <= screors && screors < 4000)
        {
            str = "S";
            return str;
        }
        if (4000 <= screors && screors < 5000)
        {
            str = "SS";
            return str;
        }
        if (5000 <= screors && screors < 10000)
        {
            str = "SSS";
            return str;
        }
        if (10000 <= screors)
        {
            str = "X";
            return str;
        }

        return str;
    }
    public override void Hide()
    {
        // The banner is shown when no toolsFrom page is registered or when it is inactive; if it
        // is active, only base.Hide runs.
        if (TTUIPage.allPages.ContainsKey("toolsFrom"))
        {
            if (((toolsFrom)TTUIPage.allPages["toolsFrom"]).isActive())
            {
               
            }
            else
            {
                test._test.ShowBanner(true);
            }
        }
        else
        {
            test._test.ShowBanner(true);
        }
        base.Hide();
    }
}
