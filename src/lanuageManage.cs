/*
 * Sets the LanguageService language to Chinese when this object awakes.
 */
using UnityEngine;
using Language;
/// <summary>
/// 语言种类管理
/// </summary>
public class lanuageManage : MonoBehaviour {
    private void Awake()
    {
        LanguageService.Instance.Language = new LanguageInfo("Chinese");
    }
}
