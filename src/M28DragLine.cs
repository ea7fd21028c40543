/*
 * A vertical drag extends a line image: dragging down raises its fill from 0.25 to 1 and moves it
 * up to match. Starting a drag kills the mission's sequence and continues from the current fill.
 * Releasing at a fill of 0.95 or more turns off the line's raycasts, disables this component and
 * calls Back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class M28DragLine : MonoBehaviour,IDragHandler,IBeginDragHandler,IEndDragHandler {

    public  Mission28 m_Mission;

    private float m_value = 0;
    public void OnDrag(PointerEventData eventData) {
        // A downward drag of 50 units adds 0.5 to the fill; upward drags lower it, down to the
        // 0.25 floor.
        m_value += eventData.delta.y * -0.01f;
        m_value = Mathf.Clamp(m_value,0.25f,1f);
        m_Mission.m_Line.fillAmount = m_value;
        // The y position goes from 331 at fill 0.25 to 82.75 at fill 1; at fill 0.5 it is 248.25.
        m_Mission.m_Line.rectTransform.anchoredPosition = new Vector2(m_Mission.m_Line.rectTransform.anchoredPosition.x, 331f - (m_value - 0.25f)*331f);

    }

    public void OnBeginDrag(PointerEventData eventData) {
        m_Mission.m_Sequence.Kill();
        m_value = m_Mission.m_Line.fillAmount;

    }

    public void OnEndDrag(PointerEventData eventData) {
        if (m_value >= 0.95f) {
            m_Mission.m_Line.raycastTarget = false;
            enabled = false;
            m_Mission.Back();
            

        }


    }
}
