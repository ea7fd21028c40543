/*
 * An Image that accepts raycast hits only inside the outline of the referenced PolygonCollider2D's
 * points, so clicks outside that shape miss this graphic. The screen point is turned into the
 * image's local space using Camera.main, then tested with the even-odd crossing rule.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PolygonCollider2D))]
public class PolygonImage : Image {

    public PolygonCollider2D m_Poligon;

    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
        return ContainsPoint(m_Poligon.points, sp);

    }
    bool ContainsPoint (Vector2[] polyPoints, Vector2 point) {
        //inPolygon
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, point, Camera.main, out point)) {
            return false;
        }
        bool inside = false;
        for (int i = 0, j = polyPoints.Length - 1; i < polyPoints.Length; i++) {
            Vector2 p1 = polyPoints[ i ], p2 = polyPoints[ j ];
            // The half-open x test counts a vertex shared by two edges only once, and vertical
            // edges never pass it, so the division below never divides by zero.
            if ((p1.x < point.x && point.x <= p2.x) || (p2.x < point.x && point.x <= p1.x)) {
                // This flips for each edge that crosses the point's x below the point; an odd
                // number of flips means the point is inside.
                inside ^= (point.y > (point.x - p1.x) / (p2.x - p1.x) * (p2.y - p1.y) + p1.y);
            }
            j = i;
        }
        return inside;
    }
}
