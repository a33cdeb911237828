/*
 * Popup that marks the red items listed in the PlayerPrefs string achievementStr. Each
 * '|'-separated token names a list item, picks its icon from Grid._grid.redimg, sets a localized
 * level title and activates the item's xy child. An empty or missing string leaves the list
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using TinyTeam.UI;

public class dealRedFrom : TTUIPage {
	
    public dealRedFrom() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/dealRed";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("header/closeButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            dealRedFrom.ClosePage<dealRedFrom>();
        });
    }

    public override void Refresh()
    {

        string str=PlayerPrefs.GetString("achievementStr");
        if (!string.IsNullOrEmpty(str))
        {
            // "|"[0] is the character '|'. Each token must parse as a number and name an existing
            // itemN child.
            string[] temSt = str.Split("|"[0]);


            for (int i = 0; i < temSt.Length; i++)
            {
                Transform gamen = transform.Find("scrollowView/Content/item" + temSt[i]);
                float m = float.Parse(temSt[i]);
                // The sprite index uses the token's original value, before the adjustments below.
                gamen.Find("ImageIcon").GetComponent<Image>().sprite = Grid._grid.redimg[(int)m].sprite;
                // The level is ceil(m/4) after 0 is raised to 1 and multiples of 4 are raised by
                // one. For example, 3 gives 1, 4 becomes 5 and gives 2, 8 becomes 9 and gives 3,
                // and 0 becomes 1 and gives 1.
                if (m == 0)
                {
                    m = 1;
                }
                if (m % 4 == 0)
                {
                    m++;
                }

                // Language names other than these four leave the title text unchanged.
                if (Language.LanguageService.Instance.Language.Name == "Arabic")
                {
                    gamen.Find("title").GetComponent<Text>().text = "مستوى" + (Mathf.CeilToInt(m / 4)).ToString();

                }
                else if (Language.LanguageService.Instance.Language.Name == "Chinese")
                {
                    gamen.Find("title").GetComponent<Text>().text = "级别" + (Mathf.CeilToInt(m / 4)).ToString();

                }
                else if (Language.LanguageService.Instance.Language.Name == "English")
                {
                    gamen.Find("title").GetComponent<Text>().text = "level" + (Mathf.CeilToInt(m / 4)).ToString();
                }
                else if (Language.LanguageService.Instance.Language.Name == "TraditionalChinese")
                {
                    gamen.Find("title").GetComponent<Text>().text = "級別" + (Mathf.CeilToInt(m / 4)).ToString();
                }

                // xy is activated for every listed token, whatever the language.
                gamen.Find("xy").gameObject.SetActive(true);
            }



        }




    }
	public override void Hide()
    {
        base.Hide();
    }
}
