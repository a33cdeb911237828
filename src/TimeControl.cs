/*
 * Watches for the player going idle and drives a shared blink phase that TwinkeDo components read
 * through the static _TimeControl set in Awake. timeValue holds the time of the last move, which
 * touchControl writes. Once DruValue seconds pass without a move, Update starts a coroutine that
 * calls CommandSerch's Twinkle and then swaps OpenNormal and OpenPrese every half second. A new
 * move makes the check fail, which stops the coroutine and leaves the normal phase on.
 */
using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// 记录一个时间内完全没点格子的情况出现则闪烁提示
/// </summary>
public class TimeControl : MonoBehaviour {
    public bool allStart;
    [HideInInspector]
    /// <summary>
    /// 当前唯一实例
    /// </summary>
    public static TimeControl _TimeControl;
    /// <summary>
    /// 正常开始
    /// </summary>
    public bool OpenNormal;
    [Tooltip("提示颜色")]
    public bool OpenPrese;
    [Tooltip("提示时间间隔")]
    public float timeValue = 4;
    [Tooltip("提示总时间")]
    public float DruValue = 2;
    private bool isLoop;
    private bool isStart_up;

    void Awake()
    {
        _TimeControl = this;
    }

    void Update()
    {
        try
        {
            // Example: a move at Time.time 10 sets timeValue to 10, and from 12 on the idle span
            // reaches DruValue 2. Before any move, the default timeValue of 4 delays the first
            // blink until 6.
            if (Time.time - timeValue >= DruValue)
            {
                isLoop = true;
                if (isLoop && !isStart_up)
                {
                    StartCoroutine("UpdateTimeVluae");
                }
            }
            else
            {
                isLoop = false;
                if (!isLoop && isStart_up)
                {
                    isStart_up = false;
                    StopCoroutine("UpdateTimeVluae");
                    OpenNormal = true;
                    OpenPrese = false;
                }
            }
        }
        catch (Exception E)
        {
            Debug.Log(E.ToString());
            return;
        }
    }

    IEnumerator UpdateTimeVluae()
    {
        Debug.Log("999999");
        CommandSerch._CommandSerch.Twinkle();
       Debug.Log("10101010");
        // The flag is set before the first yield, so the Update of the next frame does not start a
        // second copy.
        isStart_up = true;
        //等一下
        yield return new WaitForEndOfFrame();
        //等待超时后首先启动闪烁
        while (true)
        {
            //等待半秒
            yield return new WaitForSeconds(0.5f);//协程
            OpenNormal = true;
            OpenPrese = false;
            //等待半秒
            yield return new WaitForSeconds(0.5f);//协程
            OpenPrese = true;
            OpenNormal = false;
        }
    }
}
