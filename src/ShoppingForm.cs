/*
 * Shop popup offering three actions: watching an interstitial for 10 thunderstones, sharing, and
 * commenting, each gated by a counter kept in PlayerPrefs. When a counter is at its limit, the
 * handler opens GameTSFrom with a localized notice and returns. Otherwise it performs the action.
 * Rewards go through addthund, which credits LevelDataProxy, closes this page and refreshes
 * GameOverHightFrom if that page is registered in allPages. Hide restores the banner through
 * test._test unless a toolsFrom page exists and is active.
 */
using UnityEngine;  
using UnityEngine.UI;
using TinyTeam.UI;
using PureMVC.Patterns;
using DG.Tweening;

public class ShoppingForm : TTUIPage
{
	
    /// <summary>
    /// Assigned only when addthund runs, which fetches it from the PureMVC facade each time rather
    /// than once in Awake.
    /// </summary>
    LevelDataProxy lp;
	public ShoppingForm()
        : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/Shopping";
    }
	public override void Awake(GameObject go) {
		// After closing, GameOverHightFrom is refreshed only when it is already registered in
		// allPages, so its display is redrawn once this popup is gone.
		transform.Find("header/closeButton").GetComponent<Button>().onClick.AddListener(delegate {
            ShoppingForm.ClosePage<ShoppingForm>();
            if (TTUIPage.allPages.ContainsKey("GameOverHightFrom"))
            {
                TTUIPage.allPages["GameOverHightFrom"].Refresh();

            }
        });
        transform.Find("scrollView/content/item1").GetComponent<Button>().onClick.AddListener(()=> {
            // A missing key reads as 0, so with no stored count ten views are allowed before the
            // limit notice appears.
            int cishu = PlayerPrefs.GetInt("SeeCMCount");
			if (cishu >= 10)
			{
                ShoppingForm.ShowPage<GameTSFrom>();

                // Only these four language names get a message. Any other name leaves GameTSFrom
                // showing whatever content it already had.
                if (Language.LanguageService.Instance.Language.Name == "Arabic")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("موجه", "لقد وصلت إلى الحد الأقصى شوهد اليوم، من فضلك يعود في اليوم التالي لمشاهدة.");

                }
                else if (Language.LanguageService.Instance.Language.Name == "Chinese")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("提示", "您本日查看次数已达上限,请次日再来观看。");
                }
                else if (Language.LanguageService.Instance.Language.Name == "English")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("prompt", "Your date has reached the maximum number of views, please watch it again the next day.");
                }
                else if (Language.LanguageService.Instance.Language.Name == "TraditionalChinese")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("提示", "您本日查看次數已達上限，請次日再來觀看。");
                }

                return;
            }
            // The count is saved and the reward given only when TJSDK invokes this callback. The
            // stored value is cishu as read at click time plus one.
            TJSDK.ShowInterstitial(() =>
            {
                cishu += 1;
                PlayerPrefs.SetInt("SeeCMCount", cishu);
                addthund(10);
                TJAnalyze.Events("LSSLS");

            });
        });
		transform.Find("scrollView/content/item2").GetComponent<Button>().onClick.AddListener (()=> { 
			int FXCount = PlayerPrefs.GetInt ("FXCount");
			// Any nonzero stored share count blocks sharing. This handler never writes FXCount, so
			// the count is not changed here.
			if(FXCount>0)
			{
                TTUIPage.ShowPage<GameTSFrom>();

                if (Language.LanguageService.Instance.Language.Name == "Arabic")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("موجه", "لقد وصلت إلى الحد الأقصى لعدد مرات اليوم للمشاركة، يرجى العودة في اليوم التالي للمشاركة.");

                }
                else if (Language.LanguageService.Instance.Language.Name == "Chinese")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("提示", "您本日分享次数已达上限，请次日再来分享。");

                }
                else if (Language.LanguageService.Instance.Language.Name == "English")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("prompt", "Your date has reached the maximum number of times. Please share it the next day.");

                }
                else if (Language.LanguageService.Instance.Language.Name == "TraditionalChinese")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("提示", "您本日分享次數已達上限,請次日再來分享。");

                }
                return;
			}
            // The share runs on the test component of Main(Clone), found two levels up from this
            // page's transform, so this page must sit under a parent that also holds NormalRoot.
            transform.parent.parent.Find("NormalRoot/Main(Clone)").GetComponent<test>().FX();
        });
		transform.Find("scrollView/content/item3").GetComponent<Button>().onClick.AddListener (()=> { 
			int PL=PlayerPrefs.GetInt("PLCount");
			// Counts 0, 1 and 2 pass and are incremented before GameScoreForm opens. A fourth
			// click then reads 3 and gets the notice.
			if(PL>=3)
			{
                TTUIPage.ShowPage<GameTSFrom>();

                (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("提示", "您本日评论次数已达上限,请次日再来评论。");

                if (Language.LanguageService.Instance.Language.Name == "Arabic")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("موجه", "لقد وصلت إلى الحد الأقصى لعدد تعليقات اليوم، من فضلك يعود التعليق اليوم التالي.");

                }
                else if (Language.LanguageService.Instance.Language.Name == "Chinese")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("提示", "您本日评论次数已达上限,请次日再来评论。");

                }
                else if (Language.LanguageService.Instance.Language.Name == "English")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("prompt", "Your date has reached the maximum number of comments today. Please comment again next day.");

                }
                else if (Language.LanguageService.Instance.Language.Name == "TraditionalChinese")
                {
                    (TTUIPage.allPages["GameTSFrom"] as GameTSFrom).reshContent("提示", "您本日評論次數已達上限,請次日再來評論。");

                }
                return;
			}
			// The incremented count is saved before GameScoreForm is shown, so it holds even if
			// that page is closed straight away.
			PL+=1;
            PlayerPrefs.SetInt("PLCount",PL);
            ShoppingForm.ShowPage<GameScoreForm>();
            TTUIPage.allPages["GameScoreForm"].source(1);

        });
	}

	/// <summary>
	/// Credits num thunderstones, then closes this page and refreshes GameOverHightFrom, the same
	/// follow-up as the close button.
	/// </summary>
	public void addthund(int num)
	{
		lp = Facade.Instance.RetrieveProxy("LevelDataProxy") as LevelDataProxy;
        lp.Addthunderstone(num);
        ShoppingForm.ClosePage<ShoppingForm>();
        if (TTUIPage.allPages.ContainsKey("GameOverHightFrom"))
        {
            TTUIPage.allPages["GameOverHightFrom"].Refresh();

        }
	}

    /// <summary>
    /// The banner is shown again when this popup hides, except when a toolsFrom page exists and
    /// reports itself active. base.Hide runs last in every case.
    /// </summary>
    public override void Hide()
    {
        if (TTUIPage.allPages.ContainsKey("toolsFrom"))
        {
            if (!(TTUIPage.allPages["toolsFrom"] as toolsFrom).isActive())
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
