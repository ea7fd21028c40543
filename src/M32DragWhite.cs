/*
 * Moves an element to follow the pointer in m_Parent's local space, converted with Camera.main. It
 * snaps the element to (-165,-272) while the pointer is inside a fixed box around that point.
 * Releasing inside the box sets the mission's m_MovePos and stops the image from receiving
 * raycasts. Releasing elsewhere sends it back to the position saved in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class M32DragWhite : MonoBehaviour,IDragHandler,IEndDragHandler {

    public Mission32 m_Mission;

    private Vector2 m_OriginPos;
    private RectTransform m_Trans;

    public RectTransform m_Parent;


    void Start () {
        m_Trans = GetComponent<RectTransform>();
        m_OriginPos = m_Trans.anchoredPosition;
    }
    public void OnDrag(PointerEventData eventData) {
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Parent,eventData.position,Camera.main,out pos);
        // The box is exclusive on every side: x between -205 and -120, y between -306 and -235.
        // For example, a pointer at (-150,-260) snaps the element.
        if (pos.x > -205 && pos.x < -120 && pos.y > -306 && pos.y < -235) {
            m_Trans.anchoredPosition = new Vector2(-165,-272);
        } else {
            // No grab offset is kept, so the element's pivot jumps onto the pointer.
            m_Trans.anchoredPosition = pos;
        }
        
    }

    public void OnEndDrag(PointerEventData eventData) {
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Parent, eventData.position, Camera.main, out pos);
        if (pos.x > -205 && pos.x < -120 && pos.y > -306 && pos.y < -235) {
            m_Mission.m_MovePos = true;
            GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
            m_Trans.anchoredPosition = new Vector2(-165, -272);
        } else {
            // m_OriginPos is read in Start, so a miss returns the element to where it sat when the
            // scene began.
            m_Trans.anchoredPosition = m_OriginPos;
        }

    }
}
