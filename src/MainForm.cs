/*
 * Runs the main game header page. Awake creates the facade on the UIRoot object, sends the level
 * start notification and fetches the level data proxy. It then wires each header button to a
 * sound, a tween, banner or analytics calls, or another page. The zhenZi button drives the main
 * flow. It reads two PlayerPrefs counters and, while charges remain, calls completeFinsh. That
 * method replaces a random monster behind a door animation and moves one charge from remaining to
 * used. When no charges remain, an interstitial refills two charges if fewer than six have been
 * used; otherwise a message page is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using PureMVC.Patterns;
using TinyTeam.UI;
using DG.Tweening;
using System;
using Language;

public class MainForm : TTUIPage
{
    /// <summary>
    /// Set in Awake after the start notification; completeFinsh uses it to post a title when the
    /// grid has no monster.
    /// </summary>
    LevelDataProxy _LevelData;
    public MainForm() : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/Main";
    }
    /// <summary>
    /// In-memory copy of the "zzCount" key, the number of uses. completeFinsh adds one per use, and
    /// the zhenZi handler compares it with 6.
    /// </summary>
    int zz;
    /// <summary>
    /// In-memory copy of "nowzzCount", the charges left. completeFinsh subtracts one per use, and
    /// the interstitial callback sets it to 2.
    /// </summary>
    int nowzz;
    /// <summary>
    /// Overlay that is hidden here and shown over the chosen monster only while completeFinsh
    /// animates.
    /// </summary>
    public GameObject door;
    GameObject root;
    Text shaizi;
    /// <summary>
    /// Blocks the list2 button until its scale tween completes, so the tween cannot be restarted
    /// mid-run.
    /// </summary>
    bool isCanFX = true;
    public override void Awake(GameObject go)
    {
         root = GameObject.Find("UIRoot");
        // Created before the Facade.Instance calls below use the facade.
        new ApplicationFacde(root);
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with both counters
        // at 0.
        zz = PlayerPrefs.GetInt("zzCount");
        nowzz = PlayerPrefs.GetInt("nowzzCount");
        Debug.Log("初始化广告1" + GameCenterManager.GetInstance());
        GameCenterManager.GetInstance().Start();

         shaizi = transform.Find("header/zhenZi/Text").GetComponent<Text>();
        door = transform.Find("GameObjectDor").gameObject;
        door.SetActive(false);
        
        // Sent before the proxy lookup on the next line reads _LevelData from the facade.
        Facade.Instance.SendNotification("Reg_LevelsStartCommand");
        _LevelData = Facade.Instance.RetrieveProxy("LevelDataProxy") as LevelDataProxy;
        transform.Find("header/xiugai").GetComponent<Button>().onClick.AddListener(() =>
        {
          
            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[5]);
            Debug.Log("xiugai");
            TTUIPage.ShowPage<timeControlForm>();
            // Refresh is reached through the allPages entry keyed by the page's class name.
            TTUIPage.allPages["timeControlForm"].Refresh();
        }
          );
        transform.Find("header/list2").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[5]);
            // The click sound plays before the guards, so a blocked click still sounds.
            if (!Grid._grid.isCanClick)
            {
                return;
            }
            if (!isCanFX)
            {
                return;
            }
            isCanFX = false;
            // From() starts the button at scale 1.2 and tweens it back to its current scale;
            // isCanFX is restored only in OnComplete.
            transform.Find("header/list2").DOScale(new Vector3(1.2f,1.2f,1.2f),0.5f).From().OnComplete(()=> {
                isCanFX = true;
            });
            Debug.Log("广告2");
            test._test.ShowBanner(true);
        }

);
        transform.Find("header/list").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[5]);
           
            if (!Grid._grid.isCanClick)
            {
                return;
            }
            // Turns the arrow to 90 degrees; rotateList turns it back to 0.
            transform.Find("header/list/Image").DORotate(new Vector3(0, 0,90), 0.5f);
            Debug.Log("广告3");
            TJAnalyze.Events("DJCD");
            test._test.ShowBanner(false);
            TTUIPage.ShowPage<toolsFrom>();
            ((toolsFrom)TTUIPage.allPages["toolsFrom"]).again();
        }
        );

        transform.Find("header/list3").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!Grid._grid.isCanClick)
            {
                return;
            }
            TJAnalyze.Events("DJPHB");
            Debug.Log("广告8");
            test._test.ShowBanner(false);
        }
        );

        transform.Find("header/zhenZi").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Clicks are ignored while NewYDLevel is below 11, or while the grid disallows
            // dragging or clicking.
            if (PlayerPrefs.GetInt("NewYDLevel")<11)
            {
                return;
            }
            if (!Grid._grid.isCanDrag)
            {
                return;
            }
            if (!Grid._grid.isCanClick)
            {
                return;
            }
            // Both counters are reloaded on each click, so the handler uses the saved values
            // rather than the fields.
            zz = PlayerPrefs.GetInt("zzCount");
            nowzz = PlayerPrefs.GetInt("nowzzCount");
            // Example: nowzz 1 uses a charge; nowzz 0 with zz 6 shows the exhausted message; nowzz
            // 0 with zz 3 offers an ad. With nowzz 0 and zz above 6, or a negative nowzz, no
            // branch runs.
            if (nowzz > 0)
            {
                AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[3]);
                transform.Find("header/zhenZi/Image").GetComponent<Image>().sprite = gameObject.GetComponent<test>().CM[2].sprite;
                transform.Find("header/zhenZi/Image").DOShakePosition(1f, new Vector3(5f, 5f, 5f), 10, 90, false, true);
                // completeFinsh saves zz+1 and nowzz-1 unless the grid holds no monster.
                completeFinsh(zz,nowzz);
            }
            else
            if (nowzz == 0 && zz == 6)
            {
                TTUIPage.ShowPage<GameTSFrom>();

                // Only these four language names get a reshContent call.
                if (LanguageService.Instance.Language.Name == "Arabic")
                {
                    ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("موجه", "وقد تشغيل عنة المجلس من عدد");
                }
                else if (LanguageService.Instance.Language.Name == "Chinese")
                {
                    ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("提示", "本局天罚次数已用完！");
                }
                else if (LanguageService.Instance.Language.Name == "English")
                {
                    ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("Prompt", "The number of days of this Council has been exhausted");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese")
                {
                    ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("提示", "本局天罰次數已用完！");
                }
            }
            else
            if (nowzz == 0 && zz < 6)
            {
                // zz 0 to 3 logs TZGG; zz 4 or 5 logs TZGGE.
                if (zz < 4)
                {
                    TJAnalyze.Events("TZGG");
                }
                else
                {
                    TJAnalyze.Events("TZGGE");
                }
                // Without an interstitial the message page is shown and the handler returns, so no
                // charges are granted.
                if (!TJSDK.IsInterstitialAvailable())
                {
                    TTUIPage.ShowPage<GameTSFrom>();

                    if (LanguageService.Instance.Language.Name == "Arabic")
                    {
                        ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("موجه", "وقد تشغيل عنة المجلس من عدد");
                    }
                    else if (LanguageService.Instance.Language.Name == "Chinese")
                    {
                        ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("提示", "暂无广告！");
                    }
                    else if (LanguageService.Instance.Language.Name == "English")
                    {
                        ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("Prompt", "The number of days of this Council has been exhausted");
                    }
                    else if (LanguageService.Instance.Language.Name == "TraditionalChinese")
                    {
                        ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("提示", "暂无广告！");
                    }
                    return;
                }

                // Only the interstitial's completion callback grants the 2 charges.
                TJSDK.ShowInterstitial(()=> {
                    PlayerPrefs.SetInt("nowzzCount", 2);
                    nowzz = 2;
                    shaizi.text = nowzz.ToString();
                    // Restores the CM[0] icon once charges are back.
                    transform.Find("header/zhenZi/Image").GetComponent<Image>().sprite = gameObject.GetComponent<test>().CM[0].sprite;
                });
            }
        }
        );

    
        transform.Find("header/lsImage").GetComponent<Button>().onClick.AddListener(() =>
        {
        }
       );

    }
    /// <summary>
    /// Counterpart to the list button's 90 degree rotation of the same image.
    /// </summary>
    public void rotateList()
    {
        transform.Find("header/list/Image").DORotate(new Vector3(0, 0,0), 0.5f);
    }
    /// <summary>
    /// 随机选中一个怪物，开门动画结束后将其销毁并重新生成
    /// </summary>
    public void completeFinsh(int zz,int nowzz)
    {
        TJAnalyze.Events("DJTZ");
        List<ItemData> list = new List<ItemData>();
        // Only monster cells are candidates.
        foreach (ItemData data in Grid._grid.gridNodeList)
        {
            if (data._AIType == AIType.monster)
            {
                list.Add(data);
            }
        }
        // Returns before dragging is disabled or the counters change, so an empty grid does not
        // spend a charge.
        if (list.Count == 0)
        {
            _LevelData.UpdateTitle("暂无诡计！");
            return;
        }

        // Range with int bounds excludes the upper bound, so it is always a valid index.
        int index = UnityEngine.Random.Range(0, list.Count);
        // Dragging is switched off only once a monster has been picked.
        Grid._grid.isCanDrag = false;

        door.SetActive(true);
        // The door sits on the chosen item, and SetAsLastSibling draws it above that item's
        // siblings.
        door.transform.position = list[index].item.transform.position;
        door.GetComponent<RectTransform>().SetAsLastSibling();
        Transform tf1 = door.transform.Find("img1");
        Transform tf2 = door.transform.Find("img2");
        // The halves slide to plus and minus 28 over 0.5 s. When tf1 finishes, the door and the
        // item fade over 0.3 s after a 0.2 s delay.
        tf2.DOLocalMoveX(28, 0.5f);
        tf1.DOLocalMoveX(-28, 0.5f).OnComplete(() => {
            door.GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetDelay(0.2f);
            // The callbacks capture list and index, so the same ItemData is destroyed and then
            // passed to createItem.
            list[index].item.DOFade(0, 0.3f).SetDelay(0.2f).OnComplete(()=> {
                CommandSerch._CommandSerch.DestroyObjItem(list[index].item.gameObject);
                // The halves are reset to plus and minus 88.2 and the alpha to 1, so the next run
                // starts from the closed layout.
                tf1.localPosition = new Vector3(-88.2f, 0, 0);
                tf2.localPosition = new Vector3(88.2f, 0, 0);
                door.GetComponent<CanvasGroup>().alpha = 1;

                door.SetActive(false);
                CommandSerch._CommandSerch.createItem(list[index]);
                // Reads the fields, which by now hold the post-use values written below.
                if (this.nowzz == 0 && this.zz < 6)
                {
                    transform.Find("header/zhenZi/Image").GetComponent<Image>().sprite = gameObject.GetComponent<test>().CM[1].sprite;
                }
                else
                {
                    transform.Find("header/zhenZi/Image").GetComponent<Image>().sprite = gameObject.GetComponent<test>().CM[0].sprite;
                }
            });
        });

        // Runs right after the tweens are scheduled, before any callback fires. Example: called
        // with 2 and 1, the fields become 3 and 0, the text shows "0", and the later callback
        // picks CM[1].
        this.zz = zz + 1;
        this.nowzz = nowzz - 1;
        PlayerPrefs.SetInt("zzCount", this.zz);
        PlayerPrefs.SetInt("nowzzCount", this.nowzz);
        shaizi.text = this.nowzz.ToString();
    }
    public override void Refresh()
    {
        zz = PlayerPrefs.GetInt("zzCount");
        nowzz = PlayerPrefs.GetInt("nowzzCount");
        shaizi.text = nowzz.ToString();
        // Only nowzz 0 with zz below 6 picks CM[1]; every other case, including exhaustion, picks
        // CM[0].
        if (nowzz == 0 && zz < 6)
        {
            transform.Find("header/zhenZi/Image").GetComponent<Image>().sprite = gameObject.GetComponent<test>().CM[1].sprite;
        }
        else
        if (nowzz == 0 && zz >= 6)
        {
            transform.Find("header/zhenZi/Image").GetComponent<Image>().sprite = gameObject.GetComponent<test>().CM[0].sprite;
        }
        else
        {
            transform.Find("header/zhenZi/Image").GetComponent<Image>().sprite = gameObject.GetComponent<test>().CM[0].sprite;
        }
    }

}
