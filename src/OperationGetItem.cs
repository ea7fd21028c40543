/*
 * Clicking this object runs a bag operation. If m_NeedItemName is set, that item must be selected
 * in the bag window, or the click does nothing. Otherwise each item in m_GetItemName is added,
 * each item in m_DeleteItemName is removed, the bag pop, if set, is flagged for deletion, and
 * SmoothHandle changes the visibility of the listed images. SmoothHandle can also be called on its
 * own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationGetItem : MonoBehaviour, IPointerClickHandler {

    public string m_NeedItemName;
    public string[] m_GetItemName;
    public string[] m_DeleteItemName;

    public BagPopBase m_DeleteBagPop;


    public Image[] m_HideImages;
    public Image[] m_RayCastFalseImages;
    public Image[] m_ShowImages;
    public Image[] m_RayCastTrueImages;
    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;

    public void OnPointerClick (PointerEventData eventData) {

        Window_Bag window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        // A null or empty required name skips the selection check, so any click goes ahead.
        if (!string.IsNullOrEmpty(m_NeedItemName)) {
            if (!window.IsSelect(m_NeedItemName)) {
                return;
            }
        }

        // All additions happen before any deletion, and each name is looked up through
        // GameDataManager before being added.
        for (int i = 0; i < m_GetItemName.Length; i++) {
            window.GetItem(GameDataManager.GetItemInfo(m_GetItemName[ i ]), true);

        }
        for (int i = 0; i < m_DeleteItemName.Length; i++) {
            window.DeleteItem(m_DeleteItemName[ i ]);

        }

        if (m_DeleteBagPop != null) {
            m_DeleteBagPop.m_IsDelete = true;
        }
        SmoothHandle();

    }



    /// <summary>
    /// Fades are started first and instant alpha changes come after. Each helper calls DOComplete,
    /// so an image in both a Show list and InVisiable ends at alpha 0, not fading in.
    /// </summary>
    public void SmoothHandle () {
        for (int i = 0; i < m_HideImages.Length; i++) {
            m_HideImages[ i ].HideImage();
        }
        for (int i = 0; i < m_ShowImages.Length; i++) {
            m_ShowImages[ i ].ShowImage();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++) {
            m_VisiableImages[ i ].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++) {
            m_InVisiableImages[ i ].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++) {
            m_RayCastTrueImages[ i ].raycastTarget = true;
        }
        // The raycast-off list is applied last, so an image in both raycast lists ends with
        // raycastTarget false.
        for (int i = 0; i < m_RayCastFalseImages.Length; i++) {
            m_RayCastFalseImages[ i ].raycastTarget = false;
        }
    }
}
