/*
 * Finish dialog that leaves other pages showing. Its cancel button calls playFinish on the
 * registered PaneInfoForm, then closes this dialog.
 */
using PureMVC.Patterns;
using TinyTeam.UI;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameNewFinishFrom : TTUIPage
{
	public GameNewFinishFrom()
		: base(UIType.Normal, UIMode.DoNothing, UICollider.None)
	{
		uiPath = "UIPrefab/GameNewFinish";
	}

	public override void Awake(UnityEngine.GameObject go)
	{
		transform.Find("Image/Cancel").GetComponent<Button>().onClick.AddListener(delegate
		{
			((PaneInfoForm)allPages["PaneInfoForm"]).playFinish();
			ClosePage<GameNewFinishFrom>();
		});
	}
}
