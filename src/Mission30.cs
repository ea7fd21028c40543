/*
 * Ends the scene in one of two ways. Update watches for three simultaneous touches, one on each of
 * three target bands inside m_Parent, while Btn_SignClick plays one of three sign endings. Both
 * paths set m_Finish and the shared input mask's raycastTarget, which stops the Update check and
 * makes later sign clicks return early. The touch path enables m_Finals[3] and calls
 * OpenWakeWindow(true, true); the sign endings use m_Finals[index] and OpenWakeWindow(false,
 * false).
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission30 : MissionBase {

    public Image[] m_Finals;//结尾

    public Image m_Rocket;
    public Image m_BoomEffect;
    public RectTransform m_BoomTrans;

    public RectTransform m_Parent;

    public RectTransform[] m_StoneTrans;

    private bool m_Finish = false;
    void Update() {
        // Only frames with exactly three touches are checked; each touch point is converted into
        // m_Parent's local space using the main camera.
        if (Input.touches.Length == 3 && !m_Finish) {
            var clicked = new bool[3];
            for (var i = 0; i < Input.touches.Length; i++)
            {
                Vector2 localPos = Vector2.zero;    // 本地坐标
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Parent, Input.touches[i].position, Camera.main, out localPos);

                // A touch outside the y band from -190 to -90 aborts this frame. Inside it, x
                // picks one of three bands: touches at x = -150, -30 and 100 set all three flags,
                // while two fingers in one band leave a flag false and the check below returns.
                if (localPos.y <= -90 && localPos.y >= -190)
                {
                    if (localPos.x < -112 && localPos.x > -207)
                        clicked[0] = true;
                    else if (localPos.x < 20 && localPos.x > -77)
                        clicked[1] = true;
                    else if (localPos.x < 152 && localPos.x > 58)
                        clicked[2] = true;
                }
                else
                    return;
                
            }
            for (int i = 0; i < clicked.Length; i++)
            {
                if (clicked[i] == false)
                    return;
            }
            UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
            m_BoomTrans.DOScale(Vector3.one, 0.2f);
            m_Finals[3].enabled = true;
            OpenWakeWindow(true,true, 0.5f);
        }
    }

    public void Btn_SignClick(int index) {
        if (UIRoot.Instance.m_InputMask.raycastTarget)
            return;

        UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
        if (index == 0)
        {
            m_Rocket.rectTransform.DOAnchorPosY(0, 0.5f).OnComplete(() => {
                m_Rocket.enabled = false;
                m_Finals[index].enabled = m_BoomEffect.enabled = true;
                m_BoomEffect.rectTransform.DOShakeAnchorPos(1, 2, 50, 90, false, true);
                OpenWakeWindow(false, false);
            });
        }
        else if (index == 1)
        {
            // Each stone moves left by 100 to 391 and down by 200 to 399 units, because the
            // integer Random.Range excludes its maximum.
            for(var i=0;i< m_StoneTrans.Length; i++)
                m_StoneTrans[i].DOAnchorPos(m_StoneTrans[i].anchoredPosition - new Vector2(Random.Range(100, 392), Random.Range(200, 400)), Random.Range(0.5f, 1f));
                
            CoroutineManager.Instance.DelayStart(0.5f, () => {
                m_Finals[index].enabled = true;
                m_Finals[index].rectTransform.DOShakeAnchorPos(1, 2, 50, 90, false, true);
                OpenWakeWindow(false, false);
            });
        }
        else
        {
            m_Finals[index].enabled = true;
            m_Finals[index].rectTransform.DOShakeAnchorPos(2, 2, 50, 90, false, true);
            CoroutineManager.Instance.DelayStart(1, () => {
                OpenWakeWindow(false, false);
            });
        }
    }
}
