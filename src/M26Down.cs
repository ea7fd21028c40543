/*
 * Once the mission's wheel index is 3 or more, downward drag deltas are added up, and Success is
 * called on each drag event after the total passes -100; upward moves are ignored, so the total
 * never climbs back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class M26Down : MonoBehaviour, IDragHandler {


    public  Mission26 m_Mission;

    private float m_value = 0f;
    public void OnDrag(PointerEventData eventData) {
        if (m_Mission.m_WhellIndex < 3) {
            return;
        }
        if (eventData.delta.y < 0) {
            m_value += eventData.delta.y;
        }
        if (m_value < -100) {
            m_Mission.Success();
        }


    }
}
