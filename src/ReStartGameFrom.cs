/*
 * Runs a restart popup with two modes set by showOrHide. Mode 0 shows the first text pair and the
 * close button; any other value shows the second pair and the newSureGame button. Close plays an
 * interstitial and, in its callback, shows the settlement page and closes toolsFrom and this
 * popup. newSureGame zeroes NewYDLevel and TaskLevel, updates the proxy's task data, opens the
 * beginner guide and closes the same two pages. Cancel only closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Patterns;
using TinyTeam.UI;

public class ReStartGameFrom : TTUIPage
{
    LevelDataProxy _LevelData;
    public ReStartGameFrom()
        : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/ReStartGame";
    }
    public override void Awake(GameObject go)
    {
        _LevelData = Facade.Instance.RetrieveProxy("LevelDataProxy") as LevelDataProxy;
        transform.Find("Image/cloaseButton").GetComponent<Button>().onClick.AddListener(() =>
        {

            // The pages change only inside the interstitial callback.
            test._test.ShowInterstitial(()=> {
                TTUIPage.ShowPage<GameOverSettlementForm>();
                TTUIPage.ClosePage<toolsFrom>();
                TTUIPage.ClosePage<ReStartGameFrom>();
            });
              
        }
      );
        transform.Find("Image/newSureGame").GetComponent<Button>().onClick.AddListener(() =>
        {
            {
                // A NewYDLevel of 0 also blocks MainForm's zhenZi button, which needs 11.
                PlayerPrefs.SetInt("NewYDLevel", 0);
                PlayerPrefs.SetInt("TaskLevel", 0);
                // Runs after both keys are zeroed, so the update sees the reset values.
                _LevelData.updateTaskOrInfo();
                TTUIPage.ShowPage<BeginnerGuideForm>();
                TTUIPage.ClosePage<toolsFrom>();
                TTUIPage.ClosePage<ReStartGameFrom>();

            }

        }
      );
        transform.Find("Image/Cancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            TTUIPage.ClosePage<ReStartGameFrom>();
        }
      );
    }
    /// <summary>
    /// Mode 0 by default; every nonzero value selects the same second layout.
    /// </summary>
    public void showOrHide(int i=0)
    {
        if (i==0)
        {
            transform.Find("Image/Text (2)").gameObject.SetActive(false);
            transform.Find("Image/Text (3)").gameObject.SetActive(false);
            transform.Find("Image/Text").gameObject.SetActive(true);
            transform.Find("Image/Text (1)").gameObject.SetActive(true);

            transform.Find("Image/newSureGame").gameObject.SetActive(false);
            transform.Find("Image/cloaseButton").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Image/Text (2)").gameObject.SetActive(true);
            transform.Find("Image/Text (3)").gameObject.SetActive(true);
            transform.Find("Image/Text").gameObject.SetActive(false);
            transform.Find("Image/Text (1)").gameObject.SetActive(false);

            transform.Find("Image/newSureGame").gameObject.SetActive(true);
            transform.Find("Image/cloaseButton").gameObject.SetActive(false);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
}
