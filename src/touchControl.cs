/*
 * Turns a swipe on the grid panel into one board move. StartGame fetches the LevelDataProxy used
 * for title messages. OnBeginDrag, the only input handler with a body, finds the dragged item and
 * its neighbour through Grid and CommandSerch, then shows a localized error or applies the move.
 * MoveItem shifts pieces cell by cell against the drag direction while CommandSerch.isMove allows,
 * and spawns a random new piece at the end of the chain. Awake resets three daily counters in
 * PlayerPrefs when the date changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Language;
using System;
using PureMVC.Patterns;
/// <summary>
/// 点击事件触发执行
/// </summary>
public class touchControl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private LevelDataProxy _LevelData;
    private void Awake()
    {
        //记录每天的数据 过天归零
        int saveDay = PlayerPrefs.GetInt("NowTime");
        // Year and day of the year, so the same day-of-month in a later month is a new day too.
        int todayDay = System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear;
        // On a new day the three counters go back to zero. Example: day 33 of year Y is stored as
        // Y*1000+33.
        if (saveDay != todayDay)
        {
            PlayerPrefs.SetInt("SeeCMCount", 0);
            PlayerPrefs.SetInt("FXCount", 0);
            PlayerPrefs.SetInt("PLCount", 0);
            PlayerPrefs.SetInt("NowTime", todayDay);
        }
    }
    /// <summary>
    /// 游戏正常开始
    /// </summary>
    public void StartGame()
    {
        // Must run before any drag, because _LevelData stays null until then and OnBeginDrag and
        // IsCanDrag both call it.
        _LevelData = Facade.Instance.RetrieveProxy("LevelDataProxy") as LevelDataProxy;
        _LevelData.updateTaskOrInfo();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Once Grid reports the game is over, a swipe only puts the game-over title back.
        if (!Grid._grid.isGame)
        {
            _LevelData.UpdateTitle("游戏结束！");
            return;
        }
        IsCanDrag(eventData);
    }
    
    /// <summary>
    /// 执行移动
    /// </summary>
    /// <param name="eventData"></param>
    private void IsCanDrag(PointerEventData eventData)
    {
        if (eventData.pointerCurrentRaycast.gameObject == null)
        {
            return;
        }
        // isCanDrag is cleared below before the move is checked, and this method never sets it
        // back. While it is false, every swipe returns here.
        if (!Grid._grid.isCanDrag || eventData.pointerCurrentRaycast.gameObject.tag != "item")
        {
            return;
        }
        //获取当前对象的单位向量
        Vector2 _workVec2 = eventData.delta;
        //获取到当前对象
        ItemData nowData = Grid._grid.GetItem(eventData.pointerCurrentRaycast.gameObject.transform.localPosition);
        //把当前移动的提到最顶层
        nowData.item.GetComponent<RectTransform>().SetAsLastSibling();
        nowData.isDragNow = true;
        //判断移动方向
        GridPosition _GridPosition = CommandSerch._CommandSerch.GetDire(_workVec2, nowData);
        // noneDirection (no dominant axis) or unknownDir (off the board) means there is no legal
        // neighbour in the drag direction, so the drag flag is undone.
        if (_GridPosition.dir == direction.noneDirection || _GridPosition.dir == direction.unknownDir)
        {
            //没有可以移动的
            nowData.isDragNow = false;
            return;
        }
        //即将交换的对象
        ItemData willData = Grid._grid.gridNodeList[_GridPosition.line, _GridPosition.row];
        //判断是否可以销毁
        string error = string.Empty;
        //防止第二次反复触发
        Grid._grid.isCanDrag = false;
        // error carries four '|'-separated messages: index 0 Chinese, 1 English, 2 Arabic, 3
        // TraditionalChinese. Any other language name leaves the title unchanged.
        if (!CommandSerch._CommandSerch.IsCanDestroy(willData, nowData, _GridPosition, out error))
        {
            nowData.isDragNow = false;
            string[] errors = error.Split(new char[] { '|' });
            if (LanguageService.Instance.Language.Name == "Arabic")
            {
                _LevelData.UpdateTitle(errors[2]);
            }
            else if (LanguageService.Instance.Language.Name == "Chinese")
            {
                _LevelData.UpdateTitle(errors[0]);
            }
            else if (LanguageService.Instance.Language.Name == "English")
            {
                _LevelData.UpdateTitle(errors[1]);
            }
            else if (LanguageService.Instance.Language.Name == "TraditionalChinese")
            {
                _LevelData.UpdateTitle(errors[3]);
            }
            return;
        }
        //完成任务
        CommandSerch._CommandSerch.TaskGoTo(nowData, willData);
        //可以销毁 销毁之前闪烁
        CommandSerch._CommandSerch.DestroyObj(nowData, willData);
        //修改升级
        CommandSerch._CommandSerch.LevelReload(nowData, willData);
        // Restarts TimeControl's idle clock, so its next Update stops any blinking.
        TimeControl._TimeControl.timeValue = Time.time;
        //移动自己位置
        MoveItem(willData, _GridPosition);
        _LevelData.SetNowRound(1);
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="willItem">即将被替换者</param>
    /// <param name="gd">移动的方向和位置</param>
    public void MoveItem(ItemData willItem, GridPosition gd)
    {
       
        // Each call handles one step. moveItem is the cell at willItem, and willMoveItem is its
        // neighbour one cell back against the drag. Example: a right drag into (3,2) animates
        // (2,2) into (3,2), then recurses with (2,2), then (1,2), until isMove refuses.
        ItemData ghostItem = new ItemData();
        ItemData moveItem = new ItemData();
        ItemData willMoveItem = new ItemData();
        //判断是不是撞到物体 判断方向寻路
        switch (gd.dir)
        {
            case direction.rightDir:
                moveItem = Grid._grid.gridNodeList[willItem._nodeX, willItem._nodeY];
                willMoveItem = Grid._grid.gridNodeList[willItem._nodeX - 1, willItem._nodeY];
                break;
            case direction.leftDir:
                moveItem = Grid._grid.gridNodeList[willItem._nodeX, willItem._nodeY];
                willMoveItem = Grid._grid.gridNodeList[willItem._nodeX + 1, willItem._nodeY];
                break;
            case direction.upDir:
                moveItem = Grid._grid.gridNodeList[willItem._nodeX, willItem._nodeY];
                willMoveItem = Grid._grid.gridNodeList[willItem._nodeX, willItem._nodeY - 1];
                break;
            case direction.downDir:
                moveItem = Grid._grid.gridNodeList[willItem._nodeX, willItem._nodeY];
                willMoveItem = Grid._grid.gridNodeList[willItem._nodeX, willItem._nodeY + 1];
                break;
            default:
                break;
        }
        // ghostItem copies the neighbour's object, world position and coordinates. It becomes the
        // next willItem, or the spot where the new piece spawns.
        ghostItem.item = willMoveItem.item;
        ghostItem.worldPos = willMoveItem.worldPos;
        ghostItem._nodeY = willMoveItem._nodeY;
        ghostItem._nodeX = willMoveItem._nodeX;
        //将即将要被替换的物体替换进去
        //移动动画 实现动画
        CommandSerch._CommandSerch.Animation(willMoveItem, moveItem);
        //判断是否碰撞
        if (CommandSerch._CommandSerch.isMove(ghostItem, gd))
        {
            //移动寻路
            MoveItem(ghostItem, gd);
        }
        else
        {
            //不可以移动 在原地生成新的并且执行移动
            ItemData _AI = new ItemData();
            // The integer Random.Range excludes its upper bound, so AITypeId is 0, 1 or 2 and also
            // indexes Grid img.
            int AITypeId = UnityEngine.Random.Range(0, 3);
            Image workP = Instantiate<Image>(Grid._grid.img[AITypeId]);
            workP.gameObject.name = (ghostItem._nodeX + ghostItem._nodeY).ToString();
            workP.transform.SetParent(Grid._grid.transform);
            // The piece starts at the position from itemVector and is tweened onto the ghost's
            // spot further down.
            workP.transform.localPosition = CommandSerch._CommandSerch.itemVector(ghostItem, gd);
            workP.GetComponent<RectTransform>().sizeDelta = new Vector2(115f, 165f);
            workP.transform.localScale = Vector3.one;
            _AI.item = workP;
            _AI._nodeX = ghostItem._nodeX;
            _AI._nodeY = ghostItem._nodeY;
            _AI.worldPos = ghostItem.worldPos;
            //标记
            switch (AITypeId)
            {
                case 1:
                    _AI._AIType = AIType.Gold;
                    break;
                case 0:
                    _AI._AIType = AIType.monster;
                    break;
                case 2:
                    _AI._AIType = AIType.player;
                    break;
                default:
                    break;
            }
            //计算当前等级 根据等级随机生成概率 
            int level = CommandSerch._CommandSerch.CalculationLevel(_AI._AIType);
            _AI.Level = level;
            //根据当前等级决策概率
            int rareLevel = (level - 1) * 4;
            int ran = UnityEngine.Random.Range(0, 100);
            if (ran < 2.5)
            {
                rareLevel = UnityEngine.Random.Range((level - 1) * 4, level * 4);
            }

            _AI.rareLevel = rareLevel;

            //显示等级内容
            workP.transform.Find("num").GetComponent<Text>().text = level.ToString();
            // AiMaxLevel keeps the highest level spawned, so the title is announced only when a
            // new record level appears.
            if (Grid._grid.AiMaxLevel < level)
            {
                Grid._grid.AiMaxLevel = level;
                if (LanguageService.Instance.Language.Name == "Arabic")
                {
                    _LevelData.UpdateTitle("مستوى " + level + " تظهر لوحة حمراء");
                }
                else if (LanguageService.Instance.Language.Name == "Chinese")
                {
                    _LevelData.UpdateTitle(level + "级红板出现");
                }
                else if (LanguageService.Instance.Language.Name == "English")
                {
                    _LevelData.UpdateTitle(level + "red plate appears");
                }
                else if (LanguageService.Instance.Language.Name == "TraditionalChinese")
                {
                    _LevelData.UpdateTitle(level + "級紅板出現");
                }
            }
        
            // The new piece replaces the ghost's grid entry before ChangeIcon and UpdateInfo read
            // it.
            Grid._grid.gridNodeList[ghostItem._nodeX, ghostItem._nodeY] = _AI;
            CommandSerch._CommandSerch.ChangeIcon(Grid._grid.gridNodeList[ghostItem._nodeX, ghostItem._nodeY]);
            //更新item 内容
            CommandSerch._CommandSerch.UpdateInfo(_AI);
            // Moves to the world position of the neighbour's object over 0.4 seconds. Becoming the
            // first sibling draws it behind the dragged piece, which was raised to last.
            _AI.item.transform.DOMove(ghostItem.item.transform.position, 0.4f);
            _AI.item.GetComponent<RectTransform>().SetAsFirstSibling();
        }
    }
    //延迟拖动
    private void waitDrag(ItemData data)
    {
       
    }

    /// <summary>
    /// Empty, but implementing IDragHandler is what lets the event system choose this object as the
    /// drag target that gets OnBeginDrag.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
       
    }



    public void OnEndDrag(PointerEventData eventData)
    {
      
    }

    public void OnPointerDown(PointerEventData eventData)
    {
      
     
    }

    public void OnPointerUp(PointerEventData eventData)
    {
      
      
    }
}
