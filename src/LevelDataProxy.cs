/*
 * Keeps one shared LevelData for the game, loaded from PlayerPrefs when the proxy is built, and
 * broadcasts it to PureMVC observers whenever values change. Current-run values (score, round,
 * per-color levels) are raised by AddScreors and the Set* methods. Best-ever values are raised in
 * memory by the Get* methods and written to PlayerPrefs only by the matching Save* methods, so
 * each Get must run before its Save, as RTRecord does. reload clears the current-run values in
 * memory and in PlayerPrefs but keeps the best-ever records.
 */
using DG.Tweening;
using PureMVC.Patterns;
using TinyTeam.UI;
using UnityEngine;

public class LevelDataProxy : Proxy
{
    /// <summary>
    /// Hides the inherited NAME and is handed to the base constructor, so this proxy is registered
    /// and looked up under this string.
    /// </summary>
    new public const string NAME = "LevelDataProxy";
    /// <summary>
    /// Every notification this class sends carries this same instance, so observers read live
    /// values rather than a snapshot.
    /// </summary>
    public LevelData _data;


    private float time;
    public LevelDataProxy() : base(NAME)
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so on a first run every
        // loaded value starts at 0.
        _data = new LevelData();
        _data.HightScreors = PlayerPrefs.GetInt("HightScreors");//历史分數
        _data.TaskLevel = PlayerPrefs.GetInt("TaskLevel");//整體遊戲關卡

        _data.DealYellowMaxLevel = PlayerPrefs.GetInt("DealYellowMaxLevel");//最高 劵黄
        _data.DeakRedMaxLeve = PlayerPrefs.GetInt("DeakRedMaxLeve");//最高 劵红
        _data.MaxYellowLevel = PlayerPrefs.GetInt("MaxYellowLevel");//最高 惊叹黄
        _data.FindRedMaxLeve = PlayerPrefs.GetInt("FindRedMaxLeve");//最高 寻找红
        _data.MaxGreenLevel = PlayerPrefs.GetInt("MaxGreenLevel");//最高 坚持绿
        _data.MaxRound = PlayerPrefs.GetInt("MaxRound");//最高 场次
        _data.AllScreors = PlayerPrefs.GetInt("AllScreors");//总分数
        _data.MinScreors = PlayerPrefs.GetInt("MinScreors");
        _data.DoNowMaxYellowLevel = PlayerPrefs.GetInt("DoNowMaxYellowLevel");
        _data.DoNowMaxGreenLevel = PlayerPrefs.GetInt("DoNowMaxGreenLevel");
        _data.ThunderstoneNum = PlayerPrefs.GetInt("ThunderstoneNum");//雷火石数量
        _data.ResurrectionNum = PlayerPrefs.GetInt("ResurrectionNum");//复活次数
        _data.IsPlayCM = PlayerPrefs.GetInt("IsPlayCM");//判断是不是复活界面

