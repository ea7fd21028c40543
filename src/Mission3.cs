/*
 * Runs one puzzle scene. Start sets up tweens on m_ZTrans that repeat forever. The quilt, egg and
 * flower buttons put items into the shared m_Bag. Btn_ManClick then reacts to whichever item the
 * bag has selected. An egg plays a staggered egg-throw sequence that ends in OpenWakeWindow(true,
 * true), and a flower flies the flower image and calls OpenWakeWindow(false, false, 2f); with
 * neither selected the click does nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission3 : MissionBase {


    public Image m_FlowerImage;//将花
    public Image m_EggImage;//番鸭蛋
    public Image m_QuiltImage;//被子

    public Image m_SuccessImage;//蒙头花瓣

    public Image m_FailedImage;//蒙头输

    public Image m_FlyFlowerImage;//蒙头强

    public Image m_ManTrigger;//蒙头男
    public Image m_ManFailed;//蒙头男失败
    public Image[] m_EggImages;
    public Image[] m_EggBreakImages;

    public Image m_Flag;
    public Image m_ManSuccess;

    public Sprite m_FlowerSprite;
    public Sprite m_EggSprite;

    public RectTransform[] m_ZTrans;

    /// <summary>
    /// Each element gets three 2-second linear tweens with SetLoops(-1) and SetAutoKill(false), so
    /// they repeat endlessly; the delay i * 0.5f staggers the elements, e.g. element 2 starts after
    /// 1 second.
    /// </summary>
    void Start()
    {
        for (var i = 0; i < m_ZTrans.Length; i++)
            m_ZTrans[i].DORotate(new Vector3(0,0,30), 2).SetAutoKill(false).SetLoops(-1).SetDelay(i*0.5f).SetEase(Ease.Linear);
        for (var i = 0; i < m_ZTrans.Length; i++)
            m_ZTrans[i].DOAnchorPos(new Vector2(190,43), 2).SetAutoKill(false).SetLoops(-1).SetDelay(i * 0.5f).SetEase(Ease.Linear);
        for (var i = 0; i < m_ZTrans.Length; i++)
            m_ZTrans[i].DOScale(Vector3.one, 2).SetAutoKill(false).SetLoops(-1).SetDelay(i * 0.5f).SetEase(Ease.Linear);
    }

    public void Btn_OpenQuilt(){
        m_QuiltImage.Visiable(false);
        m_EggImage.Visiable(true);
    }
    public void Btn_GetEgg(){
        m_Bag.GetItem(new ItemInfo("Egg",m_EggSprite,ItemType.Normal,null));
        m_EggImage.HideImage(false);
    }
	public void Btn_GetFlower(){
        m_Bag.GetItem(new ItemInfo("Flower", m_FlowerSprite, ItemType.Normal, null));
        m_FlowerImage.HideImage(false);
	}
    public void Btn_ManClick() {
        if (m_Bag.IsSelect("Egg"))
        {
            m_Bag.UseItem();
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_FailedImage.Visiable();
            m_Flag.Visiable();
            m_ManFailed.Visiable();
            // Needs m_EggImages and m_EggBreakImages with at least four entries; this loop stops
            // before the last index, which with four eggs is index 3, handled below with a fixed
            // 1.5-second delay and the closing callback.
            for (int i = 0; i < m_EggImages.Length-1; i++)
            {
                // Copies i so each callback uses its own egg, because the for-loop variable is
                // shared by every closure.
                var index = i;
                // Egg i waits a random 0.25 to 0.5 seconds times i, so egg 0 leaves at once; on
                // arrival the egg hides and its broken image shows.
                m_EggImages[i].transform.DOMove(m_EggBreakImages[i].transform.position, Random.Range(0.25f, 0.5f)).OnComplete(() => {
                    m_EggImages[index].InVisiable();
                    m_EggBreakImages[index].Visiable();
                }).OnStart(()=>{
                    m_EggImages[index].Visiable();
                }).SetDelay(Random.Range(0.25f, 0.5f) * i);
            }
            m_EggImages[3].transform.DOMove(m_EggBreakImages[3].transform.position, Random.Range(0.25f, 0.5f)).OnComplete(() =>
            {
                m_EggImages[3].InVisiable();
                m_EggBreakImages[3].Visiable();
                OpenWakeWindow(true, true);
            }).OnStart(() => {
                m_EggImages[3].Visiable();
            }).SetDelay(1.5f);
        }
        else if (m_Bag.IsSelect("Flower")) {
            m_Bag.UseItem();
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_SuccessImage.Visiable();
            m_FlyFlowerImage.Visiable();
            m_ManSuccess.Visiable();
            m_FlyFlowerImage.rectTransform.DOAnchorPos(new Vector2(13, 190), 1);
            OpenWakeWindow(false,false, 2f);
            return;
        }
    }
}
