/*
 * Runs a quick-draw scene. Update waits for the first mouse press that hits no UI graphic under
 * UIRoot's raycaster, then starts the Timer countdown once. Btn_ShotEnemy stops that countdown and
 * picks the outcome from m_GunFlip, which Btn_GunClick sets. If the countdown finishes first, the
 * enemy-shot-self ending plays.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
public class Mission33 : MissionBase {
    public Image m_ManStand;
    public Image m_ManShotEnemy;
    public Image m_ManShotSelf;
    public Image m_Gun;
    public Image m_EnemyStand;
    public Image m_EnemyShotSelf;
    public RectTransform m_ManBoom;
    public RectTransform m_EnemyBoom;

    public Text m_TimeText;
    bool m_Started;
    bool m_GunFlip = false;
    void Update() {
        if (m_Started)
            return;
        if (Input.GetMouseButton(0))
        {
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = Input.mousePosition;
            List<RaycastResult> raycastResultsList = new List<RaycastResult>();
            UIRoot.Instance.m_GraphicRaycast.Raycast(pointer, raycastResultsList);
            // A press on any UI graphic, such as a button, does not start the countdown.
            if (raycastResultsList.Count > 0)
            {
                return;
            }
            m_Started = true;
            StartCoroutine(Timer());
        }

    }
    public void Btn_ShotEnemy() {
        StopAllCoroutines();
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_TimeText.text = string.Empty;
        m_Gun.enabled = m_ManStand.enabled = false;
        if (m_GunFlip)
        {
            m_ManShotSelf.enabled = true;
            m_ManBoom.DOScale(Vector3.one, 0.2f);
            OpenWakeWindow(true,true);
        }
        else
        {
            m_ManShotEnemy.enabled = true;
            m_EnemyBoom.DOScale(Vector3.one, 0.2f);
            OpenWakeWindow(false,false);
        }

    }
    public void Btn_GunClick() {
        m_Gun.raycastTarget = false;
        // The -1 x scale mirrors the gun, and turning off its raycast target makes this a one-time
        // click.
        m_Gun.rectTransform.localScale = new Vector3(-1, 1, 1);
        m_GunFlip = true;
    }
    IEnumerator Timer()
    {
        // Shows 3, 2, 1 and 0 for one second each, so the enemy ending fires about four seconds
        // after the start.
        for(var i=3;i>=0;i--)
        {
            m_TimeText.text = i.ToString();
            yield return new WaitForSeconds(1);
        }
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_EnemyStand.enabled = false;
        m_EnemyShotSelf.enabled = true;
        m_EnemyBoom.DOScale(Vector3.one,0.2f);
        OpenWakeWindow(false,false);
    }
}
