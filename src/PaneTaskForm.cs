/*
 * Animates a task panel by turning its taskTitle and contentDetail children about y. They are set
 * edge-on at 90 degrees and tweened back to 0 over one second, while the Text child scales between
 * zero and one. playOk grows Text; on completion, scaleFinish updates the task through
 * TaskControl, hides Text and turns the children back. hideUI swaps them for mainTXT, which turns
 * in after a one-second delay and then calls nextXS; showUI reverses the swap. ReHy and XuanZhuan
 * are the set and tween halves of the same turn.
 */
using DG.Tweening;
using TinyTeam.UI;
using UnityEngine;

public class PaneTaskForm : TTUIPage
{
    public PaneTaskForm() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/PaneTask";
    }

    public override void Refresh()
    {
        // Text is hidden by zero scale rather than deactivation, so playOk can grow it back.
        transform.Find("Text").localScale = Vector3.zero;

        transform.Find("taskTitle").DOLocalRotate(new Vector3(0, 0, 0), 1f);
        transform.Find("contentDetail").DOLocalRotate(new Vector3(0, 0, 0), 1f);
    }
    public void InitFinish()
    {
        
    }
    public void playOk()
    {
        transform.Find("taskTitle").localEulerAngles = new Vector3(0, 90, 0);
        transform.Find("contentDetail").localEulerAngles = new Vector3(0, 90, 0);
        transform.Find("Text").DOScale(new Vector3(1, 1, 1), 1f).OnComplete(()=> {
            scaleFinish();
        });
    }


    public void scaleFinish()
    {
        // The task update runs before the visuals reset.
        TaskControl._TaskControl.UpdateTaskLoad();
        transform.Find("Text").localScale = Vector3.zero;

        transform.Find("taskTitle").DOLocalRotate(new Vector3(0, 0, 0), 1f);
        transform.Find("contentDetail").DOLocalRotate(new Vector3(0, 0, 0), 1f);
    }
    public void hideUI()
    {
        transform.Find("Text").gameObject.SetActive(false);
        transform.Find("taskTitle").gameObject.SetActive(false);
        transform.Find("contentDetail").gameObject.SetActive(false);
        transform.Find("mainTXT").gameObject.SetActive(true);
        transform.Find("mainTXT").localEulerAngles = new Vector3(0, 90, 0);
        transform.Find("mainTXT").DOLocalRotate(new Vector3(0, 0, 0), 1f).SetDelay(1f).OnComplete(()=> {
            nextXS();
        });
    }
    public void showUI()
    {
        // The angles are set before activation, so both children appear edge-on until XuanZhuan or
        // Refresh tweens them.
        transform.Find("taskTitle").localEulerAngles = new Vector3(0, 90, 0);
        transform.Find("contentDetail").localEulerAngles = new Vector3(0, 90, 0);
        transform.Find("taskTitle").gameObject.SetActive(true);
        transform.Find("contentDetail").gameObject.SetActive(true);
        transform.Find("mainTXT").gameObject.SetActive(false);
    }

    public void nextXS()
    {
        
    }


    public void ReHy()
    {
        transform.Find("taskTitle").localEulerAngles = new Vector3(0, 90, 0);
        transform.Find("contentDetail").localEulerAngles = new Vector3(0, 90, 0);
    }
    public void XuanZhuan()
    {
        transform.Find("taskTitle").DOLocalRotate(new Vector3(0, 0, 0), 1f);
        transform.Find("contentDetail").DOLocalRotate(new Vector3(0, 0, 0), 1f);
    }
}
