/*
 * Runs a fixed sequence of tutorial steps from drag gestures. When a drag begins over an object
 * tagged "item", OnBeginDrag reads the current step from the PlayerPrefs key "NewYDLevel". It acts
 * only if the drag's opening direction matches what that step expects: it hides the hand hint
 * through killDoTween, plays a sound and animates siblings found by name under this object's
 * parent. Each step advances by calling finish with step + 1, directly in step 1 and otherwise
 * from a tween completion callback. Animation, ChangeIcon and JinBi supply the pop, icon-swap and
 * coin effects.
 */
using System;
using DG.Tweening;
using Language;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// IDragHandler is implemented too because Unity's event system picks the drag target by looking
/// for an IDragHandler; without it OnBeginDrag would not be called on this object.
/// </summary>
public class DragMain : MonoBehaviour, IBeginDragHandler, IDragHandler
    {
        /// <summary>
        /// Set in OnBeginDrag; the completion callbacks in Animation and step 3 read this field
        /// when they fire, so it must still hold the step that started the animation.
        /// </summary>
        private int step;

        /// <summary>
        /// 拖开始方法
        /// </summary>
        /// <param name="eventData">事件数据</param>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData == null)
            {
                return;
            }

            if (eventData.pointerCurrentRaycast.gameObject == null)
            {
                return;
            }

            // Drags that start over nothing or over an object not tagged "item" are ignored, so
            // the raycast object used in the switch is always a non-null item.
            if (eventData.pointerCurrentRaycast.gameObject.tag != "item")
            {
                return;
            }

            // Only the sign of one axis of the first movement matters; a drag in any other
            // direction does nothing and leaves the stored step unchanged.
            var vec = eventData.delta;
            step = PlayerPrefs.GetInt("NewYDLevel");
            // Pop size for the grow-and-shrink effects, kept between scaleBase and 8; for example
            // scaleBase 1 with scaleAdd 0.5 gives 2.
            float popScale = ProjectConsts.scaleBase + 2 * ProjectConsts.scaleAdd;
            popScale = Mathf.Clamp(popScale, ProjectConsts.scaleBase, 8);
            switch (step)
            {
                // Step 0, rightward: the dragged item vanishes, "item2 (1)" pops into a level 2
                // Gold icon, item1 and item2 are hidden, and the Gold pop's end advances to step
                // 1.
                case 0:
                    if (vec.x > 0)
                    {
                        AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[2]);
                        killDoTween(new Vector3(0, 40, 0));
                        eventData.pointerCurrentRaycast.gameObject.SetActive(false);
                        Animation(AIType.Gold, transform.parent.Find("item2 (1)").gameObject, popScale);
                        ChangeIcon(transform.parent.Find("item2 (1)").gameObject, popScale, AIType.Gold, 2);
                        transform.parent.Find("item1").gameObject.SetActive(false);
                        transform.parent.Find("item2").gameObject.SetActive(false);
                    }

                    break;
                case 1:
                    if (vec.x > 0)
                    {
                        AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[4]);
                        killDoTween(new Vector3(0, -180, 0));
                        // From() starts this object 0.3 to the right and slides it back over 0.2
                        // s; unlike the other steps, the advance happens at once, not after a
                        // tween.
                        transform.DOMoveX(transform.position.x + 0.3f, 0.2f).From();
                        finish(step + 1);
                        transform.parent.Find("Panel1").gameObject.SetActive(true);
                    }

                    break;

                case 2:
                    // Step 2, upward: item3 pops into a level 2 player icon and this object
                    // deactivates itself; the advance comes from the tween on item3.
                    if (vec.y > 0)
                    {
                        killDoTween(new Vector3(0, 40, 0));
                        eventData.pointerCurrentRaycast.gameObject.SetActive(false);
                        Animation(AIType.player, transform.parent.Find("item3").gameObject, popScale);
                        ChangeIcon(transform.parent.Find("item3").gameObject, popScale, AIType.player, 2);
                        AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[1]);
                        transform.gameObject.SetActive(false);
                    }

                    break;

                case 3:
                    if (vec.x > 0)
                    {
                        // Step 3, rightward: "item2 (1)" is hidden and the dragged item flies to
                        // its position in 0.1 s before the coin and pop effects run.
                        killDoTween(new Vector3(240, -180, 0));

                        GameObject now = eventData.pointerCurrentRaycast.gameObject;
                        GameObject target = transform.parent.Find("item2 (1)").gameObject;
                        target.SetActive(false);
                        Debug.Log(now.name + "||||||||||||||||||||||" + now.transform.position);
                        now.transform.DOMove(target.transform.position, 0.1f).OnComplete(() =>
                        {
                            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[2]);
                            JinBi(target);
                            Vector3 vec1 = new Vector3(popScale, popScale, popScale);
                            // The pop grows to popScale, shrinks to 0.8 after scaleBigTime, and
                            // snaps to 1 after scaleBigTime + stopTime + scaleSmallTime; only that
                            // last tween advances the step, and the one-turn z spin ends 0.1 s
                            // before the growth.
                            now.transform.DOScale(vec1, ProjectConsts.scaleBigTime);
                            now.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime)
                                .SetDelay(ProjectConsts.scaleBigTime);
                            now.transform.DOScale(new Vector3(1, 1, 1), 0.04f)
                                .SetDelay(ProjectConsts.scaleBigTime + ProjectConsts.stopTime +
                                          ProjectConsts.scaleSmallTime)
                                .OnComplete(() => { finish(step + 1); });

                            now.transform.DORotate(new Vector3(0, 0, 360), ProjectConsts.scaleBigTime - 0.1f,
                                RotateMode.FastBeyond360);
                        });
                    }

                    break;

                case 4:
                    // Step 4, upward: same pop on item3 as step 2, but at level 3 and without
                    // hiding this object.
                    if (vec.y > 0)
                    {
                        AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[1]);
                        killDoTween(new Vector3(250, 0, 0));
                        eventData.pointerCurrentRaycast.gameObject.SetActive(false);
                        Animation(AIType.player, transform.parent.Find("item3").gameObject, popScale);
                        ChangeIcon(transform.parent.Find("item3").gameObject, popScale, AIType.player, 3);
                    }

                    break;

                case 5:
                    // Step 5, leftward: the dragged item moves onto item1, then plays the monster
                    // pop, while "GameObjectParticle" under its parent is placed at item1 and
                    // played with at most 15 particles, and item1 is hidden.
                    if (vec.x < 0)
                    {
                        killDoTween(new Vector3(0, 40, 0));

                        GameObject now = eventData.pointerCurrentRaycast.gameObject;
                        GameObject target = transform.parent.Find("item1").gameObject;
                        now.transform.DOMove(target.transform.position, 0.1f).OnComplete(() =>
                        {
                            AudioMan._AudioMan.playOnce(AudioMan._AudioMan.clip[0]);
                            Animation(AIType.monster, now, popScale);
                            GameObject obj = now.transform.parent.Find("GameObjectParticle").gameObject;
                            obj.transform.position = target.transform.position;
                            obj.GetComponent<ParticleSystem>().maxParticles = 15;
                            obj.GetComponent<ParticleSystem>().Play();
                            target.SetActive(false);
                        });
                    }

                    break;
            }
        }

        /// <summary>
        /// 金币动画
        /// </summary>
        /// <param name="obj"></param>
        private void JinBi(GameObject obj)
        {
            // Six pooled "globSP" coins are parented to "GameObjectGlob" at obj's position; each
            // spreads to a random local offset, then fades while flying to world point (0, 4.5, 0)
            // and is returned to OopPool.
            GameObject coins = transform.parent.Find("GameObjectGlob").gameObject;
            coins.transform.position = obj.transform.position;
            for (int k = 0; k < 6; k++)
            {
                GameObject coin =
                    (GameObject) OopPool.Get("globSP", obj.transform.position, Quaternion.identity);
                coin.name = "globSP(Clone)";
                coin.transform.SetParent(coins.transform);
                coin.transform.localScale = new Vector3(1, 1, 1);
                coin.transform.position = obj.transform.position;
                // A coin reused from an earlier burst was faded to alpha 0 before it was returned,
                // so alpha is restored to 1.
                Color colorimage = coin.GetComponent<Image>().color;
                colorimage.a = 1;
                coin.GetComponent<Image>().color = colorimage;
                // Integer Random.Range excludes its upper bound, so each offset component is 1 to
                // 49.
                int x = UnityEngine.Random.Range(1, 50);
                int y = UnityEngine.Random.Range(1, 50);
                int z = UnityEngine.Random.Range(1, 50);

                Vector3 vec2 = new Vector3(x, y, z);
                coin.transform.DOLocalMove(vec2, 0.06f);
                // At 60 fps (deltaTime ≈ 0.0167), coin 0 waits 0.2 s and coin 1 about 0.283 s;
                // coin 2 would get 0.367, so it draws a random 0.1–0.3 s. Every delay is at least
                // 0.1 s, so the 0.06 s spread always ends first.
                float delay = 0.2f + k * Time.deltaTime * 5;
                if (delay > 0.3)
                {
                    delay = UnityEngine.Random.Range(0.1f, 0.3f);
                }

                DOTween.ToAlpha(() => coin.GetComponent<Image>().color,
                        (Color c) => coin.GetComponent<Image>().color = c, 0f, 0.4f).SetDelay(delay)
                    .SetEase(Ease.InExpo);

                // The fade and the flight share duration, delay and ease, so the coin is fully
                // transparent when the move's completion returns it.
                coin.transform.DOMove(new Vector3(0, 4.5f, 0), 0.4f).SetDelay(delay).SetEase(Ease.InExpo)
                    .OnComplete(() => { OopPool.Return(coin); });
                coin.transform.SetAsLastSibling();
            }

            // A fixed score text is written to "scrores" for four language names; any other
            // language leaves the text as it was.
            if (LanguageService.Instance.Language.Name == "Arabic")
            {
                transform.parent.Find("scrores").GetComponent<Text>().text = "9تريليون";
            }
            else if (LanguageService.Instance.Language.Name == "Chinese")
            {
                transform.parent.Find("scrores").GetComponent<Text>().text = "9亿";
            }
            else if (LanguageService.Instance.Language.Name == "English")
            {
                transform.parent.Find("scrores").GetComponent<Text>().text = "9Billion";
            }
            else if (LanguageService.Instance.Language.Name == "TraditionalChinese")
            {
                transform.parent.Find("scrores").GetComponent<Text>().text = "9億";
            }
        }

        public void AnimationMain(GameObject now, GameObject target)
        {
        }

        /// <summary>
        /// 删除动画
        /// </summary>
        /// <param name="positionCS"></param>
        private void killDoTween(Vector3 positionCS)
        {
            // Stops the hand's position and colour tweens, parks it at positionCS in local space
            // with full alpha and hides it, so it cannot resume mid-tween or half-faded if shown
            // again.
            Transform hand = transform.parent.Find("Imagehand");
            hand.DOKill();
            hand.localPosition = positionCS;
            hand.GetComponent<Image>().DOKill();
            Color handcolor = hand.GetComponent<Image>().color;
            handcolor.a = 1;
            hand.GetComponent<Image>().color = handcolor;
            transform.parent.Find("Imagehand").gameObject.SetActive(false);
        }

        

        /// <summary>
        /// 前期记录动画
        /// </summary>
        /// <param name="nextStep"></param>
        private void finish(int nextStep)
        {
            // Writes the key OnBeginDrag reads, so the next drag runs the next case.
            PlayerPrefs.SetInt("NewYDLevel", nextStep);
            TinyTeam.UI.TTUIPage.allPages["BeginnerGuideForm"].Refresh();
        }

        /// <summary>
        /// AI类型变化动画
        /// </summary>
        /// <param name="aitype"></param>
        /// <param name="obj"></param>
        /// <param name="popScale"></param>
        public void Animation(AIType aitype, GameObject obj, float popScale)
        {
            Vector3 vec1 = new Vector3(popScale, popScale, popScale);
            // The three scale tweens are chained by delays. With scaleBigTime 0.2 and
            // scaleSmallTime 0.1, Gold grows from 0.1 to 0.3 s, shrinks to 0.8 by 0.4 s, then
            // reaches 1 at 0.44 s and calls finish. Player uses the same timing.
            switch (aitype)
            {
                case AIType.Gold:
                    obj.transform.DOScale(vec1, ProjectConsts.scaleBigTime).SetDelay(0.1f);
                    obj.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime)
                        .SetDelay(ProjectConsts.scaleBigTime + 0.1f);
                    obj.transform.DOScale(new Vector3(1, 1, 1), 0.04f)
                        .SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.scaleSmallTime)
                        .OnComplete(() => { finish(step + 1); });
                    break;

                case AIType.monster:
                    // The monster pop ignores popScale: it shrinks to 0.2, overshoots to 1.2 and
                    // settles at 1 before advancing.
                    obj.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), ProjectConsts.eatRedSmallTime);
                    obj.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), ProjectConsts.eatRedBigTime)
                        .SetDelay(ProjectConsts.eatRedSmallTime);
                    obj.transform.DOScale(new Vector3(1, 1, 1), 0.04f)
                        .SetDelay(ProjectConsts.eatRedSmallTime + ProjectConsts.eatRedBigTime)
                        .OnComplete(() => { finish(step + 1); });
                    break;

                case AIType.player:
                    obj.transform.DOScale(vec1, ProjectConsts.scaleBigTime).SetDelay(0.1f);
                    obj.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), ProjectConsts.scaleSmallTime)
                        .SetDelay(ProjectConsts.scaleBigTime + 0.1f);
                    obj.transform.DOScale(new Vector3(1, 1, 1), 0.04f)
                        .SetDelay(ProjectConsts.scaleBigTime + 0.1f + ProjectConsts.scaleSmallTime)
                        .OnComplete(() => { finish(step + 1); });
                    break;
            }
        }

        /// <summary>
        /// 换头像动画
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="popScale"></param>
        /// <param name="ait"></param>
        /// <param name="level"></param>
        public void ChangeIcon(GameObject obj, float popScale, AIType ait, int level)
        {
            // The icon's pop is narrower than the item's: a popScale of 2.2 becomes 2, and 1
            // becomes 1.4.
            popScale = Mathf.Clamp(popScale, 1.4f, 2);
            Vector3 vec1 = new Vector3(popScale, popScale, popScale);
            var img = obj.transform.Find("icon").GetComponent<Image>();
            obj.transform.Find("num").GetComponent<Text>().text = level.ToString();
            switch (ait)
            {
                case AIType.Gold:
                    var levelValue = level;
                    // Levels above 10 reuse the level 10 sprite, so level 12 reads index 9; level
                    // must be at least 1, since level 0 would read index -1.
                    if (levelValue > 10)
                    {
                        levelValue = 10;
                    }

                    img.sprite = Grid._grid.yellowimg[levelValue - 1].sprite;
                    break;

                case AIType.monster:
                    // Monster sprites sit four entries apart with no cap: level 3 reads redimg[8].
                    img.sprite = Grid._grid.redimg[(level - 1) * 4].sprite;
                    break;

                case AIType.player:
                    var levelT = level;
                    if (levelT > 10)
                    {
                        levelT = 10;
                    }

                    img.sprite = Grid._grid.greenimg[(levelT) - 1].sprite;
                    break;
            }

            img.transform.DORotate(new Vector3(0, 720, 0), 0.3f, RotateMode.FastBeyond360).SetDelay(0.1f);
            // After 0.1 s the icon turns twice around y while From() shrinks it from popScale to
            // its current scale, both over 0.3 s.
            img.transform.DOScale(vec1, 0.3f).From().SetDelay(0.1f);
        }

        /// <summary>
        /// 拖拽方法 无用
        /// </summary>
        /// <param name="eventData">事件数据</param>
        public void OnDrag(PointerEventData eventData)
        {
            Debug.Log("2313123");
        }
    }
