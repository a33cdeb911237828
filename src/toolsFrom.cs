/*
 * Runs a pop-up page with settings, records and a small shop. Awake loads the saved music and
 * sound toggle states and wires the close, restart, rating, toggle and Android shop buttons. It
 * then fills three read-only panels (ranking, defeated red levels and achievements) from
 * PlayerPrefs and from the LevelDataProxy retrieved from the PureMVC facade. Shop buttons limit
 * ads, shares and comments with counters kept in PlayerPrefs, and grant rewards through addthund.
 * Closing slides the page down with DOTween and closes it only when the tween completes; Refresh
 * slides it back up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TinyTeam.UI;
using DG.Tweening;
using PureMVC.Patterns;
using Language;
public class toolsFrom : TTUIPage
{
    /// <summary>
    /// 关卡数据
    /// </summary>
    LevelDataProxy lp;

    /// <summary>
    /// The scene's UIRoot, found in Awake. Refresh slides this page back to its local y, and the
    /// iOS share button looks up Main(Clone) under it.
    /// </summary>
    GameObject root;

    //音效按键
    Vector3 loc;
    /// <summary>
    /// Music toggle state loaded from the CheckYY key. MusicManage and MusicManageAwake act only on
    /// 0 and 1, so any other saved value leaves the toggle untouched.
    /// </summary>
    int isCheck;//1关闭.0开启
    /// <summary>
    /// Sound toggle state from the CheckSou key, using the same 0/1 encoding. An absent key reads
    /// as 0, because PlayerPrefs.GetInt defaults to 0.
    /// </summary>
    int isCheckSou;
    /// <summary>
    /// Registers as a pop-up that hides other pages, with UICollider.None. uiPath names the prefab
    /// this page uses.
    /// </summary>
    public toolsFrom() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/toolV2";
    }

    /// <summary>
    /// Order matters here: the proxy and both toggle states are loaded before anything reads them,
    /// then buttons are wired, and the panels are filled last. Each AddListener adds another
    /// handler, so running Awake twice on the same object would attach duplicate handlers.
    /// </summary>
    public override void Awake(GameObject go)
    {
        // Must be resolved first, because again() at the end of Awake calls rank and Achievement,
        // which use this reference.
        lp = Facade.Instance.RetrieveProxy("LevelDataProxy") as LevelDataProxy;
        // Each toggle state is read into its field before its *Awake helper runs, because those
        // helpers branch on the field, not on PlayerPrefs.
        isCheck = PlayerPrefs.GetInt("CheckYY");//（开0，关1）
        MusicManageAwake();
        isCheckSou = PlayerPrefs.GetInt("CheckSou");//（开0，关1）
        VoiceManageAwake();
        root = GameObject.Find("UIRoot");
        // Close runs MainForm.rotateList, then slides this page to local y -1500 over 0.3 s. The
        // page is closed only in AnimationFinsh after the tween completes, so it stays visible
        // while it moves out. The cast assumes MainForm is present in allPages under that key.
        transform.Find("Close").GetComponent<Button>().onClick.AddListener(() =>
        {
            ((MainForm)TTUIPage.allPages["MainForm"]).rotateList();
            transform.DOLocalMoveY(-1500, 0.3f).OnComplete(AnimationFinsh);
        });

        // setItem1 drives the sound toggle and setItem2 the music toggle. Each logs its own
        // analytics event before flipping state.
        transform.Find("footor/setItem1/Toggle").GetComponent<Button>().onClick.AddListener(() =>
        {
            TJAnalyze.Events("CDYYKG");
            VoiceManage();
        });
        transform.Find("footor/setItem2/Toggle").GetComponent<Button>().onClick.AddListener(() =>
        {
            TJAnalyze.Events("CDSYKG");
            MusicManage();
        });
        
        // Restart resets the header list image under Main(Clone) to zero rotation, opens the
        // restart page with showOrHide(0) and calls TJSDK.CloseNative. The path climbs two parents
        // from this page to reach NormalRoot.
        transform.Find("footor/reStart/Image").GetComponent<Button>().onClick.AddListener(() =>
        {
            //旋转
            transform.parent.parent.Find("NormalRoot/Main(Clone)/header/list/Image").DORotate(new Vector3(0, 0, 0), 0.3f,RotateMode.Fast);
            // Relies on ShowPage having put ReStartGameFrom into allPages, so that the cast on the
            // next line finds it.
            TTUIPage.ShowPage<ReStartGameFrom>();
            ((ReStartGameFrom)TTUIPage.allPages["ReStartGameFrom"]).showOrHide(0);
            TJSDK.CloseNative();
        });

        transform.Find("Panel (5)").GetComponent<Button>().onClick.AddListener(() =>
        {
            TJAnalyze.Events("CDGYPJ");
            TTUIPage.ShowPage<GameScoreForm>();
            TJSDK.CloseNative();

        });
        // Panel (4) opens the same restart page as the restart button, but passes 1 to showOrHide
        // instead of 0.
        transform.Find("Panel (4)").GetComponent<Button>().onClick.AddListener(() =>
        {
            TJAnalyze.Events("CDRHYX");
            TTUIPage.ShowPage<ReStartGameFrom>();
            ((ReStartGameFrom)TTUIPage.allPages["ReStartGameFrom"]).showOrHide(1);
            TJSDK.CloseNative();
        });
        // Only the Android shop handlers are wired here. After that, the three record panels are
        // filled.
        anZhuo();
        again();
    }

    /// <summary>
    /// Rebuilds the ranking, defeated-red and achievement panels from the current saved data.
    /// dealRed and Achievement only ever activate and tint items and never hide or reset them.
    /// Calling this again after records rise therefore adds newly earned items and leaves earlier
    /// ones lit.
    /// </summary>
    public void again()
    {
        rank();
        dealRed();
        Achievement();
    }

    /// <summary>
    /// ios商城
    /// </summary>
    void shoppingIOS()
    {
        // iOS shop: items 0 and 4–7 start a purchase with ids 1–5. Each callback checks both the
        // success flag and that the returned id matches the requested one before granting
        // anything.
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item0").GetComponent<Button>().onClick.AddListener(() =>
        {
            test._test.iosBuy(1, (int numid, bool result, string receipt) =>
            {
                if(result && numid == 1)
                {
                    // Product 1 grants no amount. It sets Grid's isClearCm flag and also saves it
                    // under ClearCM, so the flag persists across sessions.
                    Grid._grid.isClearCm = 1;
                    PlayerPrefs.SetInt("ClearCM", 1);

                }
                
            });
            
        });
        // Products 2 to 5 pass 100, 500, 1050 and 2050 to addthund.
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item4").GetComponent<Button>().onClick.AddListener(() =>
        {
            test._test.iosBuy(2, (int numid, bool result,string receipt) =>
            {
                if (result && numid == 2)
                    addthund(100);

            });

        });
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item5").GetComponent<Button>().onClick.AddListener(() =>
        {
            test._test.iosBuy(3, (int numid, bool result,string receipt) =>
            {
                if (result && numid == 3)
                    addthund(500);

            });

        });
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item6").GetComponent<Button>().onClick.AddListener(() =>
        {
            test._test.iosBuy(4, (int numid, bool result,string receipt) =>
            {
                if (result && numid == 4)
                    addthund(1050);

            });

        });
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item7").GetComponent<Button>().onClick.AddListener(() =>
        {
            test._test.iosBuy(5, (int numid, bool result,string receipt) =>
            {
                if (result && numid == 5)
                    addthund(2050);

            });

        });
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item1").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The watch reward is capped by SeeCMCount: at 10 or more, a localized limit notice is
            // shown instead. Language names other than the four listed get no reshContent call.
            int cishu = PlayerPrefs.GetInt("SeeCMCount");
            if (cishu >= 10)
            {
                TTUIPage.ShowPage<GameTSFrom>();
                if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "لقد وصلت إلى الحد الأقصى شوهد اليوم، من فضلك يعود في اليوم التالي لمشاهدة.");

                }
                else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日查看次数已达上限,请次日再来观看。");

                }
                else if (LanguageService.Instance.Language.Name == "English") //英文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("prompt", "Your date has reached the maximum number of views, please watch it again the next day.");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日查看次數已達上限，請次日再來觀看。");
                }
            }
            else
            {
                 // The count is raised and saved, and 10 is granted, only inside the callback
                 // given to ShowInterstitial, so nothing changes unless that callback runs.
                 // Example: SeeCMCount 9 becomes 10 after one callback, and the next tap shows the
                 // limit notice.
                 TJSDK.ShowInterstitial(() =>
                {
                    cishu++;
                    PlayerPrefs.SetInt("SeeCMCount", cishu);
                    addthund(10);                    
                    TJAnalyze.Events("LSSLS");
                });
                
            }

        });
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item2").GetComponent<Button>().onClick.AddListener(() =>
        {
            int FXCount = PlayerPrefs.GetInt("FXCount");
            // Share limit: the notice appears only when FXCount is above 3, so values 0 to 3 all
            // proceed. This handler reads FXCount but does not change it.
            if (FXCount > 3)
            {
                TTUIPage.ShowPage<GameTSFrom>();
                if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "لقد وصلت إلى الحد الأقصى لعدد مرات اليوم للمشاركة، يرجى العودة في اليوم التالي للمشاركة.");

                }
                else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日分享次数已达上限，请次日再来分享。");

                }
                else if (LanguageService.Instance.Language.Name == "English") //英文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("prompt", "Your date has reached the maximum number of times. Please share it the next day.");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日分享次數已達上限,請次日再來分享。");
                }
            }
            else
            {
                // isJump is cleared before FX runs on the test component of Main(Clone), which is
                // found here through root.
                Grid._grid.isJump = false;
                root.transform.Find("NormalRoot/Main(Clone)").GetComponent<test>().  FX();
            }
        });
        transform.Find("Panel/Panel/ShoppingIOS/scrollView/content/item3").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Comment limit: at 3 or more the notice is shown. Otherwise PLCount is raised and
            // saved before GameScoreForm opens, so the count rises on the tap itself, whether or
            // not a comment is made.
            int PL = PlayerPrefs.GetInt("PLCount");
            if (PL >= 3)
            {
                TTUIPage.ShowPage<GameTSFrom>();
                if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "لقد وصلت إلى الحد الأقصى لعدد تعليقات اليوم، من فضلك يعود التعليق اليوم التالي.");

                }
                else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日评论次数已达上限,请次日再来评论。");

                }
                else if (LanguageService.Instance.Language.Name == "English") //英文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("prompt", "Your date has reached the maximum number of comments today. Please comment again next day.");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日評論次數已達上限,請次日再來評論。");
                }
            }
            else
            {
                PL++;
                PlayerPrefs.SetInt("PLCount", PL);
                TTUIPage.ShowPage<GameScoreForm>();
                TTUIPage.allPages["GameScoreForm"].source(1);
            }

        });
    }

    /// <summary>
    /// 安卓商城
    /// </summary>
    void anZhuo()
    {
        // Android shop: the same watch, share and comment buttons as on iOS. The watch button also
        // checks that an interstitial is available, after the SeeCMCount limit check.
        transform.Find("Panel/Panel/Shopping/scrollView/content/item1").GetComponent<Button>().onClick.AddListener(() =>
        {
            int cishu = PlayerPrefs.GetInt("SeeCMCount");
            if (cishu >= 10)
            {
                TTUIPage.ShowPage<GameTSFrom>();
                if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "لقد وصلت إلى الحد الأقصى شوهد اليوم، من فضلك يعود في اليوم التالي لمشاهدة.");

                }
                else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日查看次数已达上限,请次日再来观看。");

                }
                else if (LanguageService.Instance.Language.Name == "English") //英文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("prompt", "Your date has reached the maximum number of views, please watch it again the next day.");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日查看次數已達上限，請次日再來觀看。");
                }
            }
            else
            {
                // When no interstitial is available, a localized notice is shown and the handler
                // returns before ShowInterstitial. SeeCMCount and the balance stay unchanged.
                if (!TJSDK.IsInterstitialAvailable())
                {
                    TTUIPage.ShowPage<GameTSFrom>();
                    if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                    {
                        ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "وقد تشغيل عنة المجلس من عدد");
                    }
                    else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                    {
                        ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "暂无广告！");
                    }
                    else if (LanguageService.Instance.Language.Name == "English") //英文
                    {
                        ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("Prompt", "The number of days of this Council has been exhausted");
                    }
                    else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                    {
                        ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "暂无广告！");
                    }
                    return;
                }
                // In the callback the count is saved, 10 is granted through addthund, the event is
                // logged, and fenXiangTiShi shows a reward notice with the same 10.
                TJSDK.ShowInterstitial(()=>
                {
                    cishu++;
                    PlayerPrefs.SetInt("SeeCMCount", cishu);
                    addthund(10);
                    TJAnalyze.Events("LSSLS");
                    fenXiangTiShi(10);
                });

                
            }

        });
        transform.Find("Panel/Panel/Shopping/scrollView/content/item2").GetComponent<Button>().onClick.AddListener(() =>
        {
            int FXCount = PlayerPrefs.GetInt("FXCount");
            if (FXCount > 3)
            {
                TTUIPage.ShowPage<GameTSFrom>();
                if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "لقد وصلت إلى الحد الأقصى لعدد مرات اليوم للمشاركة، يرجى العودة في اليوم التالي للمشاركة.");

                }
                else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日分享次数已达上限，请次日再来分享。");

                }
                else if (LanguageService.Instance.Language.Name == "English") //英文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("prompt", "Your date has reached the maximum number of times. Please share it the next day.");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日分享次數已達上限,請次日再來分享。");
                }
            }
            else
            {
                Grid._grid.isJump = false;
                // Here Main(Clone) is reached by climbing two parents from this page, not through
                // root as in the iOS handler.
                transform.parent.parent.Find("NormalRoot/Main(Clone)").GetComponent<test>().FX();
            }

        });
        transform.Find("Panel/Panel/Shopping/scrollView/content/item3").GetComponent<Button>().onClick.AddListener(() =>
        {
            int PL = PlayerPrefs.GetInt("PLCount");
            if (PL >= 3)
            {
                // A Chinese notice is set first and then overwritten by the matching language
                // branch. Language names outside the four listed keep the Chinese text.
                TTUIPage.ShowPage<GameTSFrom>();
                ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日评论次数已达上限,请次日再来评论。");
                if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "لقد وصلت إلى الحد الأقصى لعدد تعليقات اليوم، من فضلك يعود التعليق اليوم التالي.");

                }
                else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日评论次数已达上限,请次日再来评论。");

                }
                else if (LanguageService.Instance.Language.Name == "English") //英文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("prompt", "Your date has reached the maximum number of comments today. Please comment again next day.");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                {
                    ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("提示", "您本日評論次數已達上限,請次日再來評論。");
                }
            }
            else
            {
                // Same as the iOS comment button: the counter is saved before the score page
                // opens, and source(1) is called on it.
                PL++;
                PlayerPrefs.SetInt("PLCount", PL);
                TTUIPage.ShowPage<GameScoreForm>();
                TTUIPage.allPages["GameScoreForm"].source(1);
            }

        });
    }

    /// <summary>
    /// 排行
    /// </summary>
    void rank()
    {
        // Fills the ranking list. SetRecord is called first, and every value shown below is then
        // read directly from PlayerPrefs, so a missing key shows 0.
        lp.SetRecord();
        // The best score is shown with its grade from GetLevelStr. For example, 1600 in English
        // gives "1600 Ranking B+". If the language name matches none of the four branches, this
        // text is left as it was.
        int HightScores = PlayerPrefs.GetInt("HightScreors");
        string str = GetLevelStr(HightScores);
        Text textRankLevel = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item1/content1").GetComponent<Text>();
        if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
        {
            textRankLevel.text = HightScores.ToString() + " " + "تصنيف" + " " + str;
        }
        else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
        {
            textRankLevel.text = HightScores.ToString() + " " + "排名" + " " + str;
        }
        else if (LanguageService.Instance.Language.Name == "English") //英文
        {
            textRankLevel.text = HightScores.ToString() + " " + "Ranking" + " " + str;
        }
        else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
        {
            textRankLevel.text = HightScores.ToString() + " " + "排名" + " " + str;
        }


        // Total score, minimum score and maximum round are shown as plain numbers, with no icon.
        int AllScors = PlayerPrefs.GetInt("AllScreors");
        Text rankAllScore = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item2/content").GetComponent<Text>();
        rankAllScore.text = AllScors.ToString();
        int minUse = PlayerPrefs.GetInt("MinScreors");
        Text rankus = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item3/content").GetComponent<Text>();
        rankus.text = minUse.ToString();
        int round = PlayerPrefs.GetInt("MaxRound");
        Text rankRound = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item4/content").GetComponent<Text>();
        rankRound.text = round.ToString();

        // Items 5 to 9 pair a number with an icon. ChangeIconSimple receives the item's Image, an
        // AIType and the same saved value shown as text, so the icon and the number come from one
        // read.
        int redNum = PlayerPrefs.GetInt("FindRedMaxLeve");
        Text rankRedNum = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item5/content").GetComponent<Text>();
        rankRedNum.text = redNum.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item5/ImageIcon").GetComponent<Image>(), AIType.monster, redNum);
        //处理最高绿怪
        int greenNum = PlayerPrefs.GetInt("DoNowMaxGreenLevel");
        Text rankGreenNum = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item6/content").GetComponent<Text>();
        rankGreenNum.text = greenNum.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item6/ImageIcon").GetComponent<Image>(), AIType.player, greenNum);
        //处理最高黄怪
        int yellowNum = PlayerPrefs.GetInt("DoNowMaxYellowLevel");
        Text rankYellowNum = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item7/content").GetComponent<Text>();
        rankYellowNum.text = yellowNum.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item7/ImageIcon").GetComponent<Image>(), AIType.Gold, yellowNum);
        //======排行擊敗红怪=========
        int  redBoom=PlayerPrefs.GetInt("DeakRedMaxLeve");
        Text boomRedNum = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item8/content").GetComponent<Text>();
        boomRedNum.text = redBoom.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item8/ImageIcon").GetComponent<Image>(), AIType.monster, redBoom);

        int yellowBoom = PlayerPrefs.GetInt("DealYellowMaxLevel");
        Text boommYelloNum = transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item9/content").GetComponent<Text>();
        boommYelloNum.text = yellowBoom.ToString();
        CommandSerch._CommandSerch.ChangeIconSimple(transform.Find("Panel (1)/Panel/RankingList/scrollowView/Content/item9/ImageIcon").GetComponent<Image>(), AIType.Gold, yellowBoom);

    }

    /// <summary>
    /// Maps a score to a grade using ranges checked in ascending order, lower bound included and
    /// upper bound excluded: 0–499 E, 500–749 D, 750–999 C, 1000–1499 B, 1500–1749 B+, 1750–1999
    /// B++, 2000–2499 A, 2500–2749 A+, 2750–2999 A++, 3000–3999 S, 4000–4999 SS, 5000–9999 SSS,
    /// 10000 and up X. For example, 1749 gives B+ and 1750 gives B++. A negative score matches no
    /// range and returns the initial empty string.
    /// </summary>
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

    /// <summary>
    /// 处理 噬免 翻开的所有
    /// </summary>
    void dealRed()
    {
        // Reads achievementStr as '|'-separated numbers. Each number selects an item named "item"
        // plus that text; the item gets an icon and a level title, and its xy child is switched
        // on. A missing or empty string leaves the panel as built. Every piece must be parseable
        // by float.Parse, which throws on non-numeric text, and each named item must exist for the
        // Find calls on tr.
        string stringAchievement = PlayerPrefs.GetString("achievementStr");
        if (!string.IsNullOrEmpty(stringAchievement))
        {
            string[] stra = stringAchievement.Split('|');
            for (int i = 0; i < stra.Length; i++)
            {
                Transform tr = transform.Find("Panel (3)/Panel/dealRed/scrollowView/Content/item" + stra[i]);
                // Parsed as float so that the division in the title keeps its fraction for the
                // ceiling.
                float leveldfI = float.Parse(stra[i]);
                // The icon index rounds down to a multiple of 4. For example, entry 6 gives
                // (int)(6/4f) = 1, times 4, so redimg[4]; entry 8 gives redimg[8].
                int dI = Mathf.FloorToInt((int)(leveldfI / 4)) * 4;
                tr.Find("ImageIcon").GetComponent<Image>().sprite = Grid._grid.redimg[dI].sprite;
                // Before the title is built, 0 becomes 1 and multiples of 4 are raised by one, so
                // the ceiling moves to the next level. Examples: 8 becomes 9, and ceil(2.25) = 3;
                // 4 becomes 5, giving 2; 6 gives ceil(1.5) = 2; 0 becomes 1, giving ceil(0.25) =
                // 1.
                if (leveldfI == 0)
                {
                    leveldfI = 1;
                }
                if (leveldfI % 4 == 0)
                {
                    leveldfI++;
                }
                // The level number is appended to a localized word. Other language names leave the
                // title untouched, but xy is still switched on.
                if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
                {
                    tr.Find("title").GetComponent<Text>().text = "مستوى" + Mathf.CeilToInt(leveldfI / 4);
                }
                else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
                {
                    tr.Find("title").GetComponent<Text>().text = "级别" + Mathf.CeilToInt(leveldfI / 4);
                }
                else if (LanguageService.Instance.Language.Name == "English") //英文
                {
                    tr.Find("title").GetComponent<Text>().text = "level" + Mathf.CeilToInt(leveldfI / 4);
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
                {
                    tr.Find("title").GetComponent<Text>().text = "級別" + Mathf.CeilToInt(leveldfI / 4);
                }
                // xy is switched on for every listed entry, regardless of which language branch
                // ran.
                tr.Find("xy").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 成就
    /// </summary>
    void Achievement()
    {
        // Each achievement group lights every earned item (activates it and tints its icon and
        // HGImage child yellow) and then shows the next unearned item, untinted, as a target.
        // Values come from the proxy's getters, not from PlayerPrefs as in rank. The wealth
        // thresholds are in ascending order, and the loop at the end relies on that order to stop
        // at the first threshold not reached.
        int[] fWFront ={ 5000, 10000, 30000,50000,100000};//财富奖励step1
        int hightScreors = lp.GetHightScreors();//玩家历史上最高分数
        int maxRound = lp.GetMaxRound();//玩家最高回合数
        int dealHightYellow = lp.GetDealHightYellowLevel();//玩家最高黄怪数
        int dealHightRed = lp.GetDealHightRedLevel();//玩家最高红怪数
        int maxGreen = lp.GetMaxGreenLevel();//玩家最高绿怪数
        int allScreors = lp.GetAllScreors();//得分总和
        //翻绿怪
        for (int i = 5; i <= maxGreen; i++)
        {
            // Green items start at itemgr5, so levels below 5 light nothing. Each level from 5 up
            // to maxGreen is activated and tinted.
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemgr" + i.ToString()).gameObject.SetActive(true);
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemgr" + i.ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject gHG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemgr" + i.ToString() + "/ImageIcon/HGImage").gameObject;
            gHG.SetActive(true);
            gHG.GetComponent<Image>().color = Color.yellow;
        }
        if (maxGreen < 10 && maxGreen >= 4)
        {
            // The next green target is shown for values 4 to 9: maxGreen 4 shows itemgr5 untinted.
            // At 10 or above, no further item is shown.
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemgr" + (maxGreen + 1).ToString()).gameObject.SetActive(true);
        }
         //翻红怪
        for (int i = 5; i <= dealHightRed;i++)
        {
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemrd" + i.ToString()).gameObject.SetActive(true);
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemrd" + i.ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject rHG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemrd" + i.ToString() + "/ImageIcon/HGImage").gameObject;
            rHG.SetActive(true);
            rHG.GetComponent<Image>().color = Color.yellow;
        }
        if (dealHightRed < 10 && dealHightRed >= 5)
        {
            // For red and yellow, the next target appears only for values 5 to 9, so a value of 4
            // shows nothing, unlike green.
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemrd" + (dealHightRed + 1).ToString()).gameObject.SetActive(true);
        }

        //翻黄怪
        for (int i = 5; i <= dealHightYellow; i++)
        {
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemyl" + i.ToString()).gameObject.SetActive(true);
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemyl" + i.ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject yHG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemyl" + i.ToString() + "/ImageIcon/HGImage").gameObject;
            yHG.SetActive(true);
            yHG.GetComponent<Image>().color = Color.yellow;
        }
        if (dealHightYellow < 10 && dealHightYellow >= 5)
        {
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemyl" + (dealHightYellow + 1).ToString()).gameObject.SetActive(true);
        }

        //冲关
        for (int i = 1; i <= maxRound/250; i++)
        {
            // Round items are multiples of 250. Example: maxRound 600 gives 600/250 = 2, lighting
            // itemcg250 and itemcg500, and the check below then shows itemcg750 as the next
            // target. Below 250 nothing is lit or shown, and from 5000 up no target is added.
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemcg" + (i*250).ToString()).gameObject.SetActive(true);
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemcg" + (i * 250).ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
            GameObject cHG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemcg" + (i * 250).ToString() + "/ImageIcon/HGImage").gameObject;
            cHG.SetActive(true);
            cHG.GetComponent<Image>().color = Color.yellow;
        }
        if (maxRound < 5000 && maxRound >= 250)
        {
            int roundChap = maxRound / 250;
            roundChap++;
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemcg" + (roundChap*250).ToString()).gameObject.SetActive(true);
        }

        //===============成玩家==============
        
        int zI_frist = 500;//成玩家
        int zButtomAEE=250;//是为了简化成组picAA
        int zButtomBEE=500;//是为了简化成组picBB
        int zI;
        int RemainPLNext = 0;
        // Score items are named by value, but the step changes. zI 1–3 map to (zI+1)*250 (500,
        // 750, 1000), and zI 4–5 map to (zI-1)*500 (1500, 2000). From zI 6 on they map to
        // (zI+RemainPLNext)*500, with RemainPLNext rising by one each pass, so zI 6 gives 3000 and
        // zI 7 gives 4000. Example: a score of 1200 gives 1200/250 = 4, so zI 1–3 light itemZG500,
        // 750 and 1000.
        for (zI = 1; zI < hightScreors/ zButtomAEE; zI++)
        {
            // zI is capped at 10 regardless of the score, so at most ten score items are lit.
            if (zI>10)
            {
                break;
            }
            if (zI >= 4 && zI < 6)
            {
                transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI - 1)* zButtomBEE).ToString()).gameObject.SetActive(true);
                transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI -1)* zButtomBEE).ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
                GameObject zI_HG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI - 1)* zButtomBEE).ToString() + "/ImageIcon/HGImage").gameObject;
                zI_HG.SetActive(true);
                zI_HG.GetComponent<Image>().color = Color.yellow;
            }
            else {
                if (zI >= 6)
                {
                    transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI + RemainPLNext) * zButtomBEE).ToString()).gameObject.SetActive(true);
                    transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI+RemainPLNext) * zButtomBEE).ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
                    GameObject zI_HG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI+RemainPLNext)* zButtomBEE).ToString() + "/ImageIcon/HGImage").gameObject;
                    zI_HG.SetActive(true);
                    zI_HG.GetComponent<Image>().color = Color.yellow;
                    RemainPLNext++;
                }
                else
                {
                    transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI + 1)* zButtomAEE).ToString()).gameObject.SetActive(true);
                    transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI + 1)*zButtomAEE).ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
                    GameObject zI_HG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + ((zI + 1) * zButtomAEE).ToString() + "/ImageIcon/HGImage").gameObject;
                    zI_HG.SetActive(true);
                    zI_HG.GetComponent<Image>().color = Color.yellow;
                }

            }
        }
        if (hightScreors < 7000 && hightScreors >= zI_frist)
        {
            // The next score target uses a plain 250 step, for scores from 500 up to 6999.
            // Example: 1200 gives 1200/250 + 1 = 5 and shows itemZG1250 untinted.
            int roundChap = hightScreors / zButtomAEE;
            roundChap++;
            transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZG" + (roundChap * zButtomAEE).ToString()).gameObject.SetActive(true);
        }
       // ==============玩家财富奖励==============
        for (int i = 0; i < fWFront.Length; i++)
        {
            // Thresholds are checked in order, and each one reached is lit. Example: a total of
            // 20000 lights itemZF5000 and itemZF10000, shows itemZF30000, and never checks 50000
            // or 100000.
            if (allScreors>= fWFront[i])
            {
                transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZF"+ fWFront[i].ToString()).gameObject.SetActive(true);
                transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZF"+ fWFront[i].ToString() + "/ImageIcon").GetComponent<Image>().color = Color.yellow;
                GameObject zF_HG = transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZF" + fWFront[i].ToString() + "/ImageIcon/HGImage").gameObject;
                zF_HG.SetActive(true);
                zF_HG.GetComponent<Image>().color = Color.yellow;

            }
            else
            {
                // The first unreached threshold is activated without tint as the next goal. The
                // break leaves every later threshold in its prefab state.
                transform.Find("Panel (2)/Panel/achievement/scrollowView/Content/itemZF" + fWFront[i].ToString()).gameObject.SetActive(true);
                break;
            }
        }

    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void addthund(int num)
    {
        // Adds num through the proxy. If a GameOverHightFrom page is present in allPages, its
        // Refresh is also called so it shows the new amount.
        lp.Addthunderstone(num);
        if (TTUIPage.allPages.ContainsKey("GameOverHightFrom"))
        {
            TTUIPage.allPages["GameOverHightFrom"].Refresh();
        }
    }
    void AnimationFinsh()
    {
        // Completion handler for the close tween: calls CloseNative and then closes this page
        // type, so the page is removed only after the slide-out has finished.
        TJSDK.CloseNative();
        TTUIPage.ClosePage<toolsFrom>();
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public override void Refresh()
    {
        // Slides back up to UIRoot's local y over 0.5 s, reversing the close slide. Depends on
        // root having been set in Awake.
        transform.DOLocalMoveY(root.transform.localPosition.y, 0.5f);
    }

    /// <summary>
    /// 开键点击音乐方法
    /// </summary>
    public void MusicManage()
    {
        // Flips the music state. From 1, it plays audio source 1, saves 0, moves the checkmark to
        // x 24 and lightens the background. From 0, it pauses that source, saves 1, moves the
        // checkmark to x -24 and darkens it. Any other value changes nothing.
        // AudioMan._AudioSourceArray must hold at least two sources.
        if (isCheck == 1)
        {
            AudioMan._AudioSourceArray[1].Play();
            isCheck = 0;
            PlayerPrefs.SetInt("CheckYY", 0);
            transform.Find("footor/setItem2/Toggle/Background/Checkmark").DOLocalMoveX(24f, 0.2f);
            transform.Find("footor/setItem2/Toggle/Background").GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1);
        }
        else
        if (isCheck == 0)
        {
            AudioMan._AudioSourceArray[1].Pause();
            isCheck = 1;
            PlayerPrefs.SetInt("CheckYY", 1);
            loc = transform.Find("footor/setItem2/Toggle/Background/Checkmark").localPosition;
            transform.Find("footor/setItem2/Toggle/Background/Checkmark").DOLocalMoveX(-24f, 0.2f);
            transform.Find("footor/setItem2/Toggle/Background").GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }

    }

    /// <summary>
    /// 加载Awake音乐播放权限
    /// </summary>
    public void MusicManageAwake()
    {
        // Only moves the checkmark and sets the colour to match the loaded state; it neither plays
        // nor pauses audio. The checkmark is tweened over 0.2 s, not placed instantly.
        if (isCheck == 1)
        {
            transform.Find("footor/setItem2/Toggle/Background/Checkmark").DOLocalMoveX(-24f, 0.2f);
            transform.Find("footor/setItem2/Toggle/Background").GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }
        else
        if (isCheck == 0)
        {
            transform.Find("footor/setItem2/Toggle/Background/Checkmark").DOLocalMoveX(24f, 0.2f);
            transform.Find("footor/setItem2/Toggle/Background").GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
        }
    }

    /// <summary>
    /// 声音播放
    /// </summary>
    public void VoiceManage()
    {
        // Same flip and visuals as MusicManage, applied to setItem1, but it touches no audio
        // source. Only the CheckSou key, the field and the toggle display change.
        if (isCheckSou == 1)
        {

            isCheckSou = 0;
            PlayerPrefs.SetInt("CheckSou", 0);
            transform.Find("footor/setItem1/Toggle/Background/Checkmark").DOLocalMoveX(24f, 0.2f);
            transform.Find("footor/setItem1/Toggle/Background").GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
        }
        else
        if (isCheckSou == 0)
        {

            isCheckSou = 1;
            PlayerPrefs.SetInt("CheckSou", 1);
            loc = transform.Find("footor/setItem1/Toggle/Background/Checkmark").localPosition;
            transform.Find("footor/setItem1/Toggle/Background/Checkmark").DOLocalMoveX(-24f, 0.2f);
            transform.Find("footor/setItem1/Toggle/Background").GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }

    }
    
    public void VoiceManageAwake()
    {
        // Mirrors MusicManageAwake for the sound toggle, again only adjusting position and colour.
        if (isCheckSou == 1)
        {
            transform.Find("footor/setItem1/Toggle/Background/Checkmark").DOLocalMoveX(-24f, 0.2f);
            transform.Find("footor/setItem1/Toggle/Background").GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }
        else
        if (isCheckSou == 0)
        {

            transform.Find("footor/setItem1/Toggle/Background/Checkmark").DOLocalMoveX(24f, 0.2f);
            transform.Find("footor/setItem1/Toggle/Background").GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
        }
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        Debug.Log("广告11");
        // Calls ShowBanner(true) on test._test before the base hide runs.
        test._test.ShowBanner(true);
        base.Hide();
    }

    public static void fenXiangTiShi(int leishi)
    {
        // Being static, it uses only the page registry, not instance state. It opens the notice
        // page with a localized reward message ending in "+" and leishi, for example "From +10" in
        // English. The Arabic text joins its parts with non-breaking spaces (U+00A0). Other
        // language names get no reshContent call.
        TTUIPage.ShowPage<GameTSFrom>();
        if (LanguageService.Instance.Language.Name == "Arabic") //阿拉伯
        {
            ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("موجه", "الزيارة" + "\u00A0\u00A0" + "+" + "\u00A0" + leishi);

        }
        else if (LanguageService.Instance.Language.Name == "Chinese") //简体中文
        {
            ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("奖励", "天罚" + "+" + leishi);

        }
        else if (LanguageService.Instance.Language.Name == "English") //英文
        {
            ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("Reward", "From" + " " + "+" + leishi);
        }
        else if (LanguageService.Instance.Language.Name == "TraditionalChinese") //繁体中文
        {
            ((GameTSFrom)(TTUIPage.allPages["GameTSFrom"])).reshContent("獎勵", "天罰" + "+" + leishi);
        }
    }
}
