/*
 * Turns horizontal swipes into slaps on a sleeping character in the mission. m_FacePos holds the
 * state: 0 before any slap, 1 after a rightward swipe, -1 after a first leftward one, and 2 after
 * a leftward one that follows 1. A swipe counts only when one drag event moves more than 10 units.
 * Each counted swipe adds to m_Count, and when the count reaches 2 the input mask is turned on and
 * the wake window opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class M25DragFace : MonoBehaviour,IDragHandler {

    public  Mission25 m_Mission;

    public virtual void OnDrag(PointerEventData eventData) {
        // In the first state either direction starts things off. Smaller moves return early, so
        // the count, the sleep image and the dream objects stay untouched.
        if (m_Mission.m_FacePos == 0) {
            if (eventData.delta.x > 10) {
                m_Mission.m_ManRightHit.enabled = true;
                m_Mission.m_FacePos = 1;
            } else if (eventData.delta.x < -10) {
                m_Mission.m_ManLeftHit.enabled = true;
                m_Mission.m_FacePos = -1;
            } else {
                return;
            }
            // The first slap counts as 1. It turns off the sleeping image and deactivates every
            // dream object.
            m_Mission.m_Count++;
            m_Mission.m_ManSleep.enabled = false;
            for (int i = 0; i < m_Mission.m_DreamGos.Length; i++) {
                m_Mission.m_DreamGos[ i ].SetActive(false);
            }

        } else if (m_Mission.m_FacePos == 1) {
            if (eventData.delta.x < -10) {
                m_Mission.m_ManLeftHit.enabled = true;
                m_Mission.m_ManRightHit.enabled = false;
                m_Mission.m_FacePos = 2;
                m_Mission.m_Count += 1;
                // Example: a right swipe gives count 1 and state 1, then a left swipe gives state
                // 2 and count 2, so the wake window opens.
                if (m_Mission.m_Count== 2) {
                    UIRoot.Instance.m_InputMask.raycastTarget = true;
                    m_Mission.OpenWakeWindow(true,true,1f);
                }

            }
        } else {
            if (eventData.delta.x > 10) {
                m_Mission.m_ManRightHit.enabled = true;
                m_Mission.m_ManLeftHit.enabled = false;
                m_Mission.m_FacePos = 1;
                m_Mission.m_Count += 1;
                if (m_Mission.m_Count == 2) {
                    UIRoot.Instance.m_InputMask.raycastTarget = true;
                    m_Mission.OpenWakeWindow(true, true, 1f);
                }
            }

        }

    }

}
