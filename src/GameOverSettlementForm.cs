/*
 * Settlement page at game end. Refresh shows the saved score and picks one of three random offers
 * (rate, share or ad). It then maps the proxy's score to a rank letter and reward, and setInfo
 * writes the localized title, tip and reward text and pays the reward through isReward. Offer
 * buttons set offerTapped, which Cancel reports as one of two analytics events before it resets
 * state, reloads the grid and closes. GameScoreForm, opened with source 2, calls back into
 * addthund and hidegivePF.
 */
using System.Collections.Generic;
using UnityEngine;
using TinyTeam.UI;
using UnityEngine.UI;
using PureMVC.Patterns;
using LitJson;
using Network;
using Language;

public class GameOverSettlementForm : TTUIPage
{
    /// <summary>
    /// 1 once any offer button is pressed in this showing; Refresh and Cancel reset it to 0.
    /// </summary>
    int offerTapped = 0;
    /// <summary>
    /// Set once the rank reward of this game is paid; Cancel, which starts the next game, clears it.
    /// </summary>
    bool isReward = false;
    /// <summary>
    /// lp is assigned in addthund and lpro in Refresh; both hold the same facade proxy lookup.
    /// </summary>
    LevelDataProxy lp;
    LevelDataProxy lpro;
    /// <summary>
    /// Tip tables, one per language, keyed 0 to 4; setInfo picks a key with Random.Range(0, 5), so
    /// every table needs all five keys or the lookup throws KeyNotFoundException.
    /// </summary>
    private Dictionary<int, string> _dic = new Dictionary<int, string>();
    private Dictionary<int, string> _dicEng = new Dictionary<int, string>();
    private Dictionary<int, string> _dicA = new Dictionary<int, string>();
    private Dictionary<int, string> _dicF = new Dictionary<int, string>();
    /// <summary>
    /// Assigned in Refresh just before setInfo uses them, so setInfo needs Refresh to have run
    /// first.
    /// </summary>
    Text title;
    Text Contet;
    Text Tishi;

    public GameOverSettlementForm()
        : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/GameOverSettlement";

