/*
 * Loads task definitions from task.txt in StreamingAssets and pushes the current task to
 * LevelDataProxy. StartGame publishes the instance and starts GetTask, which parses the file and
 * then calls UpdateTaskLoad. Until that parsing finishes, UpdateTaskLoad finds no tasks and does
 * nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

public class TaskControl : MonoBehaviour
{

    public static TaskControl _TaskControl;
    private LevelDataProxy lp;
    public TextAsset taskTxt;

    private taskList _task;

    public Dictionary<int, taskList> _taskList = new Dictionary<int, taskList>();

    public void StartGame()
    {
        _TaskControl = this;

        StartCoroutine("GetTask", "task.txt");
    }

    /// <summary>
    /// 获取任务文件
    /// </summary>
    /// <param name="fileFullName">文件名</param>
    /// <returns></returns>
    public IEnumerator GetTask(string fileFullName)
    {
        string localPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            localPath = Application.streamingAssetsPath + "/" + fileFullName;
        }
        else//Windows平台
        {
            localPath = "file://" + Application.streamingAssetsPath + "/" + fileFullName;
        }
        WWW www = new WWW(localPath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (!string.IsNullOrEmpty(www.text))
            {
                string[] lines = www.text.ToString().Split('\n');
                int i = 1;
                foreach (var line in lines)
                {
                    // Each line reads level|title|content, and lines with fewer than three fields
                    // are skipped. Keys count accepted lines from 1, so a task's key is its
                    // position in the file, not its level.
                    string[] entity = line.Split('|');
                    if (entity.Length < 3)
                    {
                        continue;
                    }
                    taskList task = new taskList();
                    int.TryParse(entity[0], out task.level);
                    task.title = entity[1];
                    task.content = entity[2];
                    _taskList.Add(i, task);
                    i++;
                }
                lp = (LevelDataProxy)PureMVC.Patterns.Facade.Instance.RetrieveProxy("LevelDataProxy");
                UpdateTaskLoad();
            }
        }
        www.Dispose();
    }


    public void UpdateTaskLoad()
    {
        // An unset TaskLevel reads as 0 and is treated as 1; above 9, nothing is looked up. The
        // value is used as a _taskList key, and the task is passed on only when NewYDLevel equals
        // 13.
        int level = PlayerPrefs.GetInt("TaskLevel") == 0 ? 1 : PlayerPrefs.GetInt("TaskLevel");
        if (level > 9)
        {
            return;
        }
        if (_taskList.Count > 0)
        {
            if (_taskList.TryGetValue(level, out _task))
            {
                if (PlayerPrefs.GetInt("NewYDLevel") != 13)
                {
                    return;
                }
                lp.UpdateTask(_task);
            }
        }
    }

}
