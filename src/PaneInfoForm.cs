/*
 * Moves a panel page: playInfo shifts it down 400 units at once, and playFinish tweens its local y
 * to -460 over half a second.
 */
using DG.Tweening;
using TinyTeam.UI;
using UnityEngine;

public class PaneInfoForm : TTUIPage
{
    public PaneInfoForm() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/PaneInfo";
    }
    public void playInfo()
    {
        Vector3 v = transform.localPosition;
        v.y -= 400f;
        transform.localPosition = v;
    }

    public void playFinish()
    {
        
        transform.DOLocalMoveY(-460f, 0.5f);
    }
}
