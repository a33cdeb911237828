/*
 * Prompt popup opened with UIMode.DoNothing, so unlike the other popups it does not ask for other
 * pages to be hidden. The button under start closes it.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

public class startPromptFrom : TTUIPage
{

    public startPromptFrom() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/startPrompt";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("start/closeButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            startPromptFrom.ClosePage<startPromptFrom>();
        });
	}
}
