/*
 * Rating pop-up whose close button pays a reward based on openedFrom, which source() sets. With 1
 * it pays 30 itself; with 2 it pays 30 through the settlement page and hides that page's rate
 * offer. Both show the GameTSFrom notice. It then resets openedFrom, calls Grid._grid.openURL and
 * closes. Hide also calls isActive on toolsFrom whenever that page exists.
 */
using UnityEngine;
using TinyTeam.UI;
using UnityEngine.UI;
using PureMVC.Patterns;
using LitJson;
using Network;

public class GameScoreForm : TTUIPage
{
    //从哪里打开这个页面
    int openedFrom = 0;
    LevelDataProxy lp;

    public GameScoreForm():base(UIType.PopUp, UIMode.HideOther, UICollider.None) {
        uiPath = "UIPrefab/GameScore";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Image/cloaseButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            
            // Clears the grid's isJump flag before any reward branch runs.
            Grid._grid.isJump = false;
            if(openedFrom == 1)
            {
                TJAnalyze.Events("LSSSG");
                addthund(30);
            }
            else if(openedFrom == 2)
            {
                TJAnalyze.Events("JSPL");
                (((GameOverSettlementForm)TTUIPage.allPages["GameOverSettlementForm"])).addthund(30);
                (((GameOverSettlementForm)TTUIPage.allPages["GameOverSettlementForm"])).hidegivePF();
            }
            if (openedFrom == 2||openedFrom==1)
            {
                fenXiangTiShi(30);
            }
            
            // Reset, so opening the page again without source pays nothing; Cancel closes without
            // resetting, so the value carries over to the next opening.
            openedFrom = 0;
            Grid._grid.openURL();

            ClosePage<GameScoreForm>();
        });

        transform.Find("Image/Cancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            ClosePage<GameScoreForm>();
        });
    }

    public void fenXiangTiShi(int leishi)
    {
        ShowPage<GameTSFrom>();
        if (Language.LanguageService.Instance.Language.Name == "Arabic")
        {
            ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("موجه", "الزيارة\u00A0\u00A0+\u00A0" + leishi);
        }
        else if (Language.LanguageService.Instance.Language.Name == "Chinese")
        {
            ((GameTSFrom)TTUIPage.allPages["GameTSFrom"]).reshContent("奖励", "天罚+" + leishi);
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

    public void addthund(int num)
    {
        lp = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        lp.Addthunderstone(num);
    }

    //记录打开来源：为1或2时关闭按钮发放奖励，为2时来自结算界面
    public override void source(int from) { openedFrom = from; }

    public override void Hide()
    {
        // The key check avoids a KeyNotFoundException when toolsFrom has never been created.
        if (allPages.ContainsKey("toolsFrom")) {
            ((toolsFrom)TTUIPage.allPages["toolsFrom"]).isActive();
        }
        base.Hide();
    }
}
