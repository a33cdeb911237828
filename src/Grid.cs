/*
 * Builds and runs a board of image tiles laid out as cells under this object, with each cell held
 * as an ItemData in gridNodeList. StartGame calls init to size the board and publish the instance.
 * Depending on saved PlayerPrefs, it then opens the beginner guide, loads the saved board, or
 * generates a new one. New boards are filled by the OnDrawImage1 coroutine, which spawns random
 * tiles one at a time with a drop-in animation and then saves the board to XML. Restarts slide
 * every tile away, destroy all children, and rebuild either from the stored initial layout or at
 * random. GetItem maps a position back to its cell.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Xml.Serialization;
using System.Collections.Generic;

public class Grid : MonoBehaviour
{     
    /// <summary>
    /// Indexed [column, row]. It is allocated in init and filled by CreateGrid or the XML loaders.
    /// Each cell needs its item Image set before the exit coroutines run, since they move every
    /// cell's item.
    /// </summary>
    public ItemData[,] gridNodeList;
    /// <summary>
    /// 网格的宽高
    /// </summary>
    public Vector2 gridWH = new Vector2(700, 900);
    /// <summary>
    /// 节点(每个格子)的宽度
    /// </summary>
    public float nodeDistanceWidth = 140;
    /// <summary>
    /// 节点（每个格子）的高度
    /// </summary>
    public float nodeDistanceHeight = 185;
    /// <summary>
    /// 节点X的数量
    /// </summary>
    public int gridXnodeNum;
    /// <summary>
    /// 节点y的数量
    /// </summary>
    public int gridYnodeNum;

    /// <summary>
    /// Set in init, so it stays null until StartGame or reloadGame has run; other classes reach the
    /// live board through it.
    /// </summary>
    public static Grid _grid;

    public Image[] img;
    /// <summary>
    /// 可拖动判断
    /// </summary>
    public bool isCanDrag = true;
    /// <summary>
    /// 游戏开始于结束
    /// </summary>
    public bool isGame;

    public Image[] yellowimg;
    public Image[] redimg;
    public Image[] greenimg;
    /// <summary>
    /// 最高重生次数
    /// </summary>
    public int reloadCount;

    /// <summary>
    /// Highest tile level generated so far; this class only ever raises it.
    /// </summary>
    public int AiMaxLevel;

    public LevelDataProxy _LevelData;
    /// <summary>
    /// 可点击状态
    /// </summary>
    public bool isCanClick;
    /// <summary>
    /// 清除草莓
    /// </summary>
    public int isClearCm;
    /// <summary>
    /// 气泡
    /// </summary>
    public GameObject qipao;
    /// <summary>
    /// 加载中的小圈圈
    /// </summary>
    public GameObject quanquan;
    /// <summary>
    /// 重新生成关卡
    /// </summary>
    public bool isCanReload;
    /// <summary>
    /// Must run before any grid work, because it derives the cell counts and allocates
    /// gridNodeList. With the default sizes, 700 / 140 gives 5 columns, and 900 / 185 ≈ 4.86 rounds
    /// to 5 rows. isClearCm is only ever set to 1 here, never cleared.
    /// </summary>
    void init()
    {
        if(PlayerPrefs.GetInt("ClearCM") == 1)
        {
            isClearCm = 1;
        }
        _grid = this;
        isGame = true;
        _LevelData = PureMVC.Patterns.Facade.Instance.RetrieveProxy("LevelDataProxy") as LevelDataProxy;
        // The same proxy is shared with CommandSerch through its static field.
        CommandSerch._LevelData = _LevelData;
        gridXnodeNum = Mathf.RoundToInt(gridWH.x / nodeDistanceWidth);
        gridYnodeNum = Mathf.RoundToInt(gridWH.y / nodeDistanceHeight);
        gridNodeList = new ItemData[gridXnodeNum, gridYnodeNum];
    }
    /// <summary>
    /// 开启游戏
    /// </summary>
    public void StartGame()
    {
        init();
        // Until NewYDLevel equals 13, only the guide page is shown and no board is built. After
        // that, isReload = 1 means a board was generated before, so the save is loaded instead.
        if (PlayerPrefs.GetInt("NewYDLevel") != 13)
        {
            XinShouLoadGrid();
        }
        else
        {
            if (PlayerPrefs.GetInt("isReload") == 1)
            {
                LoadGrid();
            }
            else
            {
                reloadGame();
            }
        }
    }
    public void hideTaskPanle()
    {
        _LevelData.HideTaskOrInfo();
    }
    /// <summary>
    /// 结束游戏
    /// </summary>
    public void StopGame()
    {
        isGame = false;
    }
    /// <summary>
    /// Parameters for the slide coroutines. x is subtracted from each tile's y before it is placed,
    /// and y is then added to get the tween target, so both fields are vertical offsets. state 1
    /// asks the exit coroutines to rebuild the board after clearing it.
    /// </summary>
    public struct positionMoveLeverOrStart
    {
        public int x;
        public int y;
        /// <summary>
        /// 0,结束 1 开始
        /// </summary>
        public int state;
    }
    /// <summary>
    /// 重新开始游戏，修改关卡数据
    /// </summary>
    public void reloadGame()
    {
        init();
        // Resets the per-run counters, refreshes MainForm and reloads level data before building.
        // Setting isReload to 1 makes the next StartGame load the save instead of regenerating.
        PlayerPrefs.SetInt("ResurrectionNum",0);
        PlayerPrefs.SetInt("IsPlayCM",0);//是否播放了草梅动画
        PlayerPrefs.SetInt("zzCount", 0);
        PlayerPrefs.SetInt("nowzzCount", 2);
        ((MainForm)TinyTeam.UI.TTUIPage.allPages["MainForm"]).Refresh();
        _LevelData.reload();
        PlayerPrefs.SetInt("isReload", 1);
        if(PlayerPrefs.GetInt("NewYDLevel") == 13)
        {
            CreateGrid();
        }
        else
        {
            XinShouLoadGrid();
        }
    }
    /// <summary>
    /// 加载存档
    /// </summary>
    void LoadGrid()
    {
        Debug.Log("11111");
        Vector3 gridLeftButtonCorner = new Vector3(transform.localPosition.x - gridWH.x / 2f, transform.localPosition.y - gridWH.y / 2f, 0);
        Debug.Log("2222");
        gridNodeList = UnityXMLHelper._UnityXMLHelper.GetData("CoverRecord", gridXnodeNum, gridYnodeNum, gridLeftButtonCorner);
        // When GetData returns null, a fresh array is allocated and a random board is built, which
        // writes a new save when its coroutine ends.
        if (gridNodeList == null)
        {
            gridNodeList = new ItemData[gridXnodeNum, gridYnodeNum];
            CreateGrid();
        }
        Debug.Log("3333");
    }

    void XinShouLoadGrid()
    {
        TinyTeam.UI.TTUIPage.ShowPage<BeginnerGuideForm>();
    }
    public void ChuShiHuaYouXi()
    {
        Vector3 gridLeftButtonCorner = new Vector3(transform.localPosition.x - gridWH.x / 2f, transform.localPosition.y - gridWH.y / 2f, 0);
        // Rebuilds from the layout stored under CoverRecordInit, falling back to a random board
        // when GetData returns null.
        gridNodeList = UnityXMLHelper._UnityXMLHelper.GetData("CoverRecordInit", gridXnodeNum, gridYnodeNum, gridLeftButtonCorner);
        if (gridNodeList == null)
        {
            CreateGrid();
        }
    }
    /// <summary>
    /// 创建格子
    /// </summary>
    public void CreateGrid()
    {
        //g坐标算法

        Vector3 gridLeftButtonCorner = new Vector3(transform.localPosition.x - gridWH.x / 2f, transform.localPosition.y - gridWH.y / 2f, 0);

        for (int i = 0; i < gridXnodeNum; i++)
        {
            for (int j = 0; j < gridYnodeNum; j++)
            {
                // Cell centres start half a cell in from the bottom-left corner. With the grid at
                // the local origin the corner is (-350, -450), so cell (0,0) sits at (-280,
                // -357.5) and cell (4,4) at (280, 382.5).
                Vector3 gridLeftButtonCornerE = new Vector3(gridLeftButtonCorner.x + (nodeDistanceWidth / 2) + nodeDistanceWidth * i, gridLeftButtonCorner.y + (nodeDistanceHeight / 2) + nodeDistanceHeight * j, 0);
                gridNodeList[i, j] = new ItemData(gridLeftButtonCornerE, i, j);
            }
        }
        Grid.positionMoveLeverOrStart ls;
        ls = new Grid.positionMoveLeverOrStart();
        // Entry offsets: each tile is first placed 760 above its cell and then tweened down by 760
        // back onto it; state stays 0, so nothing is rebuilt.
        ls.x = -760;
        ls.y = -760;
        StartCoroutine("OnDrawImage1", ls);
    }
    /// <summary>
    /// 退出当前关卡
    /// </summary>
    public void QuitLevels()
    {
        #region 退出动画
        Grid.positionMoveLeverOrStart ls;
        ls = new Grid.positionMoveLeverOrStart();
        ls.x = 0;
        ls.y = -1200;
        ls.state = 0;
        // Saved before the exit animation starts, while every tile is still in gridNodeList.
        saveLevels();
        StartCoroutine("OnDrawImageLever", ls);
        Application.Quit();
        #endregion
    }
    /// <summary>
    /// 保存关卡数据
    /// </summary>
    public void saveLevels()
    {
        ///保存时记录数据
        _LevelData.RTRecord();

        // Level records are written first, then the board layout is serialized to XML.
        UnityXMLHelper._UnityXMLHelper.updateXML(gridNodeList);
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, Escape or Home opens the quit confirmation page and cancels the pending
            // quit.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            {
                TinyTeam.UI.TTUIPage.ShowPage<QuitComitForm>(gameObject);
                Application.CancelQuit();
            }
        }
        // Q clears every PlayerPrefs key, which resets all the values StartGame reads; W opens the
        // game-over page.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            TinyTeam.UI.TTUIPage.ShowPage<GameOverHightFrom>();
        }
    }

    public void ReloadNew()
    {

        // isCanReload is cleared here and set again only at the end of OnDrawImage1, so further
        // restart taps are ignored until a freshly generated board has finished drawing.
        if (isCanReload == false)
        {
            return;
        }
        PlayerPrefs.SetInt("ResurrectionNum", 0);
        PlayerPrefs.SetInt("IsPlayCM", 0);
        PlayerPrefs.SetInt("zzCount", 0);
        PlayerPrefs.SetInt("nowzzCount", 2);
        ((MainForm)TinyTeam.UI.TTUIPage.allPages["MainForm"]).Refresh();
        isCanReload = false;
        #region 退出动画
        Grid.positionMoveLeverOrStart ls;
        ls = new Grid.positionMoveLeverOrStart();
        ls.x = 0;
        ls.y = -1200;
        ls.state = 1;
        // The current run is recorded before the level data is reloaded.
        _LevelData.RTRecord();

        _LevelData.reload();
        // Exits with state 1, so OnDrawImageLever rebuilds through ChuShiHuaYouXi and uses the
        // stored initial layout when GetData returns one.
        StartCoroutine("OnDrawImageLever", ls);
        #endregion
    }
    /// <summary>
    /// Same as ReloadNew, except that its exit coroutine rebuilds with CreateGrid, giving a new
    /// random board when NewYDLevel equals 13.
    /// </summary>
    public void ReloadNew1()
    {

        if (isCanReload == false)
        {
            return;
        }
        PlayerPrefs.SetInt("ResurrectionNum", 0);
        PlayerPrefs.SetInt("IsPlayCM", 0);
        PlayerPrefs.SetInt("zzCount", 0);
        PlayerPrefs.SetInt("nowzzCount", 2);
        ((MainForm)TinyTeam.UI.TTUIPage.allPages["MainForm"]).Refresh();
        isCanReload = false;
        #region 退出动画
        Grid.positionMoveLeverOrStart ls;
        ls = new Grid.positionMoveLeverOrStart();
        ls.x = 0;
        ls.y = -1200;
        ls.state = 1;
        _LevelData.RTRecord();

        _LevelData.reload();
        StartCoroutine("OnDrawImageLever1", ls);
        #endregion
    }

    /// <summary>
    /// Each tile stays put (ls.x is 0 from ReloadNew1) and then slides down 1200 over 0.3 s. A new
    /// tile starts every 0.1 s, so on a 5 × 5 board the loop lasts about 2.5 s before all children
    /// are destroyed.
    /// </summary>
    IEnumerator OnDrawImageLever1(Grid.positionMoveLeverOrStart ls)
    {


        for (int i = 0; i < gridXnodeNum; i++)
        {
            for (int j = 0; j < gridYnodeNum; j++)
            {
                ItemData t = gridNodeList[i, j];
                Image obj = t.item;
                Vector3 objpos = obj.transform.localPosition;
                objpos.y -= ls.x;
                obj.transform.localPosition = objpos;
                objpos.y += ls.y;
                obj.transform.DOLocalMoveY(objpos.y, 0.3f, false);
                yield return new WaitForSeconds(0.1f);
            }
        }
        DestroyAll();
        if (ls.state == 1)
        {
            if (PlayerPrefs.GetInt("NewYDLevel") == 13)
            {
                CreateGrid();
            }
        }
    }
    /// <summary>
    /// 重开
    /// </summary>
    public void ReloadNewXS()
    {
        // Restarts with no animation and no isCanReload check. Tiles are destroyed at once, and
        // the board is rebuilt from the initial layout only when NewYDLevel equals 13.
        PlayerPrefs.SetInt("ResurrectionNum", 0);
        PlayerPrefs.SetInt("IsPlayCM", 0);

        PlayerPrefs.SetInt("zzCount", 0);
        PlayerPrefs.SetInt("nowzzCount", 2);
        ((MainForm)TinyTeam.UI.TTUIPage.allPages["MainForm"]).Refresh();

        _LevelData.RTRecord();
        _LevelData.reload();
        DestroyAll();
        if (PlayerPrefs.GetInt("NewYDLevel") == 13)
        {
            ChuShiHuaYouXi();
        }
    }

    /// <summary>
    /// Spawns one random tile per cell, column by column, waiting 0.1 s between tiles. Only after
    /// the last tile does it save the board and re-enable clicking and reloading.
    /// </summary>
    IEnumerator OnDrawImage1(Grid.positionMoveLeverOrStart ls)
    {
        for (int i = 0; i < gridXnodeNum; i++)
        {
            for (int j = 0; j < gridYnodeNum; j++)
            {
                ItemData t = gridNodeList[i, j];
                //生成图片
                int AITypeId = Random.Range(0, 3);
                // A variable of each pass, so every fade below keeps its own tile.
                Image obj = Instantiate(img[AITypeId]);
                // The name is the sum of the two indices, so cells (1,2) and (2,1) are both named
                // "3".
                obj.gameObject.name = (t._nodeX + t._nodeY).ToString();
                obj.transform.SetParent(transform);
                obj.transform.localPosition = t.worldPos;
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(115, 165);
                obj.transform.localScale = Vector3.one;
                gridNodeList[t._nodeX, t._nodeY].item = obj;
                // Random.Range with ints excludes its upper bound, so only ids 0, 1 and 2 occur.
                // Each id picks both the prefab from img and the matching AIType.
                switch (AITypeId)
                {
                    case 1:
                        gridNodeList[t._nodeX, t._nodeY]._AIType = AIType.Gold;
                        break;
                    case 0:
                        gridNodeList[t._nodeX, t._nodeY]._AIType = AIType.monster;
                        break;
                    case 2:
                        gridNodeList[t._nodeX, t._nodeY]._AIType = AIType.player;
                        break;
                }
                int leve = CommandSerch._CommandSerch.CalculationLevel(gridNodeList[t._nodeX, t._nodeY]._AIType);
                // rareLevel follows the level: a level 3 tile gets (3 - 1) × 4 = 8.
                gridNodeList[t._nodeX, t._nodeY].rareLevel = (leve - 1) * 4;
                gridNodeList[t._nodeX, t._nodeY].Level = leve;
                CommandSerch._CommandSerch.ChangeIcon(gridNodeList[t._nodeX, t._nodeY],false,0);
                if (AiMaxLevel < leve)
                {
                    AiMaxLevel = leve;
                }
                obj.transform.Find("num").GetComponent<Text>().text = leve.ToString();

                #region 进场动画
                Vector3 objpos = obj.transform.localPosition;
                objpos.y -= ls.x;
                obj.transform.localPosition = objpos;
                objpos.y += ls.y;
                obj.transform.DOLocalMoveY(objpos.y, 0.2f, false);
                //color边的形式
                Color color = obj.color;
                // Alpha starts at 0 and fades to 1 over the same 0.2 s as the drop.
                color.a = 0;
                obj.color = color;
                DOTween.ToAlpha(() => obj.color, c => obj.color = c, 1, 0.2f);
                #endregion
                yield return new WaitForSeconds(0.1f);
            }
        }
        Debug.Log("保存数据");
        // Written only after every cell has its tile.
        UnityXMLHelper._UnityXMLHelper.updateXML(gridNodeList);
        isCanReload = true;
        isCanClick = true;
        // The task display is refreshed only when NewYDLevel equals 13.
        if (PlayerPrefs.GetInt("NewYDLevel") == 13)
        {
            TaskControl._TaskControl.UpdateTaskLoad();
            _LevelData.Addthunderstone(0);
        }

    }
    /// <summary>
    /// Only waits two seconds and changes nothing.
    /// </summary>
    IEnumerator startTwinkle()
    {

        yield return new WaitForSeconds(2f);
    }
    /// <summary>
    /// Exit animation: with the offsets its callers pass (x = 0, y = -1200), each tile stays put
    /// and then slides 1200 down over 0.3 s. After the loop all children are destroyed, and with
    /// state 1 and NewYDLevel 13 the board is rebuilt via ChuShiHuaYouXi.
    /// </summary>
    IEnumerator OnDrawImageLever(Grid.positionMoveLeverOrStart ls)
    {
        ItemData t;
        for (int i = 0; i < gridXnodeNum; i++)
        {
            for (int j = 0; j < gridYnodeNum; j++)
            {
                t = gridNodeList[i, j];
                Image obj = t.item;
                Vector3 objpos = obj.transform.localPosition;
                objpos.y -= ls.x;
                obj.transform.localPosition = objpos;
                objpos.y += ls.y;
                obj.transform.DOLocalMoveY(objpos.y, 0.3f, false);
                yield return new WaitForSeconds(0.1f);
            }
        }
        DestroyAll();
        if (ls.state == 1)
        {
            if (PlayerPrefs.GetInt("NewYDLevel") == 13)
            {
                ChuShiHuaYouXi();
            }
        }
    }
    void InterCallBack()
    {
        Debug.Log("广告");
    }

    void DestroyAll()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child present now is removed. Tiles spawned later by a rebuild coroutine are
        // not affected.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            Destroy(obj);
        }
    }
    /// <summary>
    /// Fills every cell at once with a random 130 × 180 tile and sets its type and level, then
    /// starts a moveDowm tween for each tile. isCanDrag is false only while this synchronous loop
    /// runs.
    /// </summary>
    void OnDrawImage()
    {
        
        _grid.isCanDrag = false;
        if (gridNodeList == null)
        {
            return;
        }
        foreach (ItemData t in gridNodeList)
        {
            //生成图片
            Image obj;
            int AITypeId = Random.Range(0, 3);
            obj = Instantiate(img[AITypeId]);
            obj.gameObject.name = (t._nodeX + t._nodeY).ToString();
            obj.transform.SetParent(transform);
            obj.transform.localPosition = t.worldPos;
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(130, 180);
            obj.transform.localScale = Vector3.one;
            gridNodeList[t._nodeX, t._nodeY].item = obj;
            switch(AITypeId)
            {
                case 1:
                    gridNodeList[t._nodeX, t._nodeY]._AIType = AIType.Gold;
                    break;
                case 0:
                    gridNodeList[t._nodeX, t._nodeY]._AIType = AIType.monster;
                    break;
                case 2:
                    gridNodeList[t._nodeX, t._nodeY]._AIType = AIType.player;
                    break;
                default:
                    break;
            }
            int leve = CommandSerch._CommandSerch.CalculationLevel(gridNodeList[t._nodeX, t._nodeY]._AIType);
            gridNodeList[t._nodeX, t._nodeY].Level = leve;
            if (AiMaxLevel<leve)
            {
                AiMaxLevel = leve;
            }
            obj.transform.Find("num").GetComponent<Text>().text = leve.ToString();
            StartCoroutine("moveDowm", obj);
        }
        _grid.isCanDrag = true;
       
    }
    IEnumerator moveDowm(Image obj)
    {
        
        // Waits one frame, places the tile 10 world units below its position, then tweens it back
        // up over 3 s.
        yield return new WaitForEndOfFrame();
        Vector3 objpos = obj.transform.position;
        objpos.y -= 10;
        obj.transform.position = objpos;
        objpos.y += 10;
        obj.transform.DOMoveY(objpos.y, 3f, false);
        yield return new WaitForSeconds(3);
    }

    public ItemData GetItem(Vector2 position)
    {
        ////算法
        Vector3 dragPos = position;
        // The position is taken relative to the grid centre. With the defaults, (0, 0) gives x =
        // ceil(350 / 140) = 3 and y = ceil(450 / 185) = 3, which is cell [2, 2]. Points on the
        // left or bottom edge give index -1, and points past the far edge give 5; both throw, so
        // callers must pass points strictly inside the grid.
        int x = (int)Mathf.Ceil((dragPos.x + gridWH.x / 2f) / nodeDistanceWidth);
        int y = (int)Mathf.Ceil((dragPos.y + gridWH.y / 2f) / nodeDistanceHeight);
        //返回正确节点
        return gridNodeList[x - 1, y - 1];
    }


    
    public void openURL()
    {
        // Opens the external page after a 0.1 s delay.
        StartCoroutine("openPL");
    }
    IEnumerator openPL()
    {
        yield return new WaitForSeconds(0.1f);
        Application.OpenURL("http://www.taptap.com/app/YOUR_APP_ID");

    }
    public bool isJump = true;
    /// <summary>
    /// On each resume with isJump true, test._test.ShowInterstitial(null) is called. Setting isJump
    /// to false before a pause skips that call for one resume, after which isJump is set back to
    /// true.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (isJump == true)
        {
            if (pause == false)
            {
                test._test.ShowInterstitial(null);

            }
        }
        if (pause == false)
        {
            if (isJump == false)
            {
                isJump = true;
            }
        }
    }


}
