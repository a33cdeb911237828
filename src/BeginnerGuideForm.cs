/*
 * Runs a staged tutorial overlay. Refresh reads the stage stored under the PlayerPrefs key
 * "NewYDLevel", sets step to that stage's first step, and starts a looping text fade; each
 * completed loop calls UpdateTxt to show one localized tip and, on some steps, to reveal tiles or
 * panels or start the hand. Animation stores stage 2 or 3 through finish, which calls Refresh
 * again. Step 24 stores 13, fades the page out, activates MainForm, reloads the grid and closes
 * the page. The hand keeps looping in gotoAniamtion or gotoAniamtionY until killDoTween stops it.
 */
using System.Collections.Generic;
using DG.Tweening;
using Language;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BeginnerGuideForm : TTUIPage, IBeginDragHandler, IDragHandler
{
	/// <summary>
	/// Maps a step number, as a string, to four texts joined by '|'. showWenZi reads them as index
	/// 0 Chinese, 1 TraditionalChinese, 2 English and 3 Arabic. Key "-1" holds the greeting that
	/// stage 0 shows first.
	/// </summary>
	private Dictionary<string, string> tips = new Dictionary<string, string>();

	private Text tx;

	private GameObject handl;

	/// <summary>
	/// The next tip UpdateTxt will show. Refresh sets it per stage, and each UpdateTxt call adds
	/// one.
	/// </summary>
	private int step;

	private LevelDataProxy lp;

	public bool isLoop;

	/// <summary>
	/// Registers the page as a pop-up that hides other pages. Setting NewYDLevel to 0 here makes
	/// the next Refresh start from stage 0.
	/// </summary>
	public BeginnerGuideForm()
		: base(UIType.PopUp, UIMode.HideOther, UICollider.None)
	{
		uiPath = "UIPrefab/BeginnerGuide";
		tips.Add("0", "游戏规则很简单|這是贓款|This is money|هذه سرقة المال");
		tips.Add("1", "这是黄板|這是贓款|This is money|هذه سرقة المال");
		tips.Add("2", "是GDP|這是贓款|This is money|هذه سرقة المال");
		tips.Add("3", "在游戏中，收集越多越好|這是贓款|This is money|هذه سرقة المال");
		tips.Add("4", "滑动屏幕，升级GDP|這是贓款|This is money|هذه سرقة المال");
		tips.Add("5", "升级！|這是贓款|This is money|هذه سرقة المال");
		tips.Add("6", "匹配相同数目|這是贓款|This is money|هذه سرقة المال");
		tips.Add("7", "颜色板的价值会上升|這是贓款|This is money|هذه سرقة المال");
		tips.Add("8", "这是蓝板|這是贓款|This is money|هذه سرقة المال");
		tips.Add("9", "您的证据|這是贓款|This is money|هذه سرقة المال");
		tips.Add("10", "级别不够|這是贓款|This is money|هذه سرقة المال");
		tips.Add("11", "匹配相同数目|這是贓款|This is money|هذه سرقة المال");
		tips.Add("12", "升级|這是贓款|This is money|هذه سرقة المال");
		tips.Add("13", "要拿取黄板|這是贓款|This is money|هذه سرقة المال");
		tips.Add("14", "做得好|這是贓款|This is money|هذه سرقة المال");
		tips.Add("15", "当您得取黄板|這是贓款|This is money|هذه سرقة المال");
		tips.Add("16", "得分越高|這是贓款|This is money|هذه سرقة المال");
		tips.Add("17", "然而有阻碍您的罪恶|這是贓款|This is money|هذه سرقة المال");
		tips.Add("18", "那是红板|這是贓款|This is money|هذه سرقة المال");
		tips.Add("19", "这样无法胜利。。。|這是贓款|This is money|هذه سرقة المال");
		tips.Add("20", "匹配相同数目。。。|這是贓款|This is money|هذه سرقة المال");
		tips.Add("21", "升级！|這是贓款|This is money|هذه سرقة المال");
		tips.Add("22", "击退！|這是贓款|This is money|هذه سرقة المال");
		tips.Add("23", "耶！|這是贓款|This is money|هذه سرقة المال");
		tips.Add("24", "游戏规则是这样而已！|這是贓款|This is money|هذه سرقة المال");
		tips.Add("25", "立即开始游戏|這是贓款|This is money|هذه سرقة المال");
		tips.Add("-1", "嗨，我是猴子，欢迎来到游戏|這是贓款|This is money|هذه سرقة المال");
		PlayerPrefs.SetInt("NewYDLevel", 0);
	}

	/// <summary>
	/// Parks the hand hidden at (0, 40, 0), the same rest position the killDoTween calls use.
	/// </summary>
	public override void Awake(GameObject go)
	{
		tx = gameObject.transform.Find("Text").GetComponent<Text>();
		handl = transform.Find("Imagehand").gameObject;
		handl.transform.localPosition = new Vector3(0f, 40f, 0f);
		handl.SetActive(false);
	}

	/// <summary>
	/// Splits the entry and picks the part for the current language name. A missing key, or a
	/// language other than the four names checked, gives an empty string. Example: under "English",
	/// showWenZi("5") returns part 2.
	/// </summary>
	public string showWenZi(string str)
	{
		string joined = string.Empty;
		if (tips.TryGetValue(str, out joined))
		{
			string[] translations = joined.Split('|');
			if (LanguageService.Instance.Language.Name == "Arabic")
			{
				return translations[3];
			}
			if (LanguageService.Instance.Language.Name == "Chinese")
			{
				return translations[0];
			}
			if (LanguageService.Instance.Language.Name == "English")
			{
				return translations[2];
			}
			if (LanguageService.Instance.Language.Name == "TraditionalChinese")
			{
				return translations[1];
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Runs once per completed fade loop. The step checks pick those that also show tiles, panels
	/// or the hand; other steps only change the text.
	/// </summary>
	private void UpdateTxt()
	{
		tx.text = showWenZi(step.ToString());
		if (step == 1)
		{
			transform.Find("Panel2").gameObject.SetActive(true);
			transform.Find("item2").gameObject.SetActive(true);
			transform.Find("item2").DOLocalRotate(new Vector3(0f, 360f, 0f), 0.5f, RotateMode.FastBeyond360);
		}
		if (step == 4)
		{
			transform.Find("item2 (1)").gameObject.SetActive(true);
			transform.Find("item2 (1)").DOLocalRotate(new Vector3(0f, 360f, 0f), 0.5f, RotateMode.FastBeyond360).OnComplete(delegate
			{
				// The swipe starts only after this tile's half-second spin ends. The hand then
				// waits 0.8 s and moves from (0, 40) to x = 250.
				gotoAniamtion(transform.Find("Imagehand"), 250f, new Vector3(0f, 40f, 0f), new Vector3(290f, 440f, 0f), 0.8f);
				transform.Find("Panel1").gameObject.SetActive(false);
			});
		}
		if (step == 8)
		{
			transform.Find("Panel1").gameObject.SetActive(true);
			transform.Find("item3").gameObject.SetActive(true);
			transform.Find("item3").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360);
		}
		if (step == 9)
		{
			// Same swipe as step 4, started at once because no tile spins on this step.
			gotoAniamtion(transform.Find("Imagehand"), 250f, new Vector3(0f, 40f, 0f), new Vector3(290f, 440f, 0f), 0.8f);
			transform.Find("Panel1").gameObject.SetActive(false);
		}
		if (step == 11)
		{
			transform.Find("Panel1").gameObject.SetActive(true);
			transform.Find("item3 (1)").gameObject.SetActive(true);
			transform.Find("item3 (1)").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360).OnComplete(delegate
			{
				// Vertical loop: the hand rests at (0, -180) and moves up to y = 70.
				gotoAniamtionY(transform.Find("Imagehand"), 70f, new Vector3(0f, -180f, 0f), new Vector3(290f, 440f, 0f));
				transform.Find("Panel3").gameObject.SetActive(false);
			});
		}
		if (step == 13)
		{
			transform.Find("Panel3").gameObject.SetActive(true);
			gotoAniamtion(transform.Find("Imagehand"), 250f, new Vector3(0f, 40f, 0f), new Vector3(290f, 440f, 0f), 0.8f);
			transform.Find("Panel1").gameObject.SetActive(false);
		}
		if (step == 18)
		{
			transform.Find("Panel1").gameObject.SetActive(true);
			transform.Find("item1").gameObject.SetActive(true);
			transform.Find("item1").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360);
		}
		if (step == 19)
		{
			transform.Find("item3 (2)").gameObject.SetActive(true);
			transform.Find("item3 (2)").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360).OnComplete(delegate
			{
				// Vertical loop from (240, -180) up to y = 70, on the right-hand column.
				gotoAniamtionY(transform.Find("Imagehand"), 70f, new Vector3(240f, -180f, 0f), new Vector3(290f, 160f, 0f));
				transform.Find("Panel4").gameObject.SetActive(false);
			});
		}
		if (step == 22)
		{
			transform.Find("Panel4").gameObject.SetActive(true);
			// Starts at x = 250 and moves left to x = 0, with no first delay. Each repeat still
			// waits 2 s.
			gotoAniamtion(transform.Find("Imagehand"), 0f, new Vector3(250f, 0f, 0f), new Vector3(250f, -80f, 0f), 0f);
			transform.Find("Panel2").gameObject.SetActive(false);
		}
		if (step == 24)
		{
			// Refresh has no case for 13, so a later Refresh with this value starts no loop.
			PlayerPrefs.SetInt("NewYDLevel", 13);
			transform.Find("Panel2").gameObject.SetActive(true);
			// Hides the hand and stops its loop, which would otherwise run on after the page closes.
			killDoTween(new Vector3(0f, 40f, 0f));
			transform.Find("item3").gameObject.SetActive(false);
			// Waits 0.5 s, then fades the whole page out over 0.5 s. The page is closed only after
			// the fade ends.
			gameObject.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.5f).SetDelay(0.5f)
				.OnComplete(delegate
				{
					// Brings MainForm back and reloads the grid before this page closes.
					TTUIPage.allPages["MainForm"].Active();
					Grid._grid.ReloadNewXS();
					TTUIPage.ClosePage<BeginnerGuideForm>();
				});
		}
		// Incremented after the checks, so each call shows its step and leaves step pointing at the
		// next one.
		step++;
	}

	/// <summary>
	/// Saves the stage first, because Refresh reads it back from PlayerPrefs to pick the case.
	/// </summary>
	private void finish(int stage)
	{
		PlayerPrefs.SetInt("NewYDLevel", stage);
		Refresh();
	}

	public override void Refresh()
	{
		// Each stage sets step to its first one and loops the fade once per step in that stage.
		// Example: stage 4 starts at 14 with 7 loops, showing steps 14 to 20; stage 5 then starts
		// at 21.
		switch (PlayerPrefs.GetInt("NewYDLevel"))
		{
		case 0:
			// Stage 0 resets everything: grid dragging is turned off, the score reads 0, every
			// tile is hidden with its count and icon reset, and the hand is stopped.
			Grid._grid.isCanDrag = false;
			PlayerPrefs.SetInt("TaskLevel", 1);
			killDoTween(new Vector3(0f, 40f, 0f));
			transform.Find("scrores").GetComponent<Text>().text = "0";
			tx.text = showWenZi("-1");
			gameObject.transform.GetComponent<CanvasGroup>().alpha = 1f;
			PlayerPrefs.SetInt("dakangShow", 0);
			transform.Find("Imagehand").gameObject.SetActive(false);
			transform.Find("item3 (2)").gameObject.SetActive(false);
			transform.Find("item3 (2)/num").GetComponent<Text>().text = "2";
			transform.Find("item3 (2)/icon").GetComponent<Image>().sprite = Grid._grid.greenimg[1].sprite;
			transform.Find("item3").gameObject.SetActive(false);
			transform.Find("item3/num").GetComponent<Text>().text = "2";
			transform.Find("item2").gameObject.SetActive(false);
			transform.Find("item2/num").GetComponent<Text>().text = "1";
			transform.Find("item2/icon").GetComponent<Image>().sprite = Grid._grid.yellowimg[0].sprite;
			transform.Find("item2 (1)").gameObject.SetActive(false);
			transform.Find("item2 (1)/num").GetComponent<Text>().text = "1";
			transform.Find("item2 (1)/icon").GetComponent<Image>().sprite = Grid._grid.yellowimg[0].sprite;
			transform.Find("item3 (1)").gameObject.SetActive(false);
			transform.Find("item3 (1)/num").GetComponent<Text>().text = "1";
			transform.Find("item3 (1)/icon").GetComponent<Image>().sprite = Grid._grid.greenimg[0].sprite;
			transform.Find("item3").gameObject.SetActive(false);
			transform.Find("item3/num").GetComponent<Text>().text = "1";
			transform.Find("item3/icon").GetComponent<Image>().sprite = Grid._grid.greenimg[0].sprite;
			transform.Find("item1").gameObject.SetActive(false);
			step = 0;
			// OnStepComplete fires once per completed loop, so 5 loops show steps 0 to 4. The 2 s
			// delay comes only before the first loop.
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).SetDelay(2f)
				.OnStepComplete(delegate
				{
					UpdateTxt();
				})
				.SetLoops(5);
			break;
		case 1:
			// Five loops show steps 5 to 9.
			step = 5;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(5);
			break;
		case 2:
			// Two loops show steps 10 and 11.
			step = 10;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		case 3:
			// Two loops show steps 12 and 13.
			step = 12;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		case 4:
			step = 14;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(7);
			break;
		case 5:
			// Two loops show steps 21 and 22.
			step = 21;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		case 6:
			// Two loops show steps 23 and 24. Step 24 then closes the page.
			step = 23;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		}
	}

	/// <summary>
	/// DOKill on both the transform and its Image stops the move and the colour flash. Their
	/// OnComplete callbacks then never run, which ends the recursive hand loops. Alpha is reset to
	/// 1 because the loop may have been stopped partway through the fade to clear.
	/// </summary>
	private void killDoTween(Vector3 positionCS)
	{
		Transform hand = transform.Find("Imagehand");
		hand.DOKill();
		hand.localPosition = positionCS;
		Color color = hand.GetComponent<Image>().color;
		color.a = 1f;
		hand.GetComponent<Image>().color = color;
		hand.GetComponent<Image>().DOKill();
		hand.gameObject.SetActive(false);
	}

	/// <summary>
	/// Empty, like OnDrag: drag events reach the page but do nothing.
	/// </summary>
	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	/// <summary>
	/// Pulses obj by scaling it up, then down to 0.8, then back to 1. Each tween's delay starts it
	/// when the previous one ends. Gold and player go to stages 2 and 3 when the pulse ends. None
	/// goes to stage 2 at once, and monster does nothing. Example: if scaleBase were 1 and scaleAdd
	/// 4, then 1 + 8 = 9 is clamped to 8.
	/// </summary>
	public void Animation(AIType aitype, GameObject obj)
	{
		float scale = ProjectConsts.scaleBase + 2f * ProjectConsts.scaleAdd;
		scale = Mathf.Clamp(scale, ProjectConsts.scaleBase, 8f);
		Vector3 endValue = new Vector3(scale, scale, scale);
		switch (aitype)
		{
		case AIType.Gold:
			obj.transform.DOScale(endValue, ProjectConsts.scaleBigTime).SetDelay(0.1f);
			obj.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime).SetDelay(ProjectConsts.scaleBigTime + 0.1f);
			obj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.scaleSmallTime).OnComplete(delegate
			{
				finish(2);
			});
			break;
		case AIType.monster:
			break;
		case AIType.player:
			obj.transform.DOScale(endValue, ProjectConsts.scaleBigTime).SetDelay(0.1f);
			obj.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime).SetDelay(ProjectConsts.scaleBigTime + 0.1f);
			obj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.scaleSmallTime).OnComplete(delegate
			{
				finish(3);
			});
			break;
		case AIType.none:
			finish(2);
			break;
		}
	}

	/// <summary>
	/// Loops until the tweens are killed: move along X, flash to clear, restore colour, jump back
	/// to startpos, then repeat with a 2 second delay. initPos is passed through but not used.
	/// A loop still driving the hand is killed first, so only one loop runs at a time.
	/// </summary>
	private void gotoAniamtion(Transform tfa, float fromx, Vector3 startpos, Vector3 initPos, float delayTime)
	{
		// Stops any loop still driving the hand and resets it to startpos before starting the new
		// loop.
		killDoTween(startpos);
		tfa.gameObject.SetActive(true);
		// delayTime applies only to this pass. Every repeat after it passes 2.
		tfa.DOLocalMoveX(fromx, 0.5f).OnComplete(delegate
		{
			Color color = tfa.GetComponent<Image>().color;
			tfa.GetComponent<Image>().DOColor(Color.clear, 0.1f).OnComplete(delegate
			{
				tfa.GetComponent<Image>().color = color;
				// Every caller passes Imagehand as tfa, so this resets the same object that tfa
				// names.
				transform.Find("Imagehand").localPosition = startpos;
				gotoAniamtion(tfa, fromx, startpos, initPos, 2f);
			});
		}).SetDelay(delayTime);
	}

	/// <summary>
	/// Same loop as gotoAniamtion but along Y, with a fixed 1 s delay on every pass. initPos is
	/// passed on but not used.
	/// </summary>
	private void gotoAniamtionY(Transform tfa, float fromx, Vector3 startpos, Vector3 initPos)
	{
		killDoTween(startpos);
		tfa.gameObject.SetActive(true);
		tfa.DOLocalMoveY(fromx, 0.5f).OnComplete(delegate
		{
			Color color = tfa.GetComponent<Image>().color;
			tfa.GetComponent<Image>().DOColor(Color.clear, 0.1f).OnComplete(delegate
			{
				tfa.GetComponent<Image>().color = color;
				transform.Find("Imagehand").localPosition = startpos;
				gotoAniamtionY(tfa, fromx, startpos, initPos);
			});
		}).SetDelay(1f);
	}

	public void OnDrag(PointerEventData eventData)
	{
	}
}
