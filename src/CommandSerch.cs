/*
 * Runs the move rules and effects for a 5 by 5 board of three piece kinds: Gold (yellow), player
 * (blue) and monster (red). GetDire turns a swipe into a target cell and direction, which isMove,
 * itemVector and IsCanDestroy then use. Once a move is allowed, Animation slides the piece and
 * showImg copies it into the target cell's data; DestroyObj plays the effects and rewards for the
 * eaten piece, and LevelReload raises the level on a same-kind merge. IsCanTwinke and Twinkle mark
 * the pieces that still have a legal move and end the game when none remain. Grid._grid.isCanDrag
 * is the shared input lock: every reject path and every tween completion here sets it back to
 * true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using TinyTeam.UI;
using DG.Tweening.Core;
using System.Text;
using Language;

/// <summary>
/// Works through the static _CommandSerch instance and the static _LevelData proxy, and reads board
/// state from Grid._grid.
/// </summary>
public class CommandSerch : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. showImg and createItem call UpdateInfo through this static rather than through
    /// this, so only one live instance is expected.
    /// </summary>
    public static CommandSerch _CommandSerch;
    public LevelData ldata;
    /// <summary>
    /// Every level, score, stone and game-over update in this class goes through this proxy. It
    /// must be assigned before any of these methods run.
    /// </summary>
    public static LevelDataProxy _LevelData;
    private static TweenCallback dm;
    private Dictionary<string,GameObject>list = new Dictionary<string, GameObject>();
    /// <summary>
    /// Ten speech-bubble lines that showQP picks by the eaten red piece's level.
    /// </summary>
    private string[] tip = new string[] {"英语是门好学问，要好好学英语，试问英语哪家强？山水庄园大床房。"
        ,"老农民吃炸酱面，小官巨贪", "我一分钱都没花", "说好的床戏", "汤姆丁（丁义珍化名）庆贺自由却沦落洗碗度日（碗洗好了没有？）",
        "从师生到连襟，爱上一对姐妹花","阿庆嫂智斗刁德一", "实力坑发小，强行收红利（40w）","高育良下课，扎心了老铁","一分钱儿歌，荣耀开始的地方"};
    /// <summary>
    /// The ring and bubble from the latest showQP call. They are kept so that stopFade can kill
    /// their fades and return both to the pool early.
    /// </summary>
    private GameObject gbquanquan, gb;
    void Awake()
    {
        _CommandSerch = this;
    }

    /// <summary>
    /// 计算等级
    /// </summary>
    public int CalculationLevel(AIType ai)
    {
        // Gold and player pieces always start at level 1. Only the monster level depends on the
        // current green level, and every result is capped at 10.
        int blevel = 0;
        switch (ai)
        {
            case AIType.Gold:
                {
                    blevel = 1;
                    break;
                }

            case AIType.monster:
                {
                    int monsterLevel = _LevelData._data.NowGreenLevel;
                    // Int Random.Range excludes its upper bound, so this gives 1 to monsterLevel +
                    // 1. For example, with NowGreenLevel 3 the result is 1 to 4; when it is 4, a
                    // roll of 1 or 2 out of 1 to 9 (a 2 in 9 chance) rerolls it to 1 or 2.
                    blevel = UnityEngine.Random.Range(1, monsterLevel + 2);
                    if (blevel > monsterLevel)
                    {
                        if (UnityEngine.Random.Range(1, 10) < 3)
                        {
                            blevel = UnityEngine.Random.Range(1, monsterLevel);
                        }
                    }
                    break;
                }

            case AIType.player:
                {
                    blevel = 1;
                    break;
                }
        }
        // The cap keeps the level inside the ten-entry sprite and tip tables that are indexed by
        // level - 1.
        if (blevel > 10) blevel = 10;
        return blevel;
    }



    /// <summary>
    /// 得到移动方向
    /// </summary>
    public GridPosition GetDire(Vector2 vct, ItemData item)
    {
        // Starts from the item's own cell. If the swipe is exactly diagonal or zero, neither
        // branch runs and dir keeps its default value.
        GridPosition gd = new GridPosition();
        gd.line = item._nodeX;
        gd.row = item._nodeY;
        if (Mathf.Abs(vct.x) > Mathf.Abs(vct.y))
        {
            if (vct.x > 0)
            {
                gd.line = item._nodeX + 1;
                gd.row = item._nodeY;
                gd.dir = gd.line >= 5 ? direction.unknownDir : direction.rightDir;
            }
            else if (vct.x < 0)
            {
                gd.line = item._nodeX - 1;
                gd.row = item._nodeY;
                gd.dir = gd.line <= -1 ? direction.unknownDir : direction.leftDir;
            }
        }
        else if (Mathf.Abs(vct.x) < Mathf.Abs(vct.y))
        {
            if (vct.y > 0)
            {
                gd.line = item._nodeX;
                gd.row = item._nodeY + 1;
                // Positive y (screen up) is upDir; rows grow upward.
                gd.dir = gd.row >= 5 ? direction.unknownDir : direction.upDir;
            }
            else if (vct.y < 0)
            {
                gd.line = item._nodeX;
                gd.row = item._nodeY - 1;
                gd.dir = gd.row <= -1 ? direction.unknownDir : direction.downDir;
            }
        }
        return gd;
    }

    /// <summary>
    /// 判断是否可以移动
    /// </summary>
    public bool isMove(ItemData nowItem, GridPosition item)
    {
        // Returns false only when the given item lies on the board edge opposite the move
        // direction, for example rightDir with _nodeX 0. unknownDir and any other value fall
        // through to true.
        switch (item.dir)
        {
            case direction.rightDir:
                if (nowItem._nodeX <= 0)
                {
                    return false;
                }
                break;
            case direction.leftDir:
                if (nowItem._nodeX >= 4)
                {
                    return false;
                }
                break;
            case direction.upDir:
                if (nowItem._nodeY <= 0)
                {
                    return false;
                }
                break;
            case direction.downDir:
                if (nowItem._nodeY >= 4)
                {
                    return false;
                }
                break;
            default:
                break;
        }
        return true;
    }
    public void DestroyObjItem(GameObject obj)
    {
        Destroy(obj);
    }
    /// <summary>
    /// 消除
    /// </summary>
    public void DestroyObj(ItemData objNow, ItemData obj)
    {
        // obj is the piece being removed and objNow is the piece taking its cell. The level label
        // is cleared first so the dying piece shows no number while its effects play.
        obj.item.transform.Find("num").GetComponent<Text>().text = string.Empty;
        if (obj._AIType == AIType.monster)
        {
            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[0]);
            // Before any effect starts, the red piece's rare level goes into the stored
            // achievement list and its level is reported as dealt with.
            setRare(obj.rareLevel);
            _LevelData.SetDealNowReadLevel(obj.Level);
            //实例化对象为红榜击杀的爆炸动画
            GameObject gb = Instantiate(obj.item.transform.parent.parent.Find("header/GameObjectParticle").gameObject);
            //让特效播放的本来位置不变
            gb.transform.position = obj.item.transform.position;
            //给动画添加播放完后销毁的控件
            gb.AddComponent<ParticleManage>();
            // The burst grows with the red level: level 3 gives 15 particles.
            gb.GetComponent<ParticleSystem>().maxParticles = obj.Level * 5;
            //动画立刻播放
            gb.GetComponent<ParticleSystem>().Play();

            //随机掉落钻石
            GameObject gbmain = GameObject.Find("UIRoot");
            Transform gbmainAnimation = gbmain.transform.Find("NormalRoot/Main(Clone)/GameObjectLS");
            //把实例化的钻石到指定位置
            gbmainAnimation.transform.position = obj.item.transform.position;
            // Stones are the rare level above the base for this level, at four per level. For
            // example, rareLevel 6 at Level 2 gives 6 - 4 = 2 stones, and rareLevel 4 at Level 2
            // gives 0.
            int ls = obj.rareLevel - (obj.Level - 1) * 4;
            // Stones are granted and flown only when there is a mover. With objNow null, the red
            // piece still gets its sound and particles but gives no reward.
            if (objNow != null)
            {
                if (ls > 0)
                    _LevelData.Addthunderstone(ls);

                for (int i = 0; i < ls; i++)
                {
                    // Stones come from the pool keyed "lsPre". Their alpha is reset to 1 below
                    // because each one was faded to 0 before it was returned last time.
                    GameObject gbls = (GameObject)OopPool.Get("lsPre", obj.item.transform.position, Quaternion.identity);
                    gbls.name = "lsPre(Clone)";
                    gbls.transform.SetParent(gbmainAnimation.transform);
                    gbls.transform.localScale = new Vector3(1f, 1f, 1f);
                    gbls.transform.position = obj.item.transform.position;
                    Color temp = gbls.GetComponent<Image>().color;
                    temp.a = 1;
                    gbls.GetComponent<Image>().color = temp;
                    int x = UnityEngine.Random.Range(20, 50);
                    int y = UnityEngine.Random.Range(20, 50);
                    int z = UnityEngine.Random.Range(20, 50);
                    gbls.transform.DOLocalMove(new Vector3(x, y, z), 0.06f);
                    // The float 0.2f, widened to double, is already slightly above the literal
                    // 0.2, so even i = 0 passes this test. Every stone therefore gets a random
                    // delay from 0.1 to 0.2 seconds.
                    float delay = 0.2f + i * Time.deltaTime * 5;
                    if (delay > 0.2)
                    {
                        delay = UnityEngine.Random.Range(0.1f, 0.2f);
                    }
                    DOTween.ToAlpha(() => gbls.GetComponent<Image>().color, c => gbls.GetComponent<Image>().color = c, 0, 0.4f).SetDelay(delay).SetEase(Ease.InExpo);
                    (gbls.transform.DOMove(new Vector3(2.3f, -3.7f, 0), 0.4f).SetDelay(delay).SetEase(Ease.InExpo)).OnComplete(delegate ()
                    {
                        OopPool.Return(gbls);
                    });
                    gbls.transform.SetAsFirstSibling();
                }
            }
        }
        else if (obj._AIType == AIType.Gold && objNow._AIType == AIType.player)
        {
            // Runs only when a blue piece eats a yellow one. The condition reads objNow._AIType,
            // so objNow must not be null on this path.
            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[2]);
            //消除动画
            GameObject gb = GameObject.Find("UIRoot");
            Transform gbmainAnimationLs = gb.transform.Find("NormalRoot/Main(Clone)/GameObjectGlob");
            //把实例化的分数对象移动到指定的位置
            gbmainAnimationLs.transform.position = obj.item.transform.position;
            //实例化分数对象
            int globnum = (int)Mathf.Pow(3, obj.Level);
            // The coin count is 3 to the power of the level, capped at 12. Level 1 gives 3, level
            // 2 gives 9, and level 3 gives 27, which becomes 12.
            if (globnum > 12)
            {
                globnum = 12;
            }
            for (int i = 0; i < globnum; i++)
            {

                GameObject gbls = (GameObject)OopPool.Get("globSP", obj.item.transform.position, Quaternion.identity);
                gbls.name = "globSP(Clone)";
                gbls.transform.SetParent(gbmainAnimationLs.transform);
                gbls.transform.localScale = new Vector3(1f, 1f, 1f);
                gbls.transform.position = obj.item.transform.position;
                Color temp = gbls.GetComponent<Image>().color;
                temp.a = 1;
                gbls.GetComponent<Image>().color = temp;
                int x = UnityEngine.Random.Range(1, 50);
                int y = UnityEngine.Random.Range(1, 50);
                int z = UnityEngine.Random.Range(1, 50);
                gbls.transform.DOLocalMove(new Vector3(x, y, z), 0.06f);
                // Unlike the stone branch, the first coins keep a staggered delay. At a 0.016 s
                // frame, i = 0 gives 0.2 and i = 1 gives 0.28; from i = 2 (0.36) the delay is
                // rerolled to 0.1 to 0.3 seconds.
                float delay = 0.2f + i * Time.deltaTime * 5;
                if (delay > 0.3)
                {
                    delay = UnityEngine.Random.Range(0.1f, 0.3f);
                }
                DOTween.ToAlpha(() => gbls.GetComponent<Image>().color, c => gbls.GetComponent<Image>().color = c, 0, 0.4f).SetDelay(delay).SetEase(Ease.InExpo);
                (gbls.transform.DOMove(new Vector3(0, 4.5f, 0), 0.4f).SetDelay(delay).SetEase(Ease.InExpo)).OnComplete(delegate ()
                {
                    OopPool.Return(gbls);
                });
                gbls.transform.SetAsFirstSibling();
            }
            // Score and the dealt yellow level both rise by the eaten piece's level.
            _LevelData.AddScreors(obj.Level);
            _LevelData.SetDealNowYellowLevel(obj.Level);
        }
        else if (obj._AIType == AIType.Gold && objNow._AIType == AIType.Gold)
        {
            // Two yellows or two blues merging only play a sound here. The level increase for such
            // merges is done by LevelReload.
            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[1]);
        }
        else if (obj._AIType == AIType.player && objNow._AIType == AIType.player)
        {
            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[1]);
        }


        // Every path ends by dismissing any open speech bubble and then destroying the eaten
        // piece's object.
        stopFade();
        Destroy(obj.item.gameObject);
    }

    /// <summary>
    /// 旧的金页掉落闪电特效
    /// </summary>
    public void globFinish(GameObject gb)
    {
        (gb.transform.DOMove(new Vector3(2.6f, 4.6f, 0), 1f).SetDelay(5 + float.Parse(gb.name))).OnComplete(delegate ()
        {
            // The delay comes from the object's name, so the name must parse as a number or
            // float.Parse throws. A name of "3" waits 8 seconds before the 1 second flight.
            Destroy(gb);
        });
    }

    /// <summary>
    /// 旧的红板掉落闪电特效
    /// </summary>
    public void lsFinish(GameObject gb)
    {
        (gb.transform.DOMove(new Vector3(2.6f, 4.2f, 0), 1f).SetDelay(0.2f)).OnComplete(delegate ()
        {

            // Same flight as globFinish, with a fixed 0.2 second delay and a slightly lower
            // target.
            Destroy(gb);
        });
    }




    public void TaskGoTo(ItemData nowobj, ItemData willobj)
    {
        // Tutorial tasks are checked only when the stored NewYDLevel is 13. Otherwise the method
        // returns without any effect.
        if (PlayerPrefs.GetInt("NewYDLevel") != 13)
        {
            return;
        }
        // A missing TaskLevel key reads as 0 and is treated as stage 1.
        int taskLevel = PlayerPrefs.GetInt("TaskLevel") == 0 ? 1 : PlayerPrefs.GetInt("TaskLevel");
        // Each stage waits for one exact merge between nowobj and willobj. On a match it plays the
        // task OK effect and stores the next stage; at stage 9 and above nothing matches.
        switch (taskLevel)
        {
            case 1:
                //理财自游  这一关你要学会如何进行金板进阶、金板合并
                if (nowobj._AIType == AIType.Gold && willobj._AIType == AIType.Gold && willobj.Level == 1 && nowobj.Level == 1)
                {
                    ((PaneTaskForm)TTUIPage.allPages["PaneTaskForm"]).playOk();
                    PlayerPrefs.SetInt("TaskLevel", 2);
                }
                break;
            case 2:
                if (nowobj._AIType == AIType.player && willobj._AIType == AIType.player && willobj.Level == 2 && nowobj.Level == 2)
                {
                    ((PaneTaskForm)TTUIPage.allPages["PaneTaskForm"]).playOk();
                    PlayerPrefs.SetInt("TaskLevel", 3);
                }
                break;
            case 3:
                if (nowobj._AIType == AIType.player && willobj._AIType == AIType.Gold && willobj.Level <= nowobj.Level && willobj.Level == 3)
                {
                    ((PaneTaskForm)TTUIPage.allPages["PaneTaskForm"]).playOk();
                    PlayerPrefs.SetInt("TaskLevel", 4);
                }
                break;
            case 4:
                if (nowobj._AIType == AIType.player && willobj._AIType == AIType.player && willobj.Level == 3 && nowobj.Level == 3)
                {
                    ((PaneTaskForm)TTUIPage.allPages["PaneTaskForm"]).playOk();
                    PlayerPrefs.SetInt("TaskLevel", 5);
                }
                break;
            case 5:
                if (nowobj._AIType == AIType.player && willobj._AIType == AIType.player && willobj.Level == 4 && nowobj.Level == 4)
                {
                    ((PaneTaskForm)TTUIPage.allPages["PaneTaskForm"]).playOk();
                    PlayerPrefs.SetInt("TaskLevel", 6);
                }
                break;
            case 6:
                if (nowobj._AIType == AIType.player && willobj._AIType == AIType.monster && willobj.Level == 5 && nowobj.Level >= 5)
                {
                    ((PaneTaskForm)TTUIPage.allPages["PaneTaskForm"]).playOk();
                    PlayerPrefs.SetInt("TaskLevel", 7);
                }
                break;
            case 7:
                if (nowobj._AIType == AIType.Gold && willobj._AIType == AIType.Gold && willobj.Level == 3 && nowobj.Level == 3)
                {
                    ((PaneTaskForm)TTUIPage.allPages["PaneTaskForm"]).playOk();
                    PlayerPrefs.SetInt("TaskLevel", 8);
                }
                break;
            case 8:
                if (nowobj._AIType == AIType.player && willobj._AIType == AIType.Gold && willobj.Level == 4 && nowobj.Level >= 4)
                {
                    // Stage 8 ends the task chain. It stores stage 9, hides the task panel and
                    // shows the finish page and info form instead of playOk.
                    PlayerPrefs.SetInt("TaskLevel", 9);
                    Grid._grid.hideTaskPanle();
                    TTUIPage.ShowPage<GameNewFinishFrom>();
                    ((PaneInfoForm)TTUIPage.allPages["PaneInfoForm"]).playInfo();
                }
                break;
        }
    }



    public Vector2 itemVector(ItemData nowItem, GridPosition item)
    {
        switch (item.dir)
        {
            case direction.rightDir:
                // Offsets by 150 units against the move direction. This is the spot a piece moving
                // the opposite way comes from or goes to, so rightDir gives x - 150.
                return new Vector2(nowItem.worldPos.x - 150, nowItem.worldPos.y);
            case direction.leftDir:
                return new Vector2(nowItem.worldPos.x + 150, nowItem.worldPos.y);
            case direction.upDir:
                return new Vector2(nowItem.worldPos.x, nowItem.worldPos.y - 150);
            case direction.downDir:
                return new Vector2(nowItem.worldPos.x, nowItem.worldPos.y + 150);
            default:
                break;
        }
        // unknownDir and any unmatched value return the item's own world position.
        return new Vector2(nowItem.worldPos.x, nowItem.worldPos.y);
    }

    /// <summary>
    /// 是否能消除-是否能交换
    /// </summary>
    public bool IsCanDestroy(ItemData WillData, ItemData NowData, GridPosition gd, out string content)
    {
        // Decides by the dragged piece's kind. Every false return plays clip 4, sets content to a
        // message and releases the drag lock, either at once or after waitDrag.
        switch (NowData._AIType)
        {
            case AIType.monster:
                // Red pieces can never be dragged. Messages hold four language variants separated
                // by '|'.
                content = "无法移动红板|Can't move red plate|غير قادر على التحرك لوحة حمراء|無法移動紅板";
                Grid._grid.isCanDrag = true;
                AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[4]);
                return false;
            case AIType.Gold:
                // A yellow piece may only merge with a yellow piece of the same level.
                if (WillData._AIType != AIType.Gold || WillData.Level != NowData.Level)
                {
                    AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[4]);
                    Grid._grid.isCanDrag = true;
                    content = "匹配相同级别的黄板|Match same level of yellow board|على نفس المستوى من مطابقة لوحة صفراء|匹配相同級別的黃板";
                    return false;
                }
                break;
            case AIType.player:
                // A blue piece is refused when the target level is higher, or when the target is
                // blue at a different level. Yellow or red targets at an equal or lower level
                // pass.
                if ((WillData.Level > NowData.Level) || (WillData._AIType == AIType.player && WillData.Level != NowData.Level))
                {
                    if (WillData.Level > NowData.Level)
                    {
                        content = "蓝板级别不够|Blueboard level is not enough|مستوى مجلس الإدارة الزرقاء ليست كافية|藍板級別不夠";
                    }
                    else
                    {
                        content = "匹配相同等级的蓝板|Match same level of blue board|تتطابق مع نفس المستوى من لوحة زرقاء|匹配相同等級的藍板";
                    }
                    float x = NowData.item.transform.position.x;
                    float y = NowData.item.transform.position.y;
                    // From() tweens from the offset position back to the current one, so the
                    // refused piece makes a 0.3 unit nudge in the swipe direction over 0.2 s.
                    switch (gd.dir)
                    {
                        case direction.downDir:
                            // waitDrag releases dragging after 0.4 s, which outlasts the 0.2 s
                            // nudge.
                            StartCoroutine("waitDrag");
                            NowData.item.transform.DOMoveY(y - 0.3f, 0.2f).From();
                            break;
                        case direction.upDir:
                            StartCoroutine("waitDrag");
                            NowData.item.transform.DOMoveY(y + 0.3f, 0.2f).From();
                            break;
                        case direction.rightDir:
                            NowData.item.transform.DOMoveX(x + 0.3f, 0.2f).From();
                            StartCoroutine("waitDrag");
                            break;
                        case direction.leftDir:
                            StartCoroutine("waitDrag");
                            NowData.item.transform.DOMoveX(x - 0.3f, 0.2f).From();
                            break;
                        default:
                            break;
                    }
                    AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[4]);
                    return false;
                }
                break;
            default:
                content = "没有任何操作";
                return true;
        }
        // Reached after the yellow or blue checks pass: the move is allowed and there is no
        // message.
        content = string.Empty;
        return true;
    }

    private void Finish(ItemData idata)
    {
    }
    IEnumerator waitDrag()
    {
        // Keeps input locked until the refusal nudge has finished.
        yield return new WaitForSeconds(0.4f);
        Grid._grid.isCanDrag = true;
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void LevelReload(ItemData now, ItemData will)
    {
        // Only same-kind merges change anything. The mover's level rises by one, capped at 10, and
        // is saved as the new maximum for yellow or blue; red pairs only get the increase.
        if (now._AIType == will._AIType)
        {
            now.Level++;
            if (now.Level > 10)
            {
                now.Level = 10;
            }
            if (now._AIType == AIType.Gold)
            {
                _LevelData.SaveDoNowMaxYellowLevel(now.Level);
            }
            else if (now._AIType == AIType.player)
            {
                _LevelData.SaveDoNowMaxGreenLevel(now.Level);
            }
            else if (now._AIType != will._AIType)
            {
                UpdateDealInfo(will);
            }
        }
    }

    //动画图片
    public void Animation(ItemData now, ItemData target)
    {
        // Slides the mover onto the target in 0.1 s. showImg then copies the mover into the target
        // cell's data, so everything below reads the target as it was before the move.
        now.item.transform.DOMove(target.item.transform.position, 0.1f).OnComplete(() => showImg(now, target));
        // The scale and icon effects run once per drag. Clearing isDragNow here stops a second
        // call from repeating them.
        if (!now.isDragNow) return;
        now.isDragNow = false;
        // This is the eaten piece's old level, because showImg has not run yet. It sets how large
        // the pop grows: from scaleBase up to at most 8.
        int level = target.Level;
        float temp = ProjectConsts.scaleBase + level * ProjectConsts.scaleAdd;
        temp = Mathf.Clamp(temp, ProjectConsts.scaleBase, 8f);
        Vector3 v3Base = new Vector3(temp, temp, temp);
        switch (target._AIType)
        {
            case AIType.Gold:
                // The scale steps are chained by delays instead of a sequence: grow, then shrink
                // to 0.8, then settle at 1. The last step's OnComplete unlocks dragging and saves
                // the board.
                now.item.transform.DOScale(v3Base, ProjectConsts.scaleBigTime).SetDelay(0.1f);
                if (now._AIType == AIType.Gold)
                {
                    now.item.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime).SetDelay(ProjectConsts.scaleBigTime + 0.1f);
                    now.item.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.scaleSmallTime).OnComplete(() => waitDragT());
                    ChangeIcon(now, true, temp);
                }
                else
                {
                    // A blue piece eating a yellow one holds for an extra stopTime and spins 360
                    // degrees instead of changing its icon.
                    now.item.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime).SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.stopTime);
                    now.item.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.stopTime + ProjectConsts.scaleSmallTime).OnComplete(() => waitDragT());
                    now.item.transform.DORotate(new Vector3(0, 0, 360), ProjectConsts.scaleBigTime - 0.1f, RotateMode.FastBeyond360).SetDelay(0.1f);
                }

                break;
            case AIType.monster:
                // Eating a red piece squashes to 0.2, overshoots to 1.2 and settles at 1, again
                // ending in waitDragT.
                now.item.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), ProjectConsts.eatRedSmallTime).SetDelay(0.1f);
                now.item.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), ProjectConsts.eatRedBigTime).SetDelay(ProjectConsts.eatRedSmallTime + 0.1f);
                now.item.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(ProjectConsts.eatRedSmallTime + 0.1f + ProjectConsts.eatRedBigTime).OnComplete(() => waitDragT());
                // The bubble lines in tip are Chinese, so the bubble is shown only when the active
                // language name is "Chinese".
                if (Language.LanguageService.Instance.Language.Name == "Chinese")
                {
                    showQP(target);
                }
                break;
            case AIType.player:
                now.item.transform.DOScale(v3Base, ProjectConsts.scaleBigTime).SetDelay(0.1f);
                now.item.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime).SetDelay(ProjectConsts.scaleBigTime + 0.1f);
                now.item.transform.DOScale(UnityEngine.Vector3.one, 0.04f).SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.scaleSmallTime).OnComplete(() => waitDragT());
                ChangeIcon(now, true, temp);
                break;
            default:
                break;
        }

    }


    private bool isShow;
    public void showQP(ItemData it)
    {
        // Places a bubble up and to the right of the eaten piece plus a ring between them, both
        // under PopupRoot. Both fade out after 4 s.
        Transform tf = it.item.transform;
        isShow = true;
        Vector3 gbv = tf.position;
        Debug.Log(gbv);
        gbv.x += 1;
        // The x position is clamped so the bubble stays between -1 and 1.4 in world x.
        gbv.x = Mathf.Clamp(gbv.x, -1f, 1.4f);
        gbv.y += 1.2f;

        gb = (GameObject)OopPool.Get("Imageqipao", gbv, Quaternion.identity);
        // tip has ten entries, one per level from 1 to 10, so level n reads tip[n - 1].
        gb.transform.Find("Text").GetComponent<Text>().text = tip[it.Level - 1];
        gb.GetComponent<RectTransform>().SetAsLastSibling();//添加显示泡泡

        gb.GetComponent<CanvasGroup>().alpha = 1f;
        gb.name = "Imageqipao(Clone)";
        var obj = GameObject.Find("UIRoot");
        var main = obj.transform.Find("PopupRoot");
        gb.transform.SetParent(main);
        gb.transform.localScale = UnityEngine.Vector3.one;
        Vector3 gbve = tf.position;
        // The ring sits 40 percent of the way from the piece to the bubble. A piece at (0, 0) puts
        // the bubble at (1, 1.2) and the ring at (0.4, 0.48).
        gbve.x += (gbv.x - gbve.x) / 2.5f;
        gbve.y += (gbv.y - gbve.y) / 2.5f;
        gbquanquan = (GameObject)OopPool.Get("quanquan", gbve, Quaternion.identity);
        gbquanquan.GetComponent<RectTransform>().SetAsLastSibling();
        Color temp = gbquanquan.GetComponent<Image>().color;
        temp.a = 1;
        gbquanquan.GetComponent<Image>().color = temp;
        gbquanquan.transform.SetParent(main);
        gbquanquan.transform.localScale = UnityEngine.Vector3.one;
        // The fades return the objects of this bubble, and the bubble's own fade ends its showing.
        GameObject qq = gbquanquan, qp = gb;
        gbquanquan.GetComponent<Image>().DOFade(0, 0.5f).SetDelay(4f).
            OnComplete(delegate () { OopPool.Return(qq); });
        gb.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetDelay(4f).
            OnComplete(delegate () { isShow = false; OopPool.Return(qp); });
    }


    private void stopFade()
    {
        // Only acts while a bubble is showing. It kills both pending fades so their OnComplete
        // callbacks cannot return the objects a second time, then returns them at once.
        if (isShow)
        {
            isShow = false;
            gbquanquan.GetComponent<Image>().DOKill();
            gb.GetComponent<CanvasGroup>().DOKill();
            OopPool.Return(gbquanquan);
            OopPool.Return(gb);
        }
    }

    void waitDragT()
    {
        // Shared end point of the move animations: it re-enables dragging and saves the board
        // levels.
        Grid._grid.isCanDrag = true;
        Grid._grid.saveLevels();
    }

    public void ChangeIcon(ItemData data, bool isEffect = false, float popScale = 0)
    {
        // popScale is clamped to 1.4 through 2, so the default 0 becomes 1.4. It sets the size the
        // icon pops in from.
        popScale = Mathf.Clamp(popScale, 1.4f, 2);
        Vector3 temp = new Vector3(popScale, popScale, popScale);
        Image img = data.item.transform.Find("icon").GetComponent<Image>();
        switch (data._AIType)
        {
            case AIType.Gold:
                _LevelData.SetNowYellowLevel(data.Level);
                int yellowLevel = data.Level;
                if (yellowLevel > 10)
                    yellowLevel = 10;
                img.sprite = Grid._grid.yellowimg[yellowLevel - 1].sprite;
                break;
            case AIType.monster:
                _LevelData.SetNowRedLevel(data.Level);
                // A red icon shows a badge with the rare stone count when it is above zero, using
                // the same formula as DestroyObj.
                int ls = data.rareLevel - (data.Level - 1) * 4;
                if (ls > 0)
                {
                    img.gameObject.transform.Find("Image").gameObject.SetActive(true);
                    img.gameObject.transform.Find("Image/Text").GetComponent<Text>().text = ls.ToString();
                }
                // Red sprites are taken at every fourth index: level 1 reads redimg[0] and level 3
                // reads redimg[8].
                img.sprite = Grid._grid.redimg[((data.Level - 1) * 4)].sprite;
                break;
            case AIType.player:
                _LevelData.SetNowGreenLevel(data.Level);
                int greenLevel = data.Level;
                if (greenLevel > 10)
                    greenLevel = 10;
                img.sprite = Grid._grid.greenimg[greenLevel - 1].sprite;
                break;
            default:
                break;
        }

        if (isEffect)
        {
            // The effect spins the icon twice about Y and, through From(), scales it down from
            // popScale to its current size.
            img.transform.DORotate(new Vector3(0, 720, 0), 0.3f, RotateMode.FastBeyond360).SetDelay(0.1f);
            img.transform.DOScale(temp, 0.3f).From().SetDelay(0.1f);
        }
    }
    public void showImg(ItemData now, ItemData target)
    {
        // Moves the dragged piece's identity into the target cell's data. After this, the target
        // cell owns the moved GameObject and its level, kind, rarity and flags.
        now.isDragNow = false;
        target.item = now.item;
        target.Level = now.Level;
        target._AIType = now._AIType;
        target.isTwinkle = now.isTwinkle;
        target.isDragNow = false;
        target.iconStr = now.iconStr;
        target.rareLevel = now.rareLevel;
        // The stone badge is hidden only when the stone count is exactly zero.
        int ls = target.rareLevel - (target.Level - 1) * 4;
        if (ls == 0)
        {
            target.item.transform.Find("Image").gameObject.SetActive(false);
        }
        target.item.transform.Find("num").GetComponent<Text>().text = target.Level.ToString();
        // Reports the new occupant's level to the level data for its kind.
        _CommandSerch.UpdateInfo(target);
    }

    public void Twinkle()
    {
        // Runs only when the stored NewYDLevel is 13.
        if (PlayerPrefs.GetInt("NewYDLevel") != 13)
        {
            return;
        }
        Debug.Log("1111111111");
        ItemData[,] gridNodeList = Grid._grid.gridNodeList;
        if (gridNodeList == null) return;
        Debug.Log("1212121212112");
        bool isCanTwinke = false;
        // Rechecks every cell, which refreshes its isTwinkle flag, and raises AiMaxLevel to the
        // highest level on the board.
        foreach (ItemData item in gridNodeList)
        {
            IsCanTwinke(item, false);
            if (Grid._grid.AiMaxLevel < item.Level)
            {
                Grid._grid.AiMaxLevel = item.Level;
            }
            if (item.isTwinkle)
            {
                isCanTwinke = true;
            }
        }

        // If no cell is flagged after the full pass, no legal move remains. The game saves the
        // minimum score and shows game over.
        if (!isCanTwinke)
        {

            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[6]);
            _LevelData.SaveMinScreors();
            _LevelData.ShowGameOver(false);
        }
    }

    /// <summary>
    /// 判断是否能闪烁
    /// </summary>
    public void IsCanTwinke(ItemData NowData, bool isOptimization)
    {
        // Clears this piece's flag, then tests its right, left, +y and -y neighbours in that
        // order. The first two entries of line are horizontal and the last two are vertical.
        NowData.isTwinkle = false;
        bool iscan = false;
        int[] line = { 1, -1, 1, -1 };
        ItemData[,] gridNodeList = Grid._grid.gridNodeList;
        int index = 0;
        foreach (int i in line)
        {
            //左右判断
            ItemData willNowDataObj;
            if (index < 2)
            {
                index++;
                // Neighbours off the 0 to 4 board are skipped.
                if (NowData._nodeX == 0 && i < 0)
                {
                    continue;
                }
                if (NowData._nodeX == 4 && i > 0)
                {
                    continue;
                }
                willNowDataObj = gridNodeList[NowData._nodeX + i, NowData._nodeY];
            }
            else
            {
                index++;
                //上下判断
                if (NowData._nodeY == 0 && i < 0)
                {
                    continue;
                }

                if (NowData._nodeY == 4 && i > 0)
                {
                    continue;
                }
                willNowDataObj = gridNodeList[NowData._nodeX, NowData._nodeY + i];
            }

            // Without optimisation, the scan stops as soon as this piece and the neighbour are
            // both flagged. This piece can only be flagged by showTwinke earlier in this same
            // call.
            if (!isOptimization && willNowDataObj.isTwinkle && NowData.isTwinkle)
            {
                return;
            }
            else
            {
                switch (NowData._AIType)
                {
                    case AIType.monster:
                        // A red piece counts as movable when a blue neighbour has an equal or
                        // higher level.
                        if ((willNowDataObj._AIType == AIType.player && willNowDataObj.Level >= NowData.Level))
                        {
                            iscan = true;
                            showTwinke(willNowDataObj, NowData);
                        }
                        break;
                    case AIType.Gold:
                        // A yellow piece matches a yellow neighbour of the same level, or a blue
                        // neighbour at its level or above.
                        if ((willNowDataObj._AIType == AIType.Gold && willNowDataObj.Level == NowData.Level) || (willNowDataObj._AIType == AIType.player && willNowDataObj.Level >= NowData.Level))
                        {
                            iscan = true;
                            showTwinke(willNowDataObj, NowData);
                        }
                        break;
                    case AIType.player:
                        // A blue piece matches a non-blue neighbour at its level or below, or a
                        // blue neighbour of the same level, which mirrors IsCanDestroy.
                        if ((willNowDataObj.Level <= NowData.Level && willNowDataObj._AIType != AIType.player) || (willNowDataObj.Level == NowData.Level && willNowDataObj._AIType == AIType.player))
                        {
                            iscan = true;
                            showTwinke(willNowDataObj, NowData);
                        }
                        break;
                }
            }
        }
        // With no match, the piece's highlight colour is reset if it has a TwinkeDo.
        if (!iscan)
        {
            if (!NowData.item.GetComponent<TwinkeDo>()) return;
            NowData.item.GetComponent<TwinkeDo>().ReloadColor();
            NowData.isTwinkle = false;
        }

    }

    void showTwinke(ItemData WillData, ItemData NowData)
    {
        // Red pieces are never flagged or highlighted. A red piece next to a strong enough blue
        // one only marks the blue piece.
        if (WillData != null && WillData._AIType != AIType.monster)
        {
            if (WillData.item.GetComponent<TwinkeDo>()==null)
            {
                WillData.item.gameObject.AddComponent<TwinkeDo>();
            }
            WillData.item.GetComponent<TwinkeDo>().isTwinke = true;
            WillData.isTwinkle = true;
        }
        if (NowData != null && NowData._AIType != AIType.monster)
        {
            if (NowData.item.GetComponent<TwinkeDo>()==null)
            {
                NowData.item.gameObject.AddComponent<TwinkeDo>();
            }
            NowData.item.GetComponent<TwinkeDo>().isTwinke = true;
            NowData.isTwinkle = true;
        }
    }

    public void UpdateInfo(ItemData idata)
    {
        // Reports a piece's current level to the level data for its kind. Other kinds are ignored.
        switch (idata._AIType)
        {
            case AIType.Gold:
                {
                    _LevelData.SetNowYellowLevel(idata.Level);
                    break;
                }

            case AIType.monster:
                {
                    _LevelData.SetNowRedLevel(idata.Level);
                    break;
                }
            case AIType.player:
                {
                    _LevelData.SetNowGreenLevel(idata.Level);
                    break;
                }

            default:
                break;
        }

    }
    public void UpdateDealInfo(ItemData idata)
    {
        // Records a dealt level for yellow and red pieces only; blue pieces are ignored.
        switch (idata._AIType)
        {
            case AIType.Gold:
                {
                    _LevelData.SetDealNowYellowLevel(idata.Level);
                    break;
                }

            case AIType.monster:
                {
                    _LevelData.SetDealNowReadLevel(idata.Level);
                    break;
                }
            default:
                break;
        }

    }
    public void createItem(ItemData temp)
    {
        // Spawns a fresh level 1 yellow piece at temp's cell and replaces that cell's entry in
        // gridNodeList.
        ItemData idata = new ItemData();
        Image bgObj = Instantiate(Grid._grid.img[(int)AIType.Gold]);
        Color bgObjColorA = bgObj.color;
        bgObjColorA.a = 0;
        bgObj.color = bgObjColorA;
        // The name is the sum of the coordinates, so cells (1, 2) and (2, 1) both give "3".
        bgObj.gameObject.name = (temp._nodeX + temp._nodeY).ToString();
        bgObj.transform.SetParent(Grid._grid.transform);
        bgObj.transform.localPosition = temp.worldPos;
        bgObj.GetComponent<RectTransform>().sizeDelta = new Vector2(115, 165);
        bgObj.transform.localScale = UnityEngine.Vector3.one;
        idata.item = bgObj;
        idata._nodeX = temp._nodeX;
        idata._nodeY = temp._nodeY;
        idata.worldPos = temp.worldPos;
        idata._AIType = AIType.Gold;
        idata.Level = 1;
        bgObj.transform.Find("num").GetComponent<Text>().text = idata.Level.ToString();

        Grid._grid.gridNodeList[temp._nodeX, temp._nodeY] = idata;
        _CommandSerch.UpdateInfo(idata);
        idata.item.GetComponent<RectTransform>().SetAsFirstSibling();
        (DOTween.ToAlpha(() => idata.item.color, c => idata.item.color = c, 1, 0.2f)).OnComplete(delegate ()
        {
            // The piece fades in from alpha 0 over 0.2 s, and dragging unlocks only when the fade
            // ends.
            Grid._grid.isCanDrag = true;
        });

    }
    public void ChangeIconSimple(Image data, AIType aitype, int level)
    {
        Image img = data;
        // Sets only the sprite, without level data updates or effects. Levels 0 and above 10 are
        // clamped to 1 and 10, so level 0 reads index 0.
        switch (aitype)
        {
            case AIType.Gold:
                int yellowLevel = level;
                if (yellowLevel > 10)
                    yellowLevel = 10;
                if (yellowLevel == 0)
                    yellowLevel = 1;
                img.sprite = Grid._grid.yellowimg[yellowLevel - 1].sprite;
                break;
            case AIType.monster:
                int redLevel = level;
                if (redLevel == 0)
                    redLevel = 1;
                if (redLevel > 10)
                    redLevel = 10;
                // Uses the same every-fourth-index red table as ChangeIcon: level 10 reads
                // redimg[36].
                img.sprite = Grid._grid.redimg[((redLevel - 1) * 4)].sprite;
                break;
            case AIType.player:
                int greenLevel = level;
                if (greenLevel > 10)
                    greenLevel = 10;
                if (greenLevel == 0)
                    greenLevel = 1;
                img.sprite = Grid._grid.greenimg[greenLevel - 1].sprite;
                break;
            default:
                break;
        }
    }

    public void setRare(int level)
    {
        // Adds a level to a '|' separated list stored in PlayerPrefs without duplicates. An empty
        // store becomes "3", "3" plus 5 becomes "3|5", and adding 3 again leaves it unchanged.
        string needSaveStr = level.ToString();

        string achievementStr = PlayerPrefs.GetString("achievementStr");
        // A missing or empty string is written as the level alone, so the list never starts with
        // '|'.
        if (!string.IsNullOrEmpty(achievementStr))
        {
            string[] sArray = achievementStr.Split('|');
            bool isContain = false;
            foreach (string i in sArray)
            {
                if (i == needSaveStr)
                {
                    isContain = true;
                }
            }
            if (!isContain)
            {
                PlayerPrefs.SetString("achievementStr", achievementStr + "|" + needSaveStr);
            }
        }
        else
        {
            PlayerPrefs.SetString("achievementStr", needSaveStr);
        }
    }
}