        {
            _dic.Add(0, "您可以尝试不提升证据的级别...");
            _dic.Add(1, "将低级别的证据移动到中心位置是很危险的...");
            _dic.Add(2, "如您希望获得更高得分，尽可能不要拿去低级别的赃款...");
            _dic.Add(3, "当您可以的时候应尽量击退罪恶...");
            _dic.Add(4, "2级证据的价值是1级证据价值的3倍...");


            _dicEng.Add(0, "You can try not to raise the level of evidence ...");
            _dicEng.Add(1, "Moving low-level evidence to the center is dangerous ...");
            _dicEng.Add(2, "If you want to get a higher score, as much as possible not to take low-level stolen money ...");
            _dicEng.Add(3, "When you can, you should try to repel the evil ...");
            _dicEng.Add(4, "Level 2 evidence is 3 times the value of Level 1 evidence ...");

            _dicA.Add(0, "لا يمكنك محاولة لتعزيز مستوى الأدلة ...");
            _dicA.Add(1, "دليل سيتم الانتقال إلى موقف مركز على مستوى منخفض امر خطير للغاية ...");
            _dicA.Add(2, "إذا كنت ترغب في الحصول على درجة أعلى، لا تأخذ من مستوى منخفض من الأموال المسروقة وقت ممكن ...");
            _dicA.Add(3, "وينبغي عند محاولة لصد الشر ...");
            _dicA.Add(4, "مستوى 2 دليل على قيمة ثلاثة أضعاف قيمة المستوى 1 دليل ...");

            //繁体
            _dicF.Add(0, "您可以嘗試不提升證據的級別...");
            _dicF.Add(1, "將低級別的證據移動到中心位置是很危險的...");
            _dicF.Add(2, "如您希望獲得更高得分，盡可能不要拿去低級別的贓款...");
            _dicF.Add(3, "當您可以的時候應盡量擊退罪惡...");
            _dicF.Add(4, "2級證據的價值是1級證據價值的3倍...");
        }


    }

    /// <summary>
    /// Shows GameTSFrom, then fetches it from allPages by name to fill in a localized title and
    /// "+leishi" text; for an unlisted language the notice keeps its previous text.
    /// </summary>
    public void fenXiangTiShi(int leishi)
    {
        ShowPage<GameTSFrom>();
        if (Language.LanguageService.Instance.Language.Name == "Arabic")
        {
            ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("موجه", "الزيارة\u00A0\u00A0+\u00A0" + leishi);
        }
        else if (Language.LanguageService.Instance.Language.Name == "Chinese")
        {
            ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("奖励", "天罚+"+leishi);
        }
        else if (Language.LanguageService.Instance.Language.Name == "English")
        {
            ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("Reward", "From +" + leishi);
        }
        else if (Language.LanguageService.Instance.Language.Name == "TraditionalChinese")
        {
            ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("獎勵", "天罰+" + leishi);
        }
    }

    public override void Awake(GameObject go)
    {
        // Source 2 makes GameScoreForm's close button pay 30 through this page's addthund and hide
        // this button.
        transform.Find("Image/givePF").GetComponent<Button>().onClick.AddListener(() =>
        {
            offerTapped = 1;
            TJAnalyze.Events("LSFHY");
            ShowPage<GameScoreForm>();
            TTUIPage.allPages["GameScoreForm"].source(2);
        });

        // Sharing goes through FX1 on the test component of the main page.
        transform.Find("Image/fengxiang").GetComponent<Button>().onClick.AddListener(() =>
        {
            offerTapped = 1;
            transform.parent.parent.Find("NormalRoot/Main(Clone)").GetComponent<test>().FX1();
        });

        // The ad callback pays 10 and hides the button, so the ad reward can't be claimed again in
        // this showing.
        transform.Find("Image/seeCM").GetComponent<Button>().onClick.AddListener(() =>
        {
            offerTapped = 1;
            TJSDK.ShowInterstitial(() =>
                {
                    addthund(10);
                    transform.Find("Image/seeCM").gameObject.SetActive(false);
                    TJAnalyze.Events("JSCP");
                });
        });

        // The analytics event depends on whether any offer was tapped; clearing isReward lets the
        // next game's rank reward be paid.
        transform.Find("Image/Cancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (offerTapped > 0)
            {
                TJAnalyze.Events("QTHDDJLS");
            }
            else
            {
                TJAnalyze.Events("JSZWYCDJLS");
            }
            offerTapped = 0;
            isReward = false;
            transform.parent.parent.Find("NormalRoot/Main(Clone)/GridPanle").GetComponent<Grid>().ReloadNew1();
            ClosePage<GameOverSettlementForm>();
        });
    }

    public void addthund(int num)
    {
        // Looks up the proxy each call; a negative num reduces the balance.
        lp = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        lp.Addthunderstone(num);
    }

    public void hidegivePF()
    {
        transform.Find("Image/givePF").gameObject.SetActive(false);
    }

    public void hidefengxiang()
    {
        transform.Find("Image/fengxiang").gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        // The shown score comes from PlayerPrefs "Screors", while the rank below uses the proxy's
        // _data.Screors.
        transform.Find("Image/Scores").GetComponent<Text>().text = PlayerPrefs.GetInt("Screors").ToString();

        offerTapped = 0;
        // Random.Range(0, 3) yields 0, 1 or 2, and each branch leaves at most one offer visible;
        // with 2 and no interstitial ready, none is shown.
        int offer = UnityEngine.Random.Range(0, 3);
        if (offer == 0)
        {
            transform.Find("Image/givePF").gameObject.SetActive(true);
            transform.Find("Image/fengxiang").gameObject.SetActive(false);
            transform.Find("Image/seeCM").gameObject.SetActive(false);
        }
        else if (offer == 1)
        {
            transform.Find("Image/fengxiang").gameObject.SetActive(true);
            transform.Find("Image/givePF").gameObject.SetActive(false);
            transform.Find("Image/seeCM").gameObject.SetActive(false);
        }
        else if (offer == 2)
        {
            if (TJSDK.IsInterstitialAvailable())
            {
                transform.Find("Image/seeCM").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Image/seeCM").gameObject.SetActive(false);
            }
            transform.Find("Image/fengxiang").gameObject.SetActive(false);
            transform.Find("Image/givePF").gameObject.SetActive(false);
        }

        lpro = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        int score = lpro._data.Screors;
        title = transform.Find("Image/Text").GetComponent<Text>();
        Contet = transform.Find("Image/Text (1)").GetComponent<Text>();
        Tishi = transform.Find("Image/SurplusLS").GetComponent<Text>();

        // Bands include their lower bound and exclude their upper one. Example: 1600 gives "B+"
        // with 3, and 12000 gives "X" with 10. A negative score matches no band, so setInfo is not
        // called and the rank text stays as it was.
        if (0 <= score && score < 500)
        {
            setInfo("E", 0);
        }
        else if (500 <= score && score < 750)
        {
            setInfo("D", 1);
        }
        else if (750 <= score && score < 1000)
        {
            setInfo("C", 2);
        }
        else if (1000 <= score && score < 1500)
        {
            setInfo("B", 3);
        }
        else if (1500 <= score && score < 1750)
        {
            setInfo("B+", 3);
        }
        else if (1750 <= score && score < 2000)
        {
            setInfo("B++", 3);
        }
        else if (2000 <= score && score < 2500)
        {
            setInfo("A", 4);
        }
        else if (2500 <= score && score < 2750)
        {
            setInfo("A+", 4);
        }
        else if (2750 <= score && score < 3000)
        {
            setInfo("A++", 4);
        }
        else if (3000 <= score && score < 4000)
        {
            setInfo("S", 5);
        }
        else if (4000 <= score && score < 5000)
        {
            setInfo("SS", 6);
        }
        else if (5000 <= score && score < 10000)
        {
            setInfo("SSS", 7);
        }
        else if (10000 <= score)
        {
            setInfo("X", 10);
        }
    }

    /// <summary>
    /// Grants reward currency once a game, so showing the page again does not pay the rank reward twice.
    /// </summary>
    public void setInfo(string level, int reward)
    {

        int tip = UnityEngine.Random.Range(0, 5);
        // With an unlisted language the texts stay unchanged, yet the reward below is still paid.
        if (Language.LanguageService.Instance.Language.Name == "Arabic")
        {
            title.text = "الرتبة:" + level;
            Tishi.text = _dicA[tip];
            Contet.text = string.Format("المكافأة: تحصل {0} اليوم على ما يرام!", reward);
        }
        else if(Language.LanguageService.Instance.Language.Name == "Chinese")
        {
            title.text = "排名:" + level;
            Tishi.text = _dic[tip];
            Contet.text = string.Format("奖赏:您获得{0}个天罚!", reward);
            

        }
        else if (Language.LanguageService.Instance.Language.Name == "English")
        {
            title.text = "Rank:" + level;
            Tishi.text = _dicEng[tip];
            Contet.text = string.Format("Reward: You get {0} Curse", reward);
        }
        else if (Language.LanguageService.Instance.Language.Name == "TraditionalChinese")
        {
            title.text = "排名:" + level;
            Tishi.text = _dicF[tip];
            Contet.text = string.Format("獎賞:您獲得{0}個天罰!", reward);
        }


        // Refresh does not clear isReward, so a second Refresh before Cancel updates the text but
        // pays nothing.
        if (!isReward)
        {
            isReward = true;
            addthund(reward);
        }
    }
}
