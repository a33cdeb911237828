/*
 * Handles a quit confirmation popup: Cancel closes it, and the close button calls QuitLevels on
 * the Grid component under the GridPanle child of UIRoot.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Patterns;
using TinyTeam.UI;

public class QuitComitForm : TTUIPage
{

    public QuitComitForm()
        : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/QuitComit";
    }
    public override void Awake(GameObject go)
    {
        // The lambda captures the object found here, so UIRoot is looked up once in Awake, not on
        // each click.
        GameObject root = GameObject.Find("UIRoot");

        transform.Find("Image/Cancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            TTUIPage.ClosePage<QuitComitForm>();
        }
      );

        transform.Find("Image/cloaseButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            root.GetTheChildNodeComponetScripts<Grid>("GridPanle").QuitLevels();
        }
      );
    }
}
