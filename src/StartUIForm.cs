/*
 * Start screen that builds the application facade in Awake and opens GameGuideFrom when the
 * startGame button is clicked.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

public class StartUIForm : TTUIPage {

    public StartUIForm() : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/StartUIForm";
    }

    public override void Awake(GameObject go)
    {

        // The facade is built here from the main scene object.
        new ApplicationFacde( GameObject.Find("GameObjectMain"));
        transform.Find("startGame").GetComponent<Button>().onClick.AddListener(() =>
        {
            StartUIForm.ShowPage<GameGuideFrom>();
        });
	}

}
