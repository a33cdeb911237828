/*
 * Scene helper reached through the static _test, which Awake sets. It gates ad, purchase and share
 * calls behind checks for connectivity, a live Grid and the ClearCM setting. Start writes the icon
 * texture to a JPG in persistent storage, sets up TJSDK and starts a coroutine that shakes a
 * header object every few seconds. The two share methods send similar messages and differ in their
 * callbacks, each granting 20 thunderstones through LevelDataProxy.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using Assets.Scripts.Automat.AI;
using UnityEngine.UI;
using TinyTeam.UI;
using DG.Tweening;
using Assets.Scripts.animal;
using Language;

public class test : MonoBehaviour
{
    public Texture2D ico;
    private string sharePath;
    public static test _test;//单例保存好对象
    public Image[] CM;


    private int nowTime;
	// Use this for initialization
	void Awake () {

        _test = this;
    }

    private LevelDataProxy lp;
    void Start()
    {
        WriteIcon();
        MonoSingleton<TJSDK>.Instance.Setup();
        StartCoroutine("jump");
    }

    public void ShowNative(System.Action ac = null)
    {
    }
    public void ShowBanner(bool tf)
    {
        // The banner request is dropped when offline, before the Grid exists, or when ClearCM is
        // 1.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        if (Grid._grid == null)
            return;
        if (PlayerPrefs.GetInt("ClearCM") == 1)
                return;
        TJSDK.ShowBanner(tf);
    }

    /// <summary>
    /// 播放插屏
    /// </summary>
    /// <param name="ac"></param>
    public void ShowInterstitial(System.Action ac = null)
    {
        //调用SDK显示插屏

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        if (Grid._grid == null)
            return;
        // With ClearCM at 1 no ad is shown, but the callback still runs so the caller's flow
        // continues. The offline and no-Grid exits above return without calling it.
        if (PlayerPrefs.GetInt("ClearCM") == 1)
        {
            if (ac != null)
            {
                ac.Invoke();
            }
            return;
        }
        TJSDK.ShowInterstitial(ac);
    }

    /// <summary>
    /// 播放激励
    /// </summary>
    /// <param name="ac"></param>
    public void ShowIncentVideo(System.Action ac = null)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // Rewarded video goes to HeyZapAds instead of TJSDK and skips the Grid and ClearCM checks.
        HeyZapAds.GetInstance().ShowIncentVideo(ac);
    }



    public void iosBuy(int numid, DalbetoIap.PayCallback ac)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        DalbetoIap.iosBuy(numid, ac);
    }

    public void iosRestore(DalbetoIap.PayCallback ac)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        DalbetoIap.iosRestore(ac);
    }





    IEnumerator jump()
    {
        while(true)
        {
            // Random.Range with ints excludes the upper bound, so the wait is 5 to 9 whole
            // seconds. That is always longer than the 3-second punch, so punches do not overlap.
            int index=Random.Range(5, 10);
            yield return new WaitForSeconds(index);
            transform.Find("header/zhenZi").DOPunchPosition(new Vector3(0, 6, 0), 3f, 10, 1);
        }
    }


    void WriteIcon()
    {
        byte[] a = ico.EncodeToJPG();
        // sharePath is set only here, so the share methods rely on Start having run.
        sharePath = string.Format("{0}/ShareIcon.jpg", Application.persistentDataPath);
        System.IO.File.WriteAllBytes(sharePath, a);
    }

    #region 分享
    public void FX()
    {
        LevelDataProxy lp = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        UmengSocial.Share("守护GDP", "我为达康书记守护了" + lp._data.Screors + "亿GDP，快来看看！ 以#人民的名义# 一起 #守护GDP# !", sharePath,
            "http://www.share.example/app/10001", ShareCallBack);
        
    }

    public void FX1()
    {
        LevelDataProxy lp = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        UmengSocial.Share("守护GDP", "我为达康书记守护了" + lp._data.Screors + "亿GDP，快来看看！ 以#人民的名义# 一起 #守护GDP# ! "
            , sharePath, 
            "http://www.share.example/app/10001", ShareCallBack1);
    }

    void ShareCallBack1()
    {
        TJAnalyze.Events("JSFX");
        // Expects GameOverSettlementForm to be registered in allPages; it shows the reward tip and
        // hides the share option there.
        addthund(20);
        ((GameOverSettlementForm)TTUIPage.allPages["GameOverSettlementForm"]).fenXiangTiShi(20);
        ((GameOverSettlementForm)TTUIPage.allPages["GameOverSettlementForm"]).hidefengxiang();
    }

    public void addthund(int num)
    {
        // Fetches the proxy again on each call and keeps it in the lp field.
        lp = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        lp.Addthunderstone(num);
    }

    /// <summary>
    /// Share reward from the tools page and the shop: counts shares in FXCount and grants 20.
    /// </summary>
    void ShareCallBack()
    {
       
        toolsFrom.fenXiangTiShi(20);
        TJAnalyze.Events("LSSLE");
        Debug.Log("分享成功!z这个是回调方法");
        // A missing key reads as 0, so the first share stores 1.
        int val = PlayerPrefs.GetInt("FXCount");
        PlayerPrefs.SetInt("FXCount", val + 1);
        addthund(20);
    }
#endregion 
}
