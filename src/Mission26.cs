/*
 * Runs a wheel-adding puzzle that fails after a time limit. Btn_ManClick swaps the lower figure
 * for the upper one and starts Wait, which opens the wake window with false arguments after three
 * seconds. Success stops every coroutine on this component, which cancels a pending Wait, then
 * shows the death image and opens the window with true arguments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Mission26 : MissionBase
{
    public Image[] m_Whells;//轮子
    public GameObject m_DownMan;//下层人物
    public GameObject m_UpMan;//上层人物
    public GameObject m_ManDie;//人物死亡

    public GameObject[] m_DownWhells;//添加上去的轮子
    public GameObject[] m_UpWhells;//添加上去的轮子

    internal int m_WhellIndex = 0;
    /// <summary>
    /// 人物点击了
    /// </summary>
    public void Btn_ManClick()
    {
        m_DownMan.SetActive(false);
        m_UpMan.SetActive(true);
        StartCoroutine(Wait());
    }
    /// <summary>
    /// 轮子点击
    /// </summary>
    public void Btn_AddWhell(int index)
    {
        m_Whells[index].enabled = false;
        // m_WhellIndex counts added wheels whichever wheel was clicked, so the n-th click shows
        // the n-th lower and upper wheel.
        m_DownWhells[m_WhellIndex].SetActive(true);
        m_UpWhells[m_WhellIndex].SetActive(true);
        m_WhellIndex++;
    }
    /// <summary>
    /// 游戏成功
    /// </summary>
    public void Success()
    {
        StopAllCoroutines();
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_UpMan.SetActive(false);
        m_ManDie.SetActive(true);
        OpenWakeWindow(true, true);
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3f);
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        OpenWakeWindow(false, false, 0f);
    }
}
