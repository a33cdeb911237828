/*
 * Tuning panel for seven timing and scale values held as statics on ProjectConsts. Refresh copies
 * the current values into the input fields, and the button parses them back and closes the page.
 * New values apply to any code that reads ProjectConsts afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using TinyTeam.UI;

public class timeControlForm : TTUIPage {
	
    public timeControlForm() : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UIPrefab/timeControl";
    }


    public override void Awake(GameObject go)
    {
		transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => {
            // float.Parse throws on empty or non-numeric text. When it does, fields assigned
            // before the failing one keep their new values, the rest are skipped, and ClosePage is
            // not reached, so the page stays open.
            ProjectConsts.scaleBase = float.Parse(transform.Find("scaleBasemain/scaleBase").GetComponent<InputField>().text);
            ProjectConsts.scaleAdd = float.Parse(transform.Find("scaleAddmain/scaleAdd").GetComponent<InputField>().text);
            ProjectConsts.scaleBigTime = float.Parse(transform.Find("scaleBigTimemain/scaleBigTime").GetComponent<InputField>().text);
            ProjectConsts.scaleSmallTime = float.Parse(transform.Find("scaleSmallTimemain/scaleSmallTime").GetComponent<InputField>().text);
            ProjectConsts.stopTime = float.Parse(transform.Find("stopTimemain/stopTime").GetComponent<InputField>().text);
            ProjectConsts.eatRedSmallTime = float.Parse(transform.Find("eatRedSmallTimemain/eatRedSmallTime").GetComponent<InputField>().text);
            ProjectConsts.eatRedBigTime = float.Parse(transform.Find("eatRedBigTimemain/eatRedBigTime").GetComponent<InputField>().text);
            timeControlForm.ClosePage<timeControlForm>();
        });
	}
	public override void Refresh(){
        // ToString and float.Parse both use the current culture, so the text written here parses
        // back in the button handler.
        transform.Find("scaleBasemain/scaleBase").GetComponent<InputField>().text= ProjectConsts.scaleBase.ToString();
        transform.Find("scaleAddmain/scaleAdd").GetComponent<InputField>().text = ProjectConsts.scaleAdd .ToString();
        transform.Find("scaleBigTimemain/scaleBigTime").GetComponent<InputField>().text = ProjectConsts.scaleBigTime.ToString();
        transform.Find("scaleSmallTimemain/scaleSmallTime").GetComponent<InputField>().text = ProjectConsts.scaleSmallTime.ToString();
        transform.Find("stopTimemain/stopTime").GetComponent<InputField>().text = ProjectConsts.stopTime.ToString();
        transform.Find("eatRedSmallTimemain/eatRedSmallTime").GetComponent<InputField>().text = ProjectConsts.eatRedSmallTime.ToString();
        transform.Find("eatRedBigTimemain/eatRedBigTime").GetComponent<InputField>().text = ProjectConsts.eatRedBigTime.ToString();
    }

}
