/*
 * DragBase lets a UI element be dragged inside its parent rectangle. At drag start it records the
 * gap between the element and the pointer, so the element moves with the pointer instead of
 * jumping its pivot onto it, and it clamps every position to the range m_Min to m_Max. DragToPoint
 * adds a drop test on release: if the element's anchored position lies in a box the element's own
 * size, centred on m_TargetPos, the element's image turns transparent and the mission's blue
 * circle is shown. Start must run before any drag, since it caches the transforms and the camera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragBase : MonoBehaviour, IDragHandler, IBeginDragHandler {
    public Vector2 m_Max;
    public Vector2 m_Min;

    protected RectTransform m_trans;
    protected RectTransform m_parent;
    protected Camera m_camera;

    /// <summary>
    /// Element position minus the pointer's local press point. It is set once per drag in
    /// OnBeginDrag and added to every pointer position in OnDrag.
    /// </summary>
    protected Vector2 m_offset;

    protected virtual void Start () {
        m_trans = transform as RectTransform;
        m_parent = m_trans.parent.transform as RectTransform;
        m_camera = UIRoot.Instance.m_Canvas.worldCamera;
    }
    public virtual void OnDrag (PointerEventData eventData) {
        Vector2 localPoint;
        // If the conversion fails, the offset is not added, but the clamp and the assignment below
        // still run.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out localPoint)) {
            localPoint += m_offset;
        }
        // Clamping is per axis. For example, with m_Min (-100,-50) and m_Max (100,50), a point at
        // (150,0) becomes (100,0).
        localPoint.x = Mathf.Clamp(localPoint.x, m_Min.x, m_Max.x);
        localPoint.y = Mathf.Clamp(localPoint.y, m_Min.y, m_Max.y);

        m_trans.anchoredPosition = localPoint;
    }


    public virtual void OnBeginDrag (PointerEventData eventData) {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            m_parent,
            eventData.pressPosition,
            m_camera,
            out m_offset);
        // Example: the element is at (10,20) and the press maps to (30,50), so the offset is
        // (-20,-30). A later pointer at (80,90) then puts the element at (60,60).
        m_offset = m_trans.anchoredPosition - m_offset;
    }
}

public class DragToPoint : DragBase, IEndDragHandler {
    public Mission10 m_Mission;
    public Vector2 m_TargetPos;

    private Vector2 m_MaxTargetPos;
    private Vector2 m_MinTargetPos;

    protected override void Start () {
        base.Start();
        // Example: a sizeDelta of (100,60) and a target of (0,0) give a drop box from (-50,-30) to
        // (50,30).
        Vector2 halfSize = m_trans.sizeDelta / 2;
        m_MaxTargetPos = m_TargetPos + halfSize;
        m_MinTargetPos = m_TargetPos - halfSize;
    }

    public virtual void OnEndDrag (PointerEventData eventData) {
        // All four bounds are inclusive, so a drop exactly on the box edge counts as a hit.
        if (m_trans.anchoredPosition.x >= m_MinTargetPos.x &&
            m_trans.anchoredPosition.x <= m_MaxTargetPos.x &&
            m_trans.anchoredPosition.y >= m_MinTargetPos.y &&
            m_trans.anchoredPosition.y <= m_MaxTargetPos.y) {
            // The false argument also clears raycastTarget, so the transparent image stops
            // receiving pointer events.
            m_trans.GetComponent<Image>().InVisiable(false);
            m_Mission.m_BlueCircle.Visiable();
        }
    }
}
