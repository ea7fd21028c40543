/*
 * Plays a baseball scene whose outcome is fixed when Btn_EnemyClick runs. Btn_WhiteClick and
 * Btn_ManClick both disable m_BaseballBar beforehand. Only the white click sets m_WhiteClick,
 * which also makes later calls to either handler return early. The enemy click then throws the
 * ball and picks one of four endings from m_MovePos, m_WhiteClick and the bar's enabled state.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission32 : MissionBase {
    public Image m_ManStand;
    public Image m_ManLeg;
    public Image m_ManHit;
    public Image m_ManPot;
    public Image m_ManDie;
    public Image m_BaseballBar;
    public Image m_EnemyStand;
    public Image m_EnemyHit;

    public RectTransform m_BaseballTrans;
    internal bool m_MovePos;
    bool m_WhiteClick = false;

    public void Btn_EnemyClick() {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_EnemyStand.enabled = false;
        m_EnemyHit.enabled = true;
        // With m_MovePos set, the ball goes to (-118, 55) and bounces away; this is the only
        // branch that calls OpenWakeWindow(true, true).
        if (m_MovePos)
        {
            m_BaseballTrans.DOAnchorPos(new Vector2(-118, 55), 0.2f).OnComplete(() => {
                m_ManStand.enabled = m_BaseballBar.enabled = false;
                m_ManDie.enabled = true;
                m_BaseballTrans.DOAnchorPos(new Vector2(40, -280), 0.5f).SetEase(Ease.OutBounce);
                OpenWakeWindow(true,true);
            });
        }
        else
        {
            m_BaseballTrans.DOAnchorPos(new Vector2(38,-117), 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // m_WhiteClick is tested before the bar because the white click also disables the
                // bar; in the opposite order, that case would fall into the m_ManPot branch.
                if (m_WhiteClick) {
                    m_ManStand.enabled = m_BaseballBar.enabled = false;
                    m_ManLeg.enabled = true;
                    m_BaseballTrans.DOAnchorPos(new Vector2(-255, 970), 0.4f);
                    OpenWakeWindow(false,false);
                }
                else if (m_BaseballBar.enabled) {
                    m_ManStand.enabled = m_BaseballBar.enabled = false;
                    m_ManHit.enabled = true;
                    m_BaseballTrans.DOAnchorPos(new Vector2(-255, 970), 0.4f);
                    OpenWakeWindow(false,false);
                }else
                {
                    m_ManStand.enabled = m_BaseballBar.enabled = false;
                    m_ManPot.enabled = true;
                    m_BaseballTrans.DOAnchorPos(new Vector2(-255, 970), 0.4f);
                    OpenWakeWindow(false,false);
                }
            });
        }
    }
    public void Btn_WhiteClick() {
        if (m_WhiteClick)
            return;
        if (!m_BaseballBar)
            return;
        m_BaseballBar.enabled = false;
        m_WhiteClick = true;
    }
    public void Btn_ManClick() {
        if (m_WhiteClick)
            return;
        m_BaseballBar.enabled = false;
    }
}
