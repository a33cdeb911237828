/*
 * Notice pop-up for reward messages: callers ShowPage it, then pass the title and body to
 * reshContent, and its close button closes it.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

public class GameTSFrom : TTUIPage
{
    public GameTSFrom()
        : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/GameTS";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("start/closeButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            ClosePage<GameTSFrom>();
        });
    }

    public void reshContent(string title, string content)
    {
        // Moving it to the last sibling draws the notice above the other pages under the same
        // parent.
        gameObject.GetComponent<RectTransform>().SetAsLastSibling();
        transform.Find("start/Text").GetComponent<Text>().text = title;
        transform.Find("start/contentStr").GetComponent<Text>().text = content;
    }
}
