/*
 * Holds per-item state in public fields with no behaviour; the three-argument constructor sets
 * only worldPos, _nodeX and _nodeY, leaving the rest at defaults: false, zero, null, and "无" for
 * iconStr.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemData
{
    public string iconStr = "无";
    public bool canWalk; //是否可以行走                 
    public Vector2 worldPos; //世界坐标  

    public int _nodeX; //自己的x点
    public int _nodeY; //自己的y点

    public Image item;

    public ItemData dataOther;
    public int rareLevel;

    public int Level;
    public AIType _AIType;

    public bool isDragNow;

    public bool isTwinkle;

    public Vector2 ImagePosition;

    public Vector3 worldposition;

    public ItemData()
    {
    }

    //当前自己对象构造方法
    public ItemData(Vector2 woldPosValue, int nodexNum, int nodeyNum)
    {
        worldPos = woldPosValue;

        _nodeX = nodexNum;

        _nodeY = nodeyNum;
    }
}
