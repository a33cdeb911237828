using TinyTeam.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Short notice that stays fully visible for 2 seconds, fades out over 0.2 seconds and then closes
/// itself.
/// </summary>
public class dakangForm : TTUIPage {

    public dakangForm() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/dakang";
    }
    public override void Refresh() {

        // A fade still pending from an earlier showing is killed, and alpha is reset, because the
        // previous showing ended at 0.
        gameObject.GetComponent<CanvasGroup>().DOKill();
        gameObject.GetComponent<CanvasGroup>().alpha = 1;
        gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.2f).SetDelay(2).OnComplete(() => {

            dakangForm.ClosePage<dakangForm>();
        });
    }
	
}
