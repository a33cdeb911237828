/// <summary>
/// 一条任务：等级、标题、内容（task.txt 的一行）
/// </summary>
public class taskList
{
    public int level;
    public string title;
    public string content;
}
