/*
 * Tints this Image with the blink phase from TimeControl. While isTwinke is on, each frame starts
 * a half-second tween to the default normal or pressed colour. Once ReloadColor clears the flag,
 * the normal colour is set directly every frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 闪烁提示
/// </summary>
public class TwinkeDo : MonoBehaviour {
    private Image stepImage;
    public bool isTwinke=true;
    void Awake()
    {
        stepImage = GetComponent<Image>();
    }
    public void Update()
    {
        if(TimeControl._TimeControl==null)
        {
            return;
        }
        if (isTwinke )//正常
        {
            if (TimeControl._TimeControl.OpenNormal)
            {
                stepImage.DOColor(ColorBlock.defaultColorBlock.normalColor, 0.5f);
            }
            if (TimeControl._TimeControl.OpenPrese)
            {
                stepImage.DOColor(ColorBlock.defaultColorBlock.pressedColor, 0.5f);
            }
        }
        if (!isTwinke)
        {
            stepImage.color = ColorBlock.defaultColorBlock.normalColor;
        }
       
    }
   
    public void ReloadColor()
    {
        isTwinke = false;
    }

}
