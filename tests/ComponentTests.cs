/*
 * Tests three kinds of component one by one: the on-screen log console, a polygon-shaped image's
 * hit test, drag-to-point with bounds and a drop target, and sprite frame animation. The console
 * is checked through Engine.GuiRecord, which holds the window and labels drawn each GUI pass, and
 * "gui" commands press its buttons. The other tests build or adjust their objects by hand and then
 * read positions, colours, raycasts and sprites.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
    /// <summary>
    /// Keeps only the label entries, which hold the console's log lines, and leaves out the window
    /// and its buttons.
    /// </summary>
    private static List<GuiEntry> Labels() => Engine.GuiRecord.Where(e => e.Kind == "label").ToList();

    [Fact]
    public void LogToScreen_ListsLinesInColour_ErrorsWithTrace_Clear_Close()
    {
        Boot();
        // A warning is drawn yellow. An error is drawn red, with its stack trace appended after a
        // newline, and that trace names this test method.
        Debug.LogWarning("careful");
        Debug.LogError("broken");
        Play("wait 0.02");
        Assert.Contains(Engine.GuiRecord, e => e.Kind == "window" && e.Text == "Console");
        var labels = Labels();
        Assert.Equal(Color.yellow, labels.Single(e => e.Text == "careful").Color);
        var error = labels.Single(e => e.Text.StartsWith("broken\n"));
        Assert.Equal(Color.red, error.Color);
        Assert.Contains(nameof(LogToScreen_ListsLinesInColour_ErrorsWithTrace_Clear_Close), error.Text);
        // Clear empties the list. Close stops all drawing, so even a later plain log draws
        // nothing.
        Play("gui Clear", "wait 0.02");
        Assert.Empty(Labels());
        Play("gui Close");
        Debug.Log("quiet");
        Play("wait 0.02");
        Assert.Empty(Engine.GuiRecord);
    }

    [Fact]
    public void LogToScreen_CollapseHidesOnlyRepeatOfLineBefore_ErrorReopensClosedConsole()
    {
        Boot();
        // Collapse drops only a line equal to the one just before it: "a a b a" becomes "a b a",
        // and the last "a" stays.
        foreach (var line in new[] { "a", "a", "b", "a" })
            Debug.Log(line);
        Debug.LogException(new System.Exception("boom"));
        Play("wait 0.02");
        Assert.Equal(new[] { "a", "a", "b", "a", "Exception: boom" }, Labels().Select(e => e.Text));
        Play("gui Collapse", "wait 0.02");
        Assert.Equal(new[] { "a", "b", "a", "Exception: boom" }, Labels().Select(e => e.Text));
        // A warning does not reopen a closed console, but an error does.
        Play("gui Close");
        Debug.LogWarning("w");
        Play("wait 0.02");
        Assert.Empty(Engine.GuiRecord);
        Debug.LogError("e");
        Play("wait 0.02");
        Assert.Contains(Engine.GuiRecord, e => e.Text.StartsWith("e\n"));
    }

    [Fact]
    public void PolygonImage_TakesHitOnlyInsideItsPolygon()
    {
        Boot();
        var go = new GameObject("Polygon");
        go.AddComponent<RectTransform>().SetParent(UIRoot.Instance.transform, false);
        var image = go.AddComponent<PolygonImage>();
        image.m_Poligon = go.GetComponent<PolygonCollider2D>();
        // A right triangle with its right angle at (−50,−50). Inside it, x + y ≤ 0 holds.
        image.m_Poligon.points = new[] { new Vector2(-50, -50), new Vector2(50, -50), new Vector2(-50, 50) };
        // Taking (320,568) as the canvas centre, as the click-effect test does, the shape's origin
        // lands at (520,268).
        image.rectTransform.anchoredPosition = new Vector2(200, -300);
        bool Hit(float x, float y)
        {
            var hits = new List<RaycastResult>();
            UIRoot.Instance.m_GraphicRaycast.Raycast(new PointerEventData(EventSystem.current) { position = new Vector2(x, y) }, hits);
            return hits.Any(h => h.gameObject == go);
        }
        // (490,238) is (−30,−30) from the origin: x + y = −60, so it is a hit. (550,298) is
        // (30,30): it lies inside the rect but past the hypotenuse. (400,268) lies 120 to the
        // left, outside the rect.
        Assert.True(Hit(490, 238));
        Assert.False(Hit(550, 298));
        Assert.False(Hit(400, 268));
    }

    [Fact]
    public void DragToPoint_DragsInsideBounds_DroppedOnTargetShowsBlueCircle()
    {
        var level = Start<Mission10>();
        var drag = level.GetComponentsInChildren<DragToPoint>().Single();
        drag.m_Min = new Vector2(-200, -200);
        drag.m_Max = new Vector2(200, 200);
        level.m_BlueCircle.InVisiable();
        var rect = (RectTransform)drag.transform;
        // A drag of (400,−500) is clamped to the bounds, giving (200,−200), and it misses the
        // target, so the circle stays at alpha 0.
        Play("drag DragToPoint 400 -500");
        Assert.Equal(new Vector2(200, -200), rect.anchoredPosition);
        Assert.Equal(0, level.m_BlueCircle.color.a);
        // From (200,−200), a drag of (−200,230) ends at (0,30), on the target. The circle then
        // shows, and the drag image fades out and stops taking raycasts.
        Play("drag DragToPoint -200 230");
        Assert.Equal(new Vector2(0, 30), rect.anchoredPosition);
        Assert.Equal(1, level.m_BlueCircle.color.a);
        var image = drag.GetComponent<Image>();
        Assert.Equal(0, image.color.a);
        Assert.False(image.raycastTarget);
    }

    [Fact]
    public void PlayFrameBySprites_NoRepeatAndPingPongOrders_EndTypes()
    {
        Boot();
        (GameObject, string) Run(PlayFrameType type, PlayFrameEndType end)
        {
            var go = new GameObject("Anim");
            go.SetActive(false);
            go.AddComponent<RectTransform>().SetParent(UIRoot.Instance.transform, false);
            var image = go.AddComponent<Image>();
            var anim = go.AddComponent<PlayFrameBySprites>();
            // Four sprites named "0" to "3", one frame per 0.05 seconds, played twice. The 64
            // steps of 0.01 seconds cover 0.64 seconds, more than the 0.4 seconds of eight frames.
            anim.m_SpriteList = Enumerable.Range(0, 4).Select(i => new Sprite { name = i.ToString() }).ToArray();
            anim.m_PlayType = type;
            anim.m_EndType = end;
            anim.m_PlaySpd = 0.05f;
            anim.m_RepeatTime = 2;
            // Each frame shown sizes the image to its sprite, so a repeated sprite is seen too.
            image.rectTransform.sizeDelta = Vector2.zero;
            go.SetActive(true);
            var order = "";
            // A non-zero size shows that a frame was set since the last step. Its name is then
            // recorded and the size is reset.
            for (int i = 0; i < 64; i++, Play("wait 0.01"))
            {
                if (image.rectTransform.sizeDelta.x > 0)
                    order += image.overrideSprite.name;
                image.rectTransform.sizeDelta = Vector2.zero;
            }
            return (go, order);
        }
        // NoRepeat plays 0123 twice, and Disable then turns the object off.
        var (noRepeat, order) = Run(PlayFrameType.NoRepeat, PlayFrameEndType.Disable);
        Assert.Equal("01230123", order);
        Assert.False(noRepeat.activeSelf);
        // PingPong plays forward and back once, without repeating the turning frame, and Destroy
        // removes the object.
        var (pingPong, order2) = Run(PlayFrameType.PingPong, PlayFrameEndType.Destroy);
        Assert.Equal("0123210", order2);
        Assert.True(pingPong == null);
        // The Null end type leaves the object on, showing the last frame.
        var (kept, _) = Run(PlayFrameType.NoRepeat, PlayFrameEndType.Null);
        Assert.True(kept.activeSelf);
        Assert.Equal("3", kept.GetComponent<Image>().overrideSprite.name);
    }
}
