/*
 * Swipe handle for the tools page. A drag that starts moving up rotates the main form's list and
 * slides the parent up to y 1500. When that slide ends, the native ad and the tools page are
 * closed. Meanwhile the handle's color keeps switching between two colors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using TinyTeam.UI;

public class upTool : MonoBehaviour,IDragHandler,IBeginDragHandler
{
    public Color temp;
    public Color col1;
    public Color col2;
    private float elapsed = 0;
 
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.delta.y > 0)
        {
            ((MainForm)TTUIPage.allPages["MainForm"]).rotateList();
            transform.parent.DOLocalMoveY(1500, 0.3f).OnComplete(AnimationFinsh);
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
    }

    void AnimationFinsh()
    {
        TJSDK.CloseNative();
        TTUIPage.ClosePage<toolsFrom>();
    }
    void Update()
    {
        elapsed += Time.deltaTime;
        // Every 3 seconds a 1-second fade to temp starts, and temp then flips between col1 and
        // col2, so successive fades alternate colors.
        if (elapsed > 3)
        {
            elapsed = 0;
            transform.GetComponent<Image>().DOColor(temp, 1).OnComplete(() =>
                {
                    if (temp == col1)
                        temp = col2;
                    else
                        temp = col1;
                });
        }
    }
    
}
