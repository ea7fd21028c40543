using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Tilt-controlled walk: a press on empty screen starts a 5-second walk, and the device's
/// accelerometer then picks one of three endings before the walk runs out. Btn_ManClick toggles
/// m_ManDown, which decides which set of tilt rules Update applies.
/// </summary>
public class Mission36 : MissionBase
{
    public UnityEngine.UI.Image m_ManUpImage;
    public UnityEngine.UI.Image m_BalanceImage;
    public UnityEngine.UI.Image m_ManCrawlImage;
    public UnityEngine.UI.Image m_ManDieImage;
    public RectTransform m_ManMoveTrans;
    public RectTransform m_RopeTrans;
    /// <summary>
    /// Set once, on the first press that hits no UI graphic, and never reset.
    /// </summary>
    private bool m_Started = false;
    /// <summary>
    /// Last accepted reading on the flipped path. Its sign must differ from the next accepted
    /// reading. Starting at 0 lets the first swing count in either direction.
    /// </summary>
    private float m_LastDownMoveDir = 0;
    private int m_DownMoveTimes = 0;
    private float m_LastUpMoveDir = 0;
    private int m_UpMoveTimes = 0;
    private bool m_ManDown = false;
    /// <summary>
    /// Once true, Update does nothing, so no second ending can start.
    /// </summary>
    private bool m_Finish = false;
    private void Update()
    {
        if (m_Finish)
            return;
        if (m_Started)
        {
            // The larger absolute axis decides which component is tested this frame.
            // m_LastDownMoveDir is shared by both axes, so only the sign of the last dominant
            // reading matters.
            var absX = Mathf.Abs(Input.acceleration.x);
            var absY = Mathf.Abs(Input.acceleration.y);
            if (m_ManDown)
            {
                if (absY > absX)
                {
                    // Counts a swing only when the reading passes ±0.5 in the direction opposite
                    // to the last accepted one. Example: last -0.6, now 0.7 counts and stores 0.7.
                    // A following 0.8 does not count, because the last reading is already
                    // positive.
                    if (Input.acceleration.y > 0.5f && m_LastDownMoveDir <= 0)
                    {
                        m_DownMoveTimes++;
                    }
                    else if (Input.acceleration.y < -0.5f && m_LastDownMoveDir >= 0)
                    {
                        m_DownMoveTimes++;
                    }
                    else
                    {
                        // Readings inside ±0.5, or repeats of the same direction, leave the state
                        // untouched and skip the count check below.
                        return;
                    }
                    m_LastDownMoveDir = Input.acceleration.y;
                }
                else
                {
                    if (Input.acceleration.x > 0.5f && m_LastDownMoveDir <= 0)
                    {
                        m_DownMoveTimes++;
                    }
                    else if (Input.acceleration.x < -0.5f && m_LastDownMoveDir >= 0)
                    {
                        m_DownMoveTimes++;
                    }
                    else
                    {
                        return;
                    }
                    m_LastDownMoveDir = Input.acceleration.x;
                }
                // Four alternating swings, for example + - + - from the initial 0, end the level.
                // The die image is shown and slid to y -900 over 1 s.
                if (m_DownMoveTimes >= 4)
                {
                    m_ManUpImage.enabled = m_BalanceImage.enabled = false;
                    m_ManDieImage.enabled = m_Finish = true;
                    // Killing the walk tween without completing it keeps its OnComplete from also
                    // calling OpenWakeWindow.
                    m_ManMoveTrans.DOKill();
                    m_ManDieImage.rectTransform.DOAnchorPosY(-900, 1);
                    OpenWakeWindow(true, true, 1);
                }
            }
            else
            {
                // Upright path: a dominant sideways tilt beyond 0.75 ends the level at once, and
                // the sign of x sets the direction.
                if (absX > absY)
                {
                    if (absX > 0.75f)
                    {
                        // A negative x mirrors the crawl image and rotates it -85 degrees. A
                        // positive x keeps its default pose.
                        if (Input.acceleration.x < 0)
                        {
                            m_ManCrawlImage.transform.localScale = new Vector3(-1, 1, 1);
                            m_ManCrawlImage.transform.rotation = Quaternion.Euler(0, 0, -85);
                        }
                        m_ManCrawlImage.enabled = m_Finish = true;
                        m_ManUpImage.enabled = m_BalanceImage.enabled = false;
                        m_ManMoveTrans.DOKill();
                        m_ManMoveTrans.DOAnchorPosX(550, 1);
                        OpenWakeWindow(false, false, 1);
                    }
                }
                else
                {
                    // Vertical swings use their own counter and last value. Toggling m_ManDown
                    // resets neither pair, so partial counts survive a toggle.
                    if (Input.acceleration.y > 0.5f && m_LastUpMoveDir <= 0)
                    {
                        m_UpMoveTimes++;
                    }
                    else if (Input.acceleration.y < -0.5f && m_LastUpMoveDir >= 0)
                    {
                        m_UpMoveTimes++;
                    }
                    else
                    {
                        return;
                    }
                    m_LastUpMoveDir = Input.acceleration.y;
                    // Four alternations make the man jump to x 550 over 1 s, with a 200-unit arc.
                    if (m_UpMoveTimes >= 4)
                    {
                        m_Finish = true;
                        m_ManMoveTrans.DOKill();
                        m_ManMoveTrans.DOJumpAnchorPos(new Vector2(550, 0), 200, 1, 1);
                        OpenWakeWindow(false, false, 1);
                    }
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Raycasts UI graphics at the pointer. Any hit, such as the man's button, returns
            // early, so only a press on empty space starts the walk.
            PointerEventData eventData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            eventData.position = Input.mousePosition;
            var raycastResults = new List<RaycastResult>();
            UIRoot.Instance.m_GraphicRaycast.Raycast(eventData, raycastResults);
            if (raycastResults.Count > 0)
                return;
            m_Started = true;
            // If no tilt ending fires within the 5-second linear walk to x 550, the walk's
            // completion calls OpenWakeWindow with 0 as its last argument.
            m_ManMoveTrans.DOAnchorPosX(550, 5).SetEase(Ease.Linear).OnComplete(() =>
            {
                OpenWakeWindow(false, false, 0);
            });
        }
    }

    /// <summary>
    /// Flips the standing image vertically with scale y -1 and switches Update between the upright
    /// and flipped tilt rules.
    /// </summary>
    public void Btn_ManClick()
    {
        if (m_ManDown)
        {
            m_ManDown = false;
            m_ManUpImage.rectTransform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            m_ManDown = true;
            m_ManUpImage.rectTransform.localScale = new Vector3(1, -1, 1);
        }
    }
}
/// <summary>
/// Ball scene ending one of three ways. Each way first bobs the man: four 0.5 s yoyo half-cycles to
/// y -135 and back, about 2 s in all, then a 0.1 s move to y -110. After that the white ball flies.
/// </summary>
public class Mission37 : MissionBase
{
    public UnityEngine.UI.Image m_Spring;
    public UnityEngine.UI.Image m_LeftArrow;
    public UnityEngine.UI.Image m_RightArrow;
    public UnityEngine.UI.Image m_ManHited;
    public RectTransform m_WhiteBall;
    public RectTransform m_BlackBall;
    public RectTransform m_ManTrans;
    /// <summary>
    /// Set by GetSpring and not read in this class.
    /// </summary>
    internal bool m_GetSpring = false;
    public void GetSpring()
    {
        m_GetSpring = true;
        m_Bag.GetItem(GameDataManager.GetItemInfo("M37Spring"), true);
    }
    /// <summary>
    /// Acts only if the bag's current selection is "M37Spring", which is consumed. The arrows are
    /// hidden so no other branch can start mid-sequence.
    /// </summary>
    public void Btn_SetSpring()
    {
        if (m_Bag.IsSelect("M37Spring"))
        {
            m_Bag.UseItem(true);
            UIRoot.Instance.m_InputMask.raycastTarget = m_Spring.enabled = true;
            m_LeftArrow.enabled = m_RightArrow.enabled = false;
            m_ManTrans.DOAnchorPosY(-135, 0.5f).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
            {
                m_ManTrans.DOAnchorPosY(-110, 0.1f).OnComplete(() =>
                {
                    m_WhiteBall.DOAnchorPos(new Vector2(0, 237.5f), 0.25f).OnComplete(() =>
                        {
                            // The scale yoyo runs for 0.5 s, doubling then returning, at the same
                            // time as the 0.5 s move to (14, -53). Man and ball are then swapped
                            // for the hit image.
                            m_WhiteBall.DOScale(new Vector3(2, 2, 2), 0.25f).SetLoops(2, LoopType.Yoyo);
                            m_WhiteBall.DOAnchorPos(new Vector2(14, -53), 0.5f).OnComplete(() =>
                            {
                                m_ManTrans.GetComponent<UnityEngine.UI.Image>().enabled = m_WhiteBall.GetComponent<UnityEngine.UI.Image>().enabled = false;
                                m_ManHited.enabled = true;
                                OpenWakeWindow(true, true, 1);
                            });
                        });
                });
            });
        }
    }

    /// <summary>
    /// The ball rises to (17, 237), then drifts to (46, 335) over 2 s. Meanwhile the black ball
    /// moves left to (-175, 373) and is hidden after 0.5 s, before the drift ends.
    /// </summary>
    public void Btn_LeftArrowClick()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_LeftArrow.enabled = m_RightArrow.enabled = false;
        m_ManTrans.DOAnchorPosY(-135, 0.5f).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
        {
            m_ManTrans.DOAnchorPosY(-110, 0.1f).OnComplete(() =>
        {
            m_WhiteBall.DOAnchorPos(new Vector2(17, 237), 0.25f).OnComplete(() =>
                {
                    m_WhiteBall.DOAnchorPos(new Vector2(46, 335), 2);
                    m_BlackBall.DOAnchorPos(new Vector2(-175, 373), 0.5f).OnComplete(() =>
                    {
                        m_BlackBall.GetComponent<UnityEngine.UI.Image>().enabled = false;
                        OpenWakeWindow(false, false, 1);
                    });
                });
        });
        });
    }

    /// <summary>
    /// Mirror of Btn_LeftArrowClick with every x coordinate negated.
    /// </summary>
    public void Btn_RightArrowClick()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_LeftArrow.enabled = m_RightArrow.enabled = false;
        m_ManTrans.DOAnchorPosY(-135, 0.5f).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
        {
            m_ManTrans.DOAnchorPosY(-110, 0.1f).OnComplete(() =>
            {
                m_WhiteBall.DOAnchorPos(new Vector2(-17, 237), 0.25f).OnComplete(() =>
                    {
                        m_WhiteBall.DOAnchorPos(new Vector2(-46, 335), 2);
                        m_BlackBall.DOAnchorPos(new Vector2(175, 373), 0.5f).OnComplete(() =>
                        {
                            m_BlackBall.GetComponent<UnityEngine.UI.Image>().enabled = false;
                            OpenWakeWindow(false, false, 1);
                        });
                    });
            });
        });
    }
}
/// <summary>
/// Falling scene where every speed change kills m_Tweener and starts a new linear tween to y -2200.
/// Each new tween reports OpenWakeWindow(false, false, 0) if the ground is reached.
/// </summary>
public class Mission38 : MissionBase
{
    public UnityEngine.UI.Image m_ManNormal;
    public UnityEngine.UI.Image m_ManParachute;
    public UnityEngine.UI.Image m_Parachute1;
    public UnityEngine.UI.Image m_Parachute2;
    public UnityEngine.UI.Image m_Parachute3;
    public UnityEngine.UI.Image m_Knife;
    public RectTransform m_MoveTrans;
    public RectTransform[] m_Clounds;
    private bool m_Started = false;
    /// <summary>
    /// 0 is free fall, 1 the first canopy, 2 falling after dropping it, 3 the second canopy. Clicks
    /// past 3 match no branch.
    /// </summary>
    internal int m_Step = 0;
    /// <summary>
    /// Only one fall tween may run. Killing it before reassigning keeps a stale OnComplete from
    /// firing.
    /// </summary>
    private Tweener m_Tweener;
    private void Start()
    {
        for (int i = 0; i < m_Clounds.Length; i++)
        {
            // Int Random.Range excludes the maximum, so each cloud takes 3 to 9 s per pass after a
            // 0 to 4 s delay, and restarts forever.
            m_Clounds[i].DOAnchorPosY(824, Random.Range(3, 10)).SetDelay(Random.Range(0, 5)).SetLoops(-1, LoopType.Restart);
        }
    }
    private void Update()
    {
        if (m_Started)
        {
            if (m_Step == 0)
            {
                // Auto-opens the first canopy once below -900, matching Btn_ManClick's step 1.
                if (m_MoveTrans.anchoredPosition.y < -900)
                {
                    m_Step = 1;
                    m_ManNormal.enabled = false;
                    m_ManParachute.enabled = m_Parachute1.enabled = true;
                    m_Tweener.Kill();
                    // The duration is the remaining distance over 100, giving 100 units/s.
                    // Example: at y -950 the remaining 1250 units take 12.5 s.
                    m_Tweener = m_MoveTrans.DOAnchorPosY(-2200, (2200 + m_MoveTrans.anchoredPosition.y) / 100).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        OpenWakeWindow(false, false, 0);
                    });
                }
            }
            else if (m_Step == 2)
            {
                // Past -1300 while canopy-less, the second canopy opens automatically, as in step
                // 3.
                if(m_MoveTrans.anchoredPosition.y < -1300)
                {
                    m_Step = 3;
                    m_ManNormal.enabled = false;
                    m_ManParachute.enabled = m_Parachute2.enabled = true;
                    m_Parachute2.raycastTarget = true;
                    m_Parachute3.enabled = true;
                    m_Tweener.Kill();
                    m_Tweener = m_MoveTrans.DOAnchorPosY(-2200, (2200 + m_MoveTrans.anchoredPosition.y) / 100).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        OpenWakeWindow(false, false, 0);
                    });
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            PointerEventData eventData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            eventData.position = Input.mousePosition;
            var raycastResults = new List<RaycastResult>();
            UIRoot.Instance.m_GraphicRaycast.Raycast(eventData, raycastResults);
            if (raycastResults.Count > 0)
                return;
            m_Started = true;
            m_Tweener = m_MoveTrans.DOAnchorPosY(-2200, 7.3f).SetEase(Ease.Linear).OnComplete(() =>
            {
                OpenWakeWindow(false, false, 0);
            });
        }
    }

    public void Btn_ManClick()
    {
        // Each click advances one step, so the canopy state follows click count, not position.
        m_Step++;
        if (m_Step == 1)
        {
            m_ManNormal.enabled = false;
            m_ManParachute.enabled = m_Parachute1.enabled = true;
            m_Tweener.Kill();
            m_Tweener = m_MoveTrans.DOAnchorPosY(-2200, (2200 + m_MoveTrans.anchoredPosition.y) / 100).SetEase(Ease.Linear).OnComplete(() =>
            {
                OpenWakeWindow(false, false, 0);
            });
        }
        else if (m_Step == 2)
        {
            m_ManNormal.enabled = true;
            m_ManParachute.enabled = false;
            // World position is kept while the canopy is detached from the falling transform, so
            // it floats from where it is up to y 1100 over 2 s.
            m_Parachute1.rectTransform.SetParent(m_MoveTrans.parent, true);
            m_Parachute1.rectTransform.DOAnchorPosY(1100, 2);
            m_Tweener.Kill();
            // Dividing by 300 triples the speed to 300 units/s without a canopy.
            m_Tweener = m_MoveTrans.DOAnchorPosY(-2200, (2200 + m_MoveTrans.anchoredPosition.y) / 300).SetEase(Ease.Linear).OnComplete(() =>
            {
                OpenWakeWindow(false, false, 0);
            });
        }
        else if (m_Step == 3)
        {
            m_ManNormal.enabled = false;
            m_ManParachute.enabled = m_Parachute2.enabled = true;
            m_Parachute2.raycastTarget = true;
            m_Parachute3.enabled = true;
            m_Tweener.Kill();
            m_Tweener = m_MoveTrans.DOAnchorPosY(-2200, (2200 + m_MoveTrans.anchoredPosition.y) / 100).SetEase(Ease.Linear).OnComplete(() =>
            {
                OpenWakeWindow(false, false, 0);
            });
        }
    }

    /// <summary>
    /// Shows the knife and, 0.1 s later, drops the second canopy and falls at 300 units/s. Reaching
    /// the ground here calls OpenWakeWindow with true, true.
    /// </summary>
    public void Finish()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = m_Knife.enabled = true;
        CoroutineManager.Instance.DelayStart(0.1f, () =>
        {
            m_ManNormal.enabled = true;
            m_Knife.enabled = m_ManParachute.enabled = false;
            m_Parachute2.rectTransform.SetParent(m_MoveTrans.parent, true);
            m_Parachute2.rectTransform.DOAnchorPosY(1100, 2);
            m_Tweener.Kill();
            // This tween is not stored in m_Tweener, so later Kill calls do not stop it.
            m_MoveTrans.DOAnchorPosY(-2200, (2200 + m_MoveTrans.anchoredPosition.y) / 300).SetEase(Ease.Linear).OnComplete(() =>
            {
                OpenWakeWindow(true, true, 0);
            });
        });
    }
    /// <summary>
    /// After 3 s opens the first canopy like step 1, but leaves m_Step unchanged.
    /// </summary>
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(3);
        m_ManNormal.enabled = false;
        m_ManParachute.enabled = m_Parachute1.enabled = true;
        m_Tweener.Kill();
        m_Tweener = m_MoveTrans.DOAnchorPosY(-2200, (2200 + m_MoveTrans.anchoredPosition.y) / 100).SetEase(Ease.Linear).OnComplete(() =>
        {
            OpenWakeWindow(false, false, 0);
        });
    }
}
/// <summary>
/// Top scene: a press held on a fixed area of the background for 1 s, two top clicks or one
/// background click each end the level.
/// </summary>
public class Mission39 : MissionBase
{
    public PlayFrameBySprites m_Anim;
    public RectTransform m_BgTrans;
    public RectTransform m_TopTrans;
    private int m_ClickTimes = 0;
    private float m_DownTime = 0;
    private bool m_Finish = false;
    /// <summary>
    /// Presses are converted to m_BgTrans local coordinates. Only the box x in (-70, 70), y in (34,
    /// 200) starts the 1-second Timer.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !m_Finish)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_BgTrans, Input.mousePosition, Camera.main, out localPoint);
            if (localPoint.x > -70 && localPoint.x < 70 && localPoint.y > 34 && localPoint.y < 200)
            {
                StartCoroutine(Timer());
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing stops every coroutine on this component, so Timer completes only if the
            // press is held a full second. Because of the else-if, a release is checked only in
            // frames without a qualifying press.
            StopAllCoroutines();
        }
    }
    public void Btn_TopClick()
    {
        m_ClickTimes++;
        // The first click tilts the top -20 degrees and shakes it twice for 5 s. The second click
        // kills that shake, straightens the top and ends the level.
        if (m_ClickTimes == 1)
        {
            m_TopTrans.rotation = Quaternion.Euler(0, 0, -20);
            m_TopTrans.DOShakeRotation(5, new Vector3(0, 0, 5), 1, 90).SetLoops(2);
        }
        else
        {
            UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
            m_TopTrans.DOKill();
            m_TopTrans.rotation = Quaternion.identity;
            OpenWakeWindow(false, false, 1);
        }
    }
    public void Btn_BgClick()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
        // FastBeyond360 is needed for -360 to spin fully instead of being read as no rotation.
        m_BgTrans.DORotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360).OnComplete(() =>
        {
            OpenWakeWindow(false, false, 1);
        });
    }
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1);
        UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
        // OpenWakeWindow runs as soon as the shake ends, alongside the 0.25 s tilt to 45 degrees.
        // m_Anim stops only when that tilt finishes.
        m_TopTrans.DOShakeRotation(1, new Vector3(0, 0, 45), 10).OnComplete(() =>
        {
            m_TopTrans.DORotate(new Vector3(0, 0, 45), 0.25f).OnComplete(() =>
            {
                m_Anim.Stop();
            });
            OpenWakeWindow(true, true, 1);
        });
    }
}