        _data.NowYellowLevel = PlayerPrefs.GetInt("NowYellowLevel");//现在惊叹黄关卡
        _data.NowGreenLevel = PlayerPrefs.GetInt("NowGreenLevel");//现在坚持绿关卡
        _data.NowRound = PlayerPrefs.GetInt("NowRound");//现在场次
        _data.Screors = PlayerPrefs.GetInt("Screors");//現在分數
        _data.DealYellowNowMaxLevel = PlayerPrefs.GetInt("DealYellowNowMaxLevel");//劵黄 现在最高
        _data.DealYellowNowLevel = PlayerPrefs.GetInt("DealYellowNowLevel");//劵黄 现在
        _data.DeakRedNowLeve = PlayerPrefs.GetInt("DeakRedNowLeve");//劵红
    }

    public void AddScreors(int Level)
    {
        // Each call adds 3 to the power Level: Level 0 adds 1, Level 2 adds 9, Level 4 adds 81.
        // Mathf.Pow yields a float, which the int cast truncates.
        _data.Screors = _data.Screors + (int)Mathf.Pow(3,Level);
        // GetHightScreors must run first: it lifts HightScreors in memory, and SaveHightScreors
        // then writes it only if it beats the stored best.
        GetHightScreors();
        SaveHightScreors();
        // Only the points of this call are added to the lifetime total.
        SaveAllScreors((int)Mathf.Pow(3, Level));
        SendNotification(ProjectConsts.Msg_UpdateInfo, _data);
    }

    public void HandleScoreReported(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
    }

    public void SetNowRedLevel(int level)
    {
        // Unlike the yellow and green setters, the current red level is taken as given even when
        // it is lower than before.
        _data.NowRedLeve = level;
        // The field is raised first, so PlayerPrefs keeps the new maximum.
        if (_data.NowRedLeve> _data.NowMaxRedLeve)
        {
            _data.NowMaxRedLeve = _data.NowRedLeve;
            PlayerPrefs.SetInt("NowMaxRedLeve", _data.NowMaxRedLeve);
            // Folds the new run maximum into FindRedMaxLeve in memory; it reaches PlayerPrefs only
            // when SaveFindRedMaxLeve runs, as in RTRecord.
            GetFindRedMaxLeve();
        }

        // Sent whether or not the maximum changed, so observers are told on every call.
        SendNotification("Msg_UpdateNowMaxRedLevel",_data);
    }

    public void SetNowYellowLevel(int level)
    {
        // The level only moves up: with NowYellowLevel at 5, a call with 3 leaves it at 5, yet the
        // notification below is still sent.
        if(level >_data.NowYellowLevel)
        {
            _data.NowYellowLevel = level;
            PlayerPrefs.SetInt("NowYellowLevel", _data.NowYellowLevel);
        }

        SendNotification("Msg_UpdateNowYellowLevel", _data);
    }

    public void SetNowGreenLevel(int level)
    {
        if (level > _data.NowGreenLevel)
        {
            _data.NowGreenLevel = level;
            PlayerPrefs.SetInt("NowGreenLevel", _data.NowGreenLevel);
        }

        SendNotification("Msg_UpdateNowGreenLevel", _data);
    }

    public void SetDealNowReadLevel(int level)
    {
        if (level > _data.DeakRedNowLeve)
        {
            _data.DeakRedNowLeve = level;
            PlayerPrefs.SetInt("DeakRedNowLeve", _data.DeakRedNowLeve);
        }
        SendNotification("Msg_UpdateDeakRedNowLeve", _data);
    }

    public void SetDealNowYellowLevel(int level)
    {
        if (level > _data.DealYellowNowLevel)
        {
            _data.DealYellowNowLevel = level;

            // The run maximum follows the current level upward and is saved at once; reload is
            // what sets it back to 0.
            if (_data.DealYellowNowLevel > _data.DealYellowNowMaxLevel)
            {
                _data.DealYellowNowMaxLevel = _data.DealYellowNowLevel;
                PlayerPrefs.SetInt("DealYellowNowMaxLevel", _data.DealYellowNowMaxLevel);
            }
            // Compares against the stored value rather than the field, so PlayerPrefs is written
            // only when it holds less; stored 4 and level 6 writes 6.
            if (_data.DealYellowNowLevel > PlayerPrefs.GetInt("DealYellowNowLevel"))
            {
                PlayerPrefs.SetInt("DealYellowNowLevel", _data.DealYellowNowLevel);
            }
        }
        SendNotification("Msg_DealYellowNowMaxLevel", _data);
    }

    public void Addthunderstone(int num)
    {
        // The field is already updated when the notification goes out, so observers see the new
        // count before it is written to PlayerPrefs.
        _data.ThunderstoneNum += num;
        SendNotification("Msg_UpdateInfo", _data);
        PlayerPrefs.SetInt("ThunderstoneNum", _data.ThunderstoneNum);
    }

    public int Getthunderstone()
    {
        return _data.ThunderstoneNum;
    }

    public void ShowGameOver(bool isGiveUp =false)
    {
        // The count comes from PlayerPrefs, not from _data, so only the saved value decides the
        // branch.
        int resurrectionNum = PlayerPrefs.GetInt("ResurrectionNum");//復活次數
        // Only exactly 3 leads to the settlement page; any other count shows GameOverHightFrom.
        if (resurrectionNum == 3)
        {
            // The interstitial call gets a callback that opens the settlement page.
            test._test.ShowInterstitial(()=> TTUIPage.ShowPage<GameOverSettlementForm>());
            time = Time.time;
            // Independently of that callback, the settlement page is also requested after a
            // 2-second DOTween delay.
            DOVirtual.DelayedCall(2f, () => TTUIPage.ShowPage<GameOverSettlementForm>());
        }
        else
        {
            TTUIPage.ShowPage<GameOverHightFrom>();
        }
    }

    public void SetNowRound(int round)
    {
        // Adds one per call in memory only; GetMaxRound and SaveMaxRound carry it into the
        // best-round record.
        _data.NowRound++;
        SendNotification("Msg_UpdateInfo", _data);
    }

    public int GetHightScreors()
    {
        // Compares against the stored best, not the field: with 50 stored, a score of 80 sets
        // HightScreors to 80, while a score of 30 leaves the field as it was.
        if (_data.Screors > PlayerPrefs.GetInt("HightScreors"))
        {
            _data.HightScreors = _data.Screors;
        }
        return _data.HightScreors;
    }

    public void SaveHightScreors()
    {
        // Writes only when the field beats the stored value, so the saved best never goes down
        // through this method.
        if (_data.HightScreors > PlayerPrefs.GetInt("HightScreors"))                  {
            PlayerPrefs.SetInt("HightScreors", _data.HightScreors);
        }
    }

    void SaveAllScreors(int Screors)
    {
        // Receives only the points just earned and saves the running total immediately.
        _data.AllScreors += Screors;
        PlayerPrefs.SetInt("AllScreors", _data.AllScreors);
    }

    public int GetAllScreors()
    {
        return PlayerPrefs.GetInt("AllScreors");
    }

    public void SaveMinScreors()
    {
        // The field takes the current score on every call, while the stored minimum only goes
        // down.
        _data.MinScreors = _data.Screors;
        // A stored 0 counts as no record, so the first call always writes: with 0 stored, scores
        // 40, 25 and 60 in turn leave 40, then 25, then 25.
        if (_data.MinScreors < PlayerPrefs.GetInt("MinScreors") || PlayerPrefs.GetInt("MinScreors") == 0)
        {
            PlayerPrefs.SetInt("MinScreors", _data.MinScreors);
        }
  
    }

    public int GetDealHightRedLevel()
    {
        if(_data.DeakRedNowLeve> _data.DeakRedMaxLeve)
        {
            _data.DeakRedMaxLeve = _data.DeakRedNowLeve;
        }
        return _data.DeakRedMaxLeve;
    }

    public void SaveDealHigthRedLevel()
    {
        if (_data.DeakRedMaxLeve> PlayerPrefs.GetInt("DeakRedMaxLeve"))
        {
            PlayerPrefs.SetInt("DeakRedMaxLeve", _data.DeakRedMaxLeve);
        }
    }

    public int GetFindRedMaxLeve()
    {
        if (_data.NowMaxRedLeve > _data.FindRedMaxLeve)
        {
            _data.FindRedMaxLeve = _data.NowMaxRedLeve;
        }
        return _data.FindRedMaxLeve;
    }

    public void SaveFindRedMaxLeve()
    {
        if (_data.FindRedMaxLeve > PlayerPrefs.GetInt("FindRedMaxLeve"))
        {
            PlayerPrefs.SetInt("FindRedMaxLeve", _data.FindRedMaxLeve);
        }
    }


    public int GetDealHightYellowLevel()
    {
        if (_data.DealYellowNowLevel> _data.DealYellowMaxLevel)
        {
            _data.DealYellowMaxLevel = _data.DealYellowNowLevel;
        }
        return _data.DealYellowMaxLevel;
    }

    public void SaveDealHigthYellowLevel()
    {
        if (_data.DealYellowMaxLevel > PlayerPrefs.GetInt("DealYellowMaxLevel"))
        {
            PlayerPrefs.SetInt("DealYellowMaxLevel", _data.DealYellowMaxLevel);
        }
    }

    /// <summary>
    /// This and the remaining Get/Save pairs share one pattern: Get lifts the best value in memory
    /// from the current one, and Save writes it only if it exceeds what PlayerPrefs holds.
    /// </summary>
    public int GetMaxYellowLevel()
    {
        if(_data.NowYellowLevel> _data.MaxYellowLevel)
        {
            _data.MaxYellowLevel = _data.NowYellowLevel;
        }
        return _data.MaxYellowLevel;
    }

    public void SaveMaxYellowLevel()
    {
        if (_data.MaxYellowLevel > PlayerPrefs.GetInt("MaxYellowLevel"))
        {
            PlayerPrefs.SetInt("MaxYellowLevel", _data.MaxYellowLevel);
        }
    }

    public int GetMaxGreenLevel()
    {
        if(_data.NowGreenLevel >_data.MaxGreenLevel)
        {
            _data.MaxGreenLevel = _data.NowGreenLevel;
        }
        return _data.MaxGreenLevel;
    }

    public void SaveMaxGreenLevel()
    {
        if (_data.MaxGreenLevel > PlayerPrefs.GetInt("MaxGreenLevel"))
        {
            PlayerPrefs.SetInt("MaxGreenLevel", _data.MaxGreenLevel);
        }
    }

    public int GetMaxRound()
    {
        if(_data.NowRound >_data.MaxRound)
        {
            _data.MaxRound = _data.NowRound;
        }
        return _data.MaxRound;
    }

    public void SaveMaxRound()
    {
        if (_data.MaxRound > PlayerPrefs.GetInt("MaxRound"))
        {
            PlayerPrefs.SetInt("MaxRound", _data.MaxRound);
        }
    }

    public void UpdateTitle(string str)
    {
        // The title is stored even when null or empty, but observers are told only about a
        // non-empty one.
        _data.Title = str;
        if (!string.IsNullOrEmpty(str))
        {
            SendNotification("Msg_UpdateTitle", _data);
        }
    }

    public void UpdateTask(taskList task)
    {
        SendNotification("Msg_UpdateTask", task);
    }

    public void HideTaskOrInfo()
    {
        SendNotification("Msg_HideTaskOrInfo",_data);
    }

    public void reload()
    {
        // Sent before the resets below, so observers that read _data while handling it still see
        // the finished run's values.
        SendNotification("Msg_newReLoad");
        // Only current-run values are zeroed, in memory and in PlayerPrefs so the next constructor
        // load also starts at 0; best-ever records and AllScreors are kept.
        _data.NowRound = 0;
        PlayerPrefs.SetInt("NowRound", 0);

        PlayerPrefs.SetInt("NowMaxRedLeve",0);
        _data.NowMaxRedLeve = 0;
        PlayerPrefs.SetInt("NowGreenLevel", 0);
        _data.NowGreenLevel = 0;
        PlayerPrefs.SetInt("NowYellowLevel", 0);
        _data.NowYellowLevel = 0;

        //行业难题
        PlayerPrefs.SetInt("DeakRedNowLeve", 0);
        _data.DeakRedNowLeve = 0;
        //行业难题 最高
        PlayerPrefs.SetInt("DealYellowNowLevel",0);
        PlayerPrefs.SetInt("DealYellowNowMaxLevel", 0);
        _data.DealYellowNowMaxLevel = 0;
        _data.DealYellowNowLevel = 0;

        PlayerPrefs.SetInt("Screors",0);
        _data.Screors = 0;
    }

    public void SetRecord()
    {
        RTRecord();
    }

    public void SaveDoNowMaxYellowLevel(int Level)
    {
        // The field takes Level unconditionally, but the stored value is only ever raised.
        _data.DoNowMaxYellowLevel =Level;
        if (_data.DoNowMaxYellowLevel> PlayerPrefs.GetInt("DoNowMaxYellowLevel"))
        {
            PlayerPrefs.SetInt("DoNowMaxYellowLevel", _data.DoNowMaxYellowLevel);
        }
    }

    public void SaveDoNowMaxGreenLevel(int Level)
    {
        if(Level > PlayerPrefs.GetInt("DoNowMaxGreenLevel"))
        {
            PlayerPrefs.SetInt("DoNowMaxGreenLevel", Level);
        }
    }

    public void RTRecord()
    {
        // Each Get runs before its Save so the freshly raised in-memory best is what gets compared
        // and stored. SaveFindRedMaxLeve has no Get before it because SetNowRedLevel already calls
        // GetFindRedMaxLeve when the red maximum rises.
        GetHightScreors();
        SaveHightScreors();
        GetDealHightRedLevel();
        SaveDealHigthRedLevel();
        SaveFindRedMaxLeve();
        GetDealHightYellowLevel();
        SaveDealHigthYellowLevel();
        GetMaxYellowLevel();
        SaveMaxYellowLevel();
        GetMaxGreenLevel();
        SaveMaxGreenLevel();
        GetMaxRound();
        SaveMaxRound();
    }

    public void updateTaskOrInfo()
    {
        SendNotification("Msg_updateTaskOrInfo");
    }
}
