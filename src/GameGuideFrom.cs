/*
 * Guide page that hides the others. Its button opens GamePlayingForm, then sends
 * "Reg_CommandStartBird" through the PureMVC facade to start play.
 */
using PureMVC.Patterns;
using TinyTeam.UI;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameGuideFrom : TTUIPage
{
	public GameGuideFrom()
		: base(UIType.Normal, UIMode.HideOther, UICollider.None)
	{
		uiPath = "UIPrefab/GameGuideFrom";
	}

	public override void Awake(UnityEngine.GameObject go)
	{
		transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
		{
			ShowPage<GamePlayingForm>();
			Facade.Instance.SendNotification("Reg_CommandStartBird");
		});
	}
}
