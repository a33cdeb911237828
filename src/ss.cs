/*
 * Accordion menu. Clicking an entry opens its Panel child and pushes every later entry down.
 * Clicking the open entry again closes it, and clicking another entry closes the open one first.
 * nowShow remembers the open entry, and the field i carries the clicked index from click into
 * OpenList. Each click also logs an analytics event chosen by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class ss : MonoBehaviour {
    public List<GameObject> gblist = new List<GameObject>();

    private GameObject nowShow;
    private int i;
    private int oldi;



    public void click(GameObject obj1)
    {
        // IndexOf(null) returns -1, so with nothing open oldi is negative and the click only
        // opens.
        oldi = gblist.IndexOf(nowShow);
        i = gblist.IndexOf(obj1);
        switch (i)
        {
            case 0:TJAnalyze.Events("CDGW");break;
            case 1:TJAnalyze.Events("CDJLPM");
                    GameCenterManager.GetInstance().ReportScore("Screors", PlayerPrefs.GetInt("HightScreors"));
                break;
            case 2: TJAnalyze.Events("CDDCMB"); break;
            case 3:TJAnalyze.Events("CDDTHB");break;
            case 4: TJAnalyze.Events("CDRHYX"); break;
            case 5:TJAnalyze.Events("CDGYPJ");break;
            
        
        }
        if (oldi < 0)
        {
            OpenList(obj1);
        }
        else if (oldi == i)
        {
            Close(obj1);
        }
        else
        {
            Close(nowShow);
            OpenList(obj1);
        }
    }

    void Close(GameObject obj)
    {
        int index = gblist.IndexOf(obj);
        float padding = obj.transform.Find("Panel").GetComponent<RectTransform>().sizeDelta.y;
        obj.transform.Find("Panel").gameObject.SetActive(false);

        // Entries after this one move back up by the panel height plus 140, undoing OpenList's
        // shift. For example, a 300-high panel moves them 440 up.
        for (int i = index + 1; i < gblist.Count; i++)
        {
            Vector3 temp = gblist[i].transform.localPosition;
            temp.y += padding + 140;
            gblist[i].transform.localPosition = temp;
        }
        nowShow = null;
    }

    void OpenList(GameObject obj)
    {
      
        obj.transform.Find("Panel").gameObject.SetActive(true);
        float padding = obj.transform.Find("Panel").GetComponent<RectTransform>().sizeDelta.y;
        // The first entry also shows its Shopping child.
        if (i == 0)
        {
            obj.transform.Find("Panel/Shopping").gameObject.SetActive(true);
        }
        nowShow = obj;

        //移动下方的GameObject
        int index = i + 1;
        for (int i = index; i < gblist.Count; i++)
        {
            Vector3 temp = gblist[i].transform.localPosition;
            temp.y -= padding + 140;
            gblist[i].transform.localPosition = temp;
        }
    }
}
