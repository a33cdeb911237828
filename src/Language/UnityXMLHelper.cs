/*
 * Builds a grid of ItemData from a saved text record or from a StreamingAssets XML file, places
 * each cell at a position, then draws the tiles one at a time with a drop-and-fade animation.
 * GetData must run first: it stores the grid size and origin and allocates the static grid that
 * ParseXml, the drawing coroutine and the save methods all read and write. Drawing runs as a
 * coroutine, so GetData returns the array before any tile exists and the tiles appear over later
 * frames. Once the last tile is drawn, the grid is written to the "CoverRecord" file and dragging,
 * clicking and reloading are turned back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;
using System.Text;
using UnityEngine.UI;
using System;
using DG.Tweening;
using PureMVC.Patterns;
using TinyTeam.UI;

public class UnityXMLHelper : MonoBehaviour
{
    /// <summary>
    /// GetXML overwrites this with the full platform-specific address of the requested file.
    /// </summary>
    public static string localPath = "levels.xml";

    /// <summary>
    /// 网格上的节点
    /// </summary>
    private static ItemData[,] gridNodeList;
    public static UnityXMLHelper _UnityXMLHelper;
    /// <summary>
    /// Grid width and height in cells, stored by GetData so that ParseXml and the coroutine loop
    /// over the same bounds.
    /// </summary>
    private int gridXnodeNum;
    private int gridYnodeNum;

    /// <summary>
    /// Fetched from the PureMVC facade in GetData; the coroutine uses it to update tasks, so
    /// GetData must have run before drawing ends.
    /// </summary>
    LevelDataProxy lp;
    /// <summary>
    /// Bottom-left corner of the grid; each cell centre is offset from it by half a cell plus whole
    /// cells.
    /// </summary>
    private Vector3 GrodLeftAndBottomPos;
    static Dictionary<string, int> im;
    static Dictionary<string, int> io;
    private void Awake()
    {
        _UnityXMLHelper = this;
        Debug.Log("saveLevels = "+PlayerPrefs.GetString("saveLevels"));
    }

  
    /// <summary>
    /// 外部方法
    /// </summary>
    /// <param name="gridXnodeNum"></param>
    /// <param name="gridYnodeNum"></param>
    /// <param name="GrodLeftAndBottomPos"></param>
    public ItemData[,] GetData(string fileFullName,int gridXnodeNum, int gridYnodeNum, Vector3 GrodLeftAndBottomPos)
    {
        lp = (LevelDataProxy)Facade.Instance.RetrieveProxy("LevelDataProxy");
        this.gridXnodeNum = gridXnodeNum;
        this.gridYnodeNum = gridYnodeNum;
        this.GrodLeftAndBottomPos = GrodLeftAndBottomPos;
        //创建GirdNode对象数据列表
        //创建对象列表
        gridNodeList = new ItemData[gridXnodeNum, gridYnodeNum];
        //遍历集合
        string saveLevelStr = string.Empty;
        // "CoverRecordInit" loads the bundled starting layout from Resources; any other name is
        // read from persistentDataPath.
        if (fileFullName == "CoverRecordInit")
        {
            saveLevelStr = (Resources.Load("CoverRecordInit") as TextAsset).text;
        }
        else
        {
            saveLevelStr = LoadCoverRecord(fileFullName);
        }
        // A missing or empty record returns null before any tile is drawn, leaving the newly
        // allocated grid empty.
        if (string.IsNullOrEmpty(saveLevelStr)) return null;
         
        // Cells are separated by '|' and fields by '_' in the order x, y, type, level, rareLevel,
        // the same order SaveCoverRecord writes; e.g. "2_3_monster_5_1" puts a level 5 monster
        // with rareLevel 1 at [2,3]. A cell with fewer than five fields throws
        // IndexOutOfRangeException.
        string[] NodeGrid = saveLevelStr.Split('|');
        Debug.Log(saveLevelStr);
        foreach (string item in NodeGrid)
        {
            string[] data = item.Split('_');
            string _nodeX = data[0];
            string _nodeY = data[1];
            string _value = data[3];
            string _type = data[2];
            string rareLevel = data[4];
            ItemData data_ = new ItemData();
            data_._nodeX = int.Parse(_nodeX);
            data_._nodeY = int.Parse(_nodeY);
            data_.Level = int.Parse(_value);
            data_.rareLevel= int.Parse(rareLevel);
            // These strings match the enum names SaveCoverRecord writes; any other text leaves
            // _AIType at its default value.
            switch (_type)
            {
                case "monster":
                    data_._AIType=AIType.monster;
                    break;
                case "Gold":
                    data_._AIType = AIType.Gold;
                    break;
                case "player":
                    data_._AIType = AIType.player;
                    break;
                default:
                    break;

            }
            // A coordinate outside the grid bounds throws; a repeated coordinate overwrites the
            // earlier cell.
            gridNodeList[int.Parse(_nodeX), int.Parse(_nodeY)] = data_;
        }


        //遍历数组
        for (int i = 0; i < gridXnodeNum; i++)
        {
            for (int j = 0; j < gridYnodeNum; j++)
            {
                //赋值
                Vector3 pos = new Vector3(GrodLeftAndBottomPos.x + Grid._grid.nodeDistanceWidth / 2f + Grid._grid.nodeDistanceWidth * i, GrodLeftAndBottomPos.y + Grid._grid.nodeDistanceHeight / 2f + Grid._grid.nodeDistanceHeight * j, 0);
                // Cell centre is origin plus half a cell plus one cell per index: with origin x 0,
                // width 100 and i = 2, x = 0 + 50 + 200 = 250. ParseXml uses the same formula.
                gridNodeList[i, j].worldPos = pos;
            }
        }
        Debug.Log("5555");
            positionMoveLeverOrStart positionMove;
            positionMove = new positionMoveLeverOrStart();
            // The coroutine subtracts x from a tile's y and then adds y back, so with -760 and
            // -760 each tile starts 760 units above its place and tweens down to exactly that
            // spot.
            positionMove.x = -760;
            positionMove.y = -760;
            positionMove.newG = 0;
            if (fileFullName == "CoverRecordInit")
            {
                positionMove.newG = 1;
            }
            // Started by name, so renaming OnDrawImageHistory breaks this call without a compile
            // error.
            StartCoroutine("OnDrawImageHistory", positionMove);

        

        return gridNodeList;
    }
    public IEnumerator GetXML(string fileFullName)//获取服务器存储的初始化配置 的xml
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            localPath = Application.streamingAssetsPath + "/" + fileFullName;

        }
        else
        {
            localPath = "file://" + Application.streamingAssetsPath + "/" + fileFullName;

        }
        WWW www = new WWW(localPath);
        yield return www;
        //读取成功
        if (string.IsNullOrEmpty(www.error))
        {
            if (!string.IsNullOrEmpty(www.text))
            {
                ParseXml(www);
            }
        }
        //释放内存
        www.Dispose();
    }

    /// <summary>
    /// 根据网格数据生成图块并播放入场动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnDrawImageHistory(positionMoveLeverOrStart ls)
    {
        Debug.Log("6666");
        // Dragging stays off while tiles animate and is turned back on only after the last tile
        // and the save.
        Grid._grid.isCanDrag = false;

        //根据缓存数据，生成游戏网格中初始化的图块，有进入动画
        for (int m = 0; m < gridXnodeNum; m++)
        {
            // Cells are drawn with x in the outer loop and y in the inner one, one tile every 0.1
            // s, so a 5 by 5 grid takes about 2.5 s.
            for (int n = 0; n < gridYnodeNum; n++)
            {
                ItemData item = gridNodeList[m, n];
                int _aitype = (int)item._AIType;
                // The AIType value indexes Grid's image prefabs, so that array's order has to
                // follow the enum's values.
                Image _iconImage = Instantiate(Grid._grid.img[_aitype]);
                // The name is the numeric sum of x and y: 2 + 3 gives "5", the same as 3 + 2.
                _iconImage.gameObject.name = (item._nodeX + item._nodeY).ToString();
                _iconImage.transform.SetParent(Grid._grid.transform);
                _iconImage.transform.localPosition = item.worldPos;
                _iconImage.GetComponent<RectTransform>().sizeDelta = new Vector2(115, 165);
                _iconImage.transform.localScale = Vector3.one;
                // Stores the new image on the shared grid entry, so later code can reach the tile
                // through its cell.
                gridNodeList[item._nodeX, item._nodeY].item = _iconImage;
                _iconImage.transform.Find("num").GetComponent<Text>().text = item.Level + "";
                

                CommandSerch._CommandSerch.ChangeIcon(item, false);
                CommandSerch._CommandSerch.UpdateInfo(item);

                // AiMaxLevel is only raised here, so it ends up as the highest level among the
                // drawn cells and any earlier higher value.
                if (Grid._grid.AiMaxLevel < item.Level)
                {
                    Grid._grid.AiMaxLevel = item.Level;
                }

                Vector3 objpos = _iconImage.transform.localPosition;
                objpos.y -= ls.x;
                _iconImage.transform.localPosition = objpos;
                objpos.y += ls.y;
                // The drop lasts 0.2 s while the fade from alpha 0 to 1 lasts 0.1 s, the same as
                // the wait before the next tile.
                _iconImage.transform.DOLocalMoveY(objpos.y , 2f/10);

                Color color = _iconImage.color;
                color.a = 0f;
                _iconImage.color = color;
                DOTween.ToAlpha(() => _iconImage.color, c => _iconImage.color = c, 1f, 1f / 10);

                yield return new WaitForSeconds(1f / 10);
            }
        }

        // Saved only after every tile is drawn, so if the coroutine stops early the earlier record
        // stays on disk.
        SaveCoverRecord(gridNodeList);
        Debug.Log("7777");
        Grid._grid.isCanReload = true;//开启刷新按钮
        Grid._grid.isCanDrag = true;//开启游戏中的触摸事件
        Grid._grid.isCanClick = true;//开启游戏中的点击事件
        // Until NewYDLevel equals 13 the beginner guide opens after each draw; after that the
        // dakang page opens only once, because its flag is set to 1 before the page is shown.
        if (PlayerPrefs.GetInt("NewYDLevel") != 13)
        {
            TTUIPage.ShowPage<BeginnerGuideForm>();
        }
        else
        {
            if (PlayerPrefs.GetInt("dakangShow") == 0)
            {
                PlayerPrefs.SetInt("dakangShow", 1);
                TTUIPage.ShowPage<dakangForm>();
                Grid._grid.hideTaskPanle();
                lp.UpdateTask(TaskControl._TaskControl._taskList[1]);

                Debug.Log("广告5");
                test._test.ShowBanner(true);
            }
            else {
                Grid._grid.hideTaskPanle();
            }

            // TaskLevel 0 or 1 also refreshes task 1, so on the first dakang showing UpdateTask
            // can run twice.
            if (PlayerPrefs.GetInt("TaskLevel") == 0 || PlayerPrefs.GetInt("TaskLevel") == 1)
            {
                lp.UpdateTask(TaskControl._TaskControl._taskList[1]);
            }
        }


    }

    /// <summary>
    /// 解析服务器存储的xml配置
    /// </summary>
    /// <param name="www"></param>
    public void ParseXml(WWW www)
    {
        //创建XmlDocument对象.创建Xml文件引用
     
        //创建对象
        XmlDocument xml = new XmlDocument();      //创建Xml文档
        // A null resolver keeps LoadXml from fetching external DTDs or entities.
        xml.XmlResolver = null;
        StringReader sr = new StringReader(www.text);
        // Discards the first character of the text before parsing, so the text must carry one
        // character ahead of the XML or parsing fails.
        sr.Read();
        xml.LoadXml(sr.ReadToEnd());          //加载至xml文档中
        // Each child of the root Grid element is one cell, with x and y after the first and second
        // '_' in its name, e.g. a_3_4 fills [3,4]; its children are level, type and icon name in
        // that order.
        XmlNodeList xmlNodeList = xml.SelectSingleNode("Grid").ChildNodes;

        //遍历节点
        foreach (XmlElement item in xmlNodeList)
        {
            string[] data = item.Name.Split('_');
            string _nodeX = data[1];
            string _nodeY = data[2];

            string _value = item.ChildNodes[0].InnerText;
            string _type = item.ChildNodes[1].InnerText;
            string iconName = item.ChildNodes[2].InnerText;
            ItemData data_ = new ItemData();
            data_._nodeX = int.Parse(_nodeX);
            data_._nodeY = int.Parse(_nodeY);
            data_.Level = int.Parse(_value);
            switch (_type)
            {
                case "monster":
                    data_._AIType = AIType.monster;
                    break;
                case "Gold":
                    data_._AIType = AIType.Gold;
                    break;
                case "player":
                    data_._AIType = AIType.player;
                    break;

                default:
                    break;

            }
            data_.iconStr = iconName;
            // Writes into the array GetData allocated; calling ParseXml before GetData leaves
            // gridNodeList null and throws here.
            gridNodeList[int.Parse(_nodeX), int.Parse(_nodeY)] = data_;
        }


        //遍历数组
        for (int i = 0; i < gridXnodeNum; i++)
        {
            for (int j = 0; j < gridYnodeNum; j++)
            {
                //赋值
                Vector3 pos = new Vector3(GrodLeftAndBottomPos.x + Grid._grid.nodeDistanceWidth / 2f + Grid._grid.nodeDistanceWidth * i, GrodLeftAndBottomPos.y + Grid._grid.nodeDistanceHeight / 2f + Grid._grid.nodeDistanceHeight * j, 0);
                gridNodeList[i, j].worldPos = pos;
            }
        }

        // newG is not set here, so it stays 0; rareLevel is not read from the XML.
        positionMoveLeverOrStart positionMove;
        positionMove = new positionMoveLeverOrStart();
        positionMove.x = -760;
        positionMove.y = -760;
        StartCoroutine("OnDrawImageHistory",positionMove);

    }

    /// <summary>
    /// updateXML, tempSave and CreateXmlFile all end in SaveCoverRecord.
    /// </summary>
    public void updateXML(ItemData[,] gridNodeList)
    {
        tempSave(gridNodeList);

    }

    /// <summary>
    /// 自动读取存档
    /// </summary>
    /// <param name="fileFullName"></param>
    public string LoadCoverRecord(string fileFullName)
    {
        // A missing file returns an empty string, not null, which makes GetData return null;
        // surrounding whitespace is trimmed.
        string path = Application.persistentDataPath + "/" + fileFullName;
        if(!File.Exists(path))
        {
            return string.Empty;
        }
        StreamReader sr = File.OpenText(path);
        string saveStr = sr.ReadToEnd().Trim();
        sr.Close();
        return saveStr;
    }

    /// <summary>
    /// 自动保存游戏对象属性的 _nodeX-_nodeY-_AIType-Level-rareLevel
    /// </summary>
    /// <param name="gridNodeList"></param>
    public void SaveCoverRecord(ItemData[,] gridNodeList)
    {
        // Always writes "CoverRecord", whatever name the grid was loaded from, and CreateText
        // replaces any earlier content.
        string path = Application.persistentDataPath + "/" + "CoverRecord";
        StreamWriter sw = File.CreateText(path);
        StringBuilder sb = new StringBuilder();
        int count = 0;
        // foreach over a 2D array moves the last index fastest: [0,0], [0,1], then [1,0] after the
        // last y. A null cell would throw here.
        foreach (var item in gridNodeList)
        {
            // The count check places '|' only between cells, e.g. "0_0_monster_3_1|0_1_Gold_2_0";
            // _AIType is written as its enum name, which GetData parses back.
            if (count == 0)
                sb.Append(item._nodeX + "_" + item._nodeY + "_" + item._AIType + "_" + item.Level + "_" + item.rareLevel);
            else
                sb.Append("|" + item._nodeX + "_" + item._nodeY + "_" + item._AIType + "_" + item.Level + "_" + item.rareLevel);
            count += 1;
        }

        sw.Write(sb.ToString());
        sw.Close();
    }

    /// <summary>
    /// 自动保存到存档
    /// </summary>
    /// <param name="gridNodeList"></param>
    public void tempSave(ItemData[,] gridNodeList)
    {
        SaveCoverRecord(gridNodeList);
    }

    public IEnumerator updateXMLLoad(ItemData[,] gridNodeList)
    {
        yield return null;
    }

    public void SaveXMLGrid(WWW www, ItemData[,] gridNodeList)
    {
    }

    public void CreateXmlFile(ItemData[,] gridNodeList)
    {
        tempSave(gridNodeList);
    }

    public static void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, ItemData data)
    {
    }

    /// <summary>
    /// Start offsets for the tile animation: x is subtracted from a tile's y and y is then added
    /// back as the tween target.
    /// </summary>
    public struct positionMoveLeverOrStart
    {
        public int x;
        public int y;
        public int state;
        public int newG;
    }


}

namespace Language
{
    /// <summary>
    /// Represents a language.
    /// </summary>
    public class LanguageInfo :
        IEquatable<LanguageInfo>
    {
        /// <summary>
        /// 中文
        /// </summary>
        public static readonly LanguageInfo Chinese =
            new LanguageInfo("Chinese");

        public string Name;
        public LanguageInfo()
        {

        }
        public LanguageInfo(string name)
        {
            this.Name = name;
        }


        public bool Equals(LanguageInfo other)
        {
            // Two instances are equal when their Name strings match; a null argument gives false.
            return other != null && other.Name == this.Name;
        }
    }
}
