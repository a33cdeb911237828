/*
 * Empty test page that loads the testUI prefab in Normal mode and hides other pages.
 */
using UnityEngine;
using TinyTeam.UI;

    public class uitest : TTUIPage
    {
            public uitest()
                : base(UIType.Normal, UIMode.HideOther, UICollider.None)
            {
                uiPath = "UIPrefab/testUI";//资源路径
            }
    public override void Awake(GameObject go)
    {
    }
    }
