using System.Collections.Generic;
using DG.Tweening;
using Language;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tutorial page whose progress is stored in the "NewYDLevel" pref; Refresh reads it to pick which
/// block of tip steps to play, and UpdateTxt advances one step per fade loop.
/// </summary>
public class BeginnerGuideForm : TTUIPage, IBeginDragHandler, IDragHandler
{
	/// <summary>
	/// Key is the step number as a string; value holds four '|'-separated translations in the order
	/// Simplified Chinese, Traditional Chinese, English, Arabic.
	/// </summary>
	private Dictionary<string, string> chinese = new Dictionary<string, string>();

	private Text tx;

	private GameObject handl;

	/// <summary>
	/// Index of the next tip step to show; UpdateTxt reads it and then increments it.
	/// </summary>
	private int l;

	private LevelDataProxy lp;

	public bool isLoop;

	public BeginnerGuideForm()
		: base(UIType.PopUp, UIMode.HideOther, UICollider.None)
	{
		base.uiPath = "UIPrefab/BeginnerGuide";
		chinese.Add("0", "游戏规则很简单|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("1", "这是黄板|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("2", "是GDP|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("3", "在游戏中，收集越多越好|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("4", "滑动屏幕，升级GDP|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("5", "升级！|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("6", "匹配相同数目|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("7", "颜色板的价值会上升|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("8", "这是蓝板|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("9", "您的证据|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("10", "级别不够|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("11", "匹配相同数目|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("12", "升级|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("13", "要拿取黄板|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("14", "做得好|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("15", "当您得取黄板|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("16", "得分越高|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("17", "然而有阻碍您的罪恶|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("18", "那是红板|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("19", "这样无法胜利。。。|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("20", "匹配相同数目。。。|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("21", "升级！|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("22", "击退！|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("23", "耶！|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("24", "游戏规则是这样而已！|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("25", "立即开始游戏|這是贓款|This is money|هذه سرقة المال");
		chinese.Add("-1", "嗨，我是猴子，欢迎来到游戏|這是贓款|This is money|هذه سرقة المال");
		// Constructing the page resets progress to the first stage, so Refresh starts from case 0.
		PlayerPrefs.SetInt("NewYDLevel", 0);
	}

	public override void Awake(GameObject go)
	{
		tx = base.gameObject.transform.Find("Text").GetComponent<Text>();
		handl = base.transform.Find("Imagehand").gameObject;
		handl.transform.localPosition = new Vector3(0f, 40f, 0f);
		handl.SetActive(value: false);
	}

	/// <summary>
	/// Returns the tip for the current language, or an empty string when the key is missing or the
	/// language is none of the four handled.
	/// </summary>
	public string showWenZi(string str)
	{
		string value = string.Empty;
		if (chinese.TryGetValue(str, out value))
		{
			// Index order must match the layout of the dictionary values: 0 Simplified, 1
			// Traditional, 2 English, 3 Arabic.
			string[] array = value.Split('|');
			if (LanguageService.Instance.Language.Name == "Arabic")
			{
				return array[3];
			}
			if (LanguageService.Instance.Language.Name == "Chinese")
			{
				return array[0];
			}
			if (LanguageService.Instance.Language.Name == "English")
			{
				return array[2];
			}
			if (LanguageService.Instance.Language.Name == "TraditionalChinese")
			{
				return array[1];
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Runs once per completed fade loop. The l checks pick the steps that also show tiles, panels
	/// or the hand; other steps only change the text.
	/// </summary>
	private void UpdateTxt()
	{
		tx.text = showWenZi(l.ToString());
		if (l == 1)
		{
			base.transform.Find("Panel2").gameObject.SetActive(value: true);
			base.transform.Find("item2").gameObject.SetActive(value: true);
			base.transform.Find("item2").DOLocalRotate(new Vector3(0f, 360f, 0f), 0.5f, RotateMode.FastBeyond360);
		}
		if (l == 4)
		{
			base.transform.Find("item2 (1)").gameObject.SetActive(value: true);
			// The hand animation starts only after the tile finishes spinning, so the pointer
			// appears once the tile is in place.
			base.transform.Find("item2 (1)").DOLocalRotate(new Vector3(0f, 360f, 0f), 0.5f, RotateMode.FastBeyond360).OnComplete(delegate
			{
				gotoAniamtion(base.transform.Find("Imagehand"), 250f, new Vector3(0f, 40f, 0f), new Vector3(290f, 440f, 0f), 0.8f);
				base.transform.Find("Panel1").gameObject.SetActive(value: false);
			});
		}
		if (l == 8)
		{
			base.transform.Find("Panel1").gameObject.SetActive(value: true);
			base.transform.Find("item3").gameObject.SetActive(value: true);
			base.transform.Find("item3").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360);
		}
		if (l == 9)
		{
			gotoAniamtion(base.transform.Find("Imagehand"), 250f, new Vector3(0f, 40f, 0f), new Vector3(290f, 440f, 0f), 0.8f);
			base.transform.Find("Panel1").gameObject.SetActive(value: false);
		}
		if (l == 11)
		{
			base.transform.Find("Panel1").gameObject.SetActive(value: true);
			base.transform.Find("item3 (1)").gameObject.SetActive(value: true);
			base.transform.Find("item3 (1)").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360).OnComplete(delegate
			{
				gotoAniamtionY(base.transform.Find("Imagehand"), 70f, new Vector3(0f, -180f, 0f), new Vector3(290f, 440f, 0f));
				base.transform.Find("Panel3").gameObject.SetActive(value: false);
			});
		}
		if (l == 13)
		{
			base.transform.Find("Panel3").gameObject.SetActive(value: true);
			gotoAniamtion(base.transform.Find("Imagehand"), 250f, new Vector3(0f, 40f, 0f), new Vector3(290f, 440f, 0f), 0.8f);
			base.transform.Find("Panel1").gameObject.SetActive(value: false);
		}
		if (l == 18)
		{
			base.transform.Find("Panel1").gameObject.SetActive(value: true);
			base.transform.Find("item1").gameObject.SetActive(value: true);
			base.transform.Find("item1").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360);
		}
		if (l == 19)
		{
			base.transform.Find("item3 (2)").gameObject.SetActive(value: true);
			base.transform.Find("item3 (2)").DOLocalRotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.FastBeyond360).OnComplete(delegate
			{
				gotoAniamtionY(base.transform.Find("Imagehand"), 70f, new Vector3(240f, -180f, 0f), new Vector3(290f, 160f, 0f));
				base.transform.Find("Panel4").gameObject.SetActive(value: false);
			});
		}
		if (l == 22)
		{
			base.transform.Find("Panel4").gameObject.SetActive(value: true);
			// Zero duration-offset delay and a zero X leg keep the hand on a short vertical hop
			// between the two given points.
			gotoAniamtion(base.transform.Find("Imagehand"), 0f, new Vector3(250f, 0f, 0f), new Vector3(250f, -80f, 0f), 0f);
			base.transform.Find("Panel2").gameObject.SetActive(value: false);
		}
		if (l == 24)
		{
			// Stores a stage with no case in Refresh, so reopening the page after this point plays
			// no further steps.
			PlayerPrefs.SetInt("NewYDLevel", 13);
			base.transform.Find("Panel2").gameObject.SetActive(value: true);
			// Hides the hand and stops its loop, which would otherwise run on after the page closes.
			killDoTween(new Vector3(0f, 40f, 0f));
			base.transform.Find("item3").gameObject.SetActive(value: false);
			// The main screen is activated and the grid reloaded only after the fade ends, and the
			// page closes last.
			base.gameObject.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.5f).SetDelay(0.5f)
				.OnComplete(delegate
				{
					TTUIPage.allPages["MainForm"].Active();
					Grid._grid.ReloadNewXS();
					TTUIPage.ClosePage<BeginnerGuideForm>();
				});
		}
		// Incremented after the checks, so each call shows step l and leaves l pointing at the
		// next one.
		l++;
	}

	/// <summary>
	/// Saves the stage reached and replays from it at once.
	/// </summary>
	private void finish(int f)
	{
		PlayerPrefs.SetInt("NewYDLevel", f);
		Refresh();
	}

	public override void Refresh()
	{
		// Each stage sets l to its first step and loops the fade once per step in that stage.
		// Example: stage 4 starts at 14 with 7 loops, showing steps 14 to 20; stage 5 then starts
		// at 21.
		switch (PlayerPrefs.GetInt("NewYDLevel"))
		{
		case 0:
			Grid._grid.isCanDrag = false;
			PlayerPrefs.SetInt("TaskLevel", 1);
			// Stops any running hand tweens from a previous run before the tiles are reset.
			killDoTween(new Vector3(0f, 40f, 0f));
			base.transform.Find("scrores").GetComponent<Text>().text = "0";
			tx.text = showWenZi("-1");
			base.gameObject.transform.GetComponent<CanvasGroup>().alpha = 1f;
			PlayerPrefs.SetInt("dakangShow", 0);
			base.transform.Find("Imagehand").gameObject.SetActive(value: false);
			base.transform.Find("item3 (2)").gameObject.SetActive(value: false);
			base.transform.Find("item3 (2)/num").GetComponent<Text>().text = "2";
			base.transform.Find("item3 (2)/icon").GetComponent<Image>().sprite = Grid._grid.greenimg[1].sprite;
			base.transform.Find("item3").gameObject.SetActive(value: false);
			base.transform.Find("item3/num").GetComponent<Text>().text = "2";
			base.transform.Find("item2").gameObject.SetActive(value: false);
			base.transform.Find("item2/num").GetComponent<Text>().text = "1";
			base.transform.Find("item2/icon").GetComponent<Image>().sprite = Grid._grid.yellowimg[0].sprite;
			base.transform.Find("item2 (1)").gameObject.SetActive(value: false);
			base.transform.Find("item2 (1)/num").GetComponent<Text>().text = "1";
			base.transform.Find("item2 (1)/icon").GetComponent<Image>().sprite = Grid._grid.yellowimg[0].sprite;
			base.transform.Find("item3 (1)").gameObject.SetActive(value: false);
			base.transform.Find("item3 (1)/num").GetComponent<Text>().text = "1";
			base.transform.Find("item3 (1)/icon").GetComponent<Image>().sprite = Grid._grid.greenimg[0].sprite;
			base.transform.Find("item3").gameObject.SetActive(value: false);
			base.transform.Find("item3/num").GetComponent<Text>().text = "1";
			base.transform.Find("item3/icon").GetComponent<Image>().sprite = Grid._grid.greenimg[0].sprite;
			base.transform.Find("item1").gameObject.SetActive(value: false);
			l = 0;
			// The 2 second delay keeps the greeting (key "-1") on screen before step 0 replaces
			// it; the 5 loops show steps 0 to 4.
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).SetDelay(2f)
				.OnStepComplete(delegate
				{
					UpdateTxt();
				})
				.SetLoops(5);
			break;
		case 1:
			l = 5;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(5);
			break;
		case 2:
			l = 10;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		case 3:
			l = 12;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		case 4:
			l = 14;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(7);
			break;
		case 5:
			l = 21;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		case 6:
			l = 23;
			tx.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnStepComplete(delegate
			{
				UpdateTxt();
			})
				.SetLoops(2);
			break;
		}
	}

	/// <summary>
	/// Kills tweens on both the transform and the Image, because the hand loop uses both; alpha is
	/// restored in case the kill happened mid-fade to clear.
	/// </summary>
	private void killDoTween(Vector3 positionCS)
	{
		Transform transform = base.transform.Find("Imagehand");
		transform.DOKill();
		transform.localPosition = positionCS;
		Color color = transform.GetComponent<Image>().color;
		color.a = 1f;
		transform.GetComponent<Image>().color = color;
		transform.GetComponent<Image>().DOKill();
		transform.gameObject.SetActive(value: false);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	/// <summary>
	/// Pop-up scale is clamped between scaleBase and 8. The three scale tweens are chained by delay
	/// rather than by a sequence, so each delay must add up the durations before it.
	/// </summary>
	public void Animation(AIType aitype, GameObject obj)
	{
		float value = ProjectConsts.scaleBase + 2f * ProjectConsts.scaleAdd;
		value = Mathf.Clamp(value, ProjectConsts.scaleBase, 8f);
		Vector3 endValue = new Vector3(value, value, value);
		switch (aitype)
		{
		case AIType.Gold:
			obj.transform.DOScale(endValue, ProjectConsts.scaleBigTime).SetDelay(0.1f);
			obj.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime).SetDelay(ProjectConsts.scaleBigTime + 0.1f);
			obj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.scaleSmallTime).OnComplete(delegate
			{
				// A gold match moves the tutorial to stage 2; a player match moves it to stage 3.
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
		killDoTween(startpos);
		tfa.gameObject.SetActive(value: true);
		tfa.DOLocalMoveX(fromx, 0.5f).OnComplete(delegate
		{
			Color color = tfa.GetComponent<Image>().color;
			tfa.GetComponent<Image>().DOColor(Color.clear, 0.1f).OnComplete(delegate
			{
				tfa.GetComponent<Image>().color = color;
				base.transform.Find("Imagehand").localPosition = startpos;
				gotoAniamtion(tfa, fromx, startpos, initPos, 2f);
			});
		}).SetDelay(delayTime);
	}

	/// <summary>
	/// Same loop as gotoAniamtion on the Y axis, with a fixed 1 second delay before every pass.
	/// </summary>
	private void gotoAniamtionY(Transform tfa, float fromx, Vector3 startpos, Vector3 initPos)
	{
		killDoTween(startpos);
		tfa.gameObject.SetActive(value: true);
		tfa.DOLocalMoveY(fromx, 0.5f).OnComplete(delegate
		{
			Color color = tfa.GetComponent<Image>().color;
			tfa.GetComponent<Image>().DOColor(Color.clear, 0.1f).OnComplete(delegate
			{
				tfa.GetComponent<Image>().color = color;
				base.transform.Find("Imagehand").localPosition = startpos;
				gotoAniamtionY(tfa, fromx, startpos, initPos);
			});
		}).SetDelay(1f);
	}

	public void OnDrag(PointerEventData eventData)
	{
	}
}
