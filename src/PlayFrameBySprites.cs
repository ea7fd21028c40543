/*
 * Plays a frame animation on the Image on the same object by stepping its overrideSprite through
 * m_SpriteList in a coroutine. It waits m_PlaySpd seconds per frame and resizes the image to each
 * sprite's native size. An optional delay keeps the image hidden before the first frame. NoRepeat
 * plays the list in order; PingPong plays it forward and back. When playback ends, End disables
 * the object, destroys it or leaves it alone, according to m_EndType.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayFrameBySprites : MonoBehaviour {
    private Image m_MyImage;
    public Sprite[] m_SpriteList;
    public PlayFrameType m_PlayType;
    public PlayFrameEndType m_EndType;
    [Range(0, 1)]
    public float m_PlaySpd;
    public float m_Delay;
    public bool m_PlayOnEnable = true;
    /// <summary>
    /// Both loops count down and stop at exactly zero, so -1 or any negative value keeps counting
    /// away from zero and loops indefinitely, while 0 shows no frames and goes straight to End.
    /// </summary>
    public int m_RepeatTime = -1;

    private void OnEnable () {
        if (m_PlayOnEnable) {
            Play();
        }
    }

    public void Play () {
        if (m_MyImage == null) {
            m_MyImage = GetComponent<Image>();
        }
        // The coroutine is started by name so that Stop can halt it by the same name.
        StartCoroutine("AnimStart");

    }


    public void Stop () {
        StopCoroutine("AnimStart");
    }

    private void End () {
        switch (m_EndType) {
            case PlayFrameEndType.Disable:
                gameObject.SetActive(false);
                break;
            case PlayFrameEndType.Destroy:
                Destroy(gameObject);
                break;
            case PlayFrameEndType.Null:
                break;
            default:
                break;
        }

    }
    private IEnumerator AnimStart () {
        if (m_Delay > 0) {
            // The image is disabled while waiting, so nothing shows during the delay.
            m_MyImage.enabled = false;
            yield return new WaitForSeconds(m_Delay);
            m_MyImage.enabled = true;
        }

        switch (m_PlayType) {
            case PlayFrameType.NoRepeat:
                // Example: with three sprites and m_RepeatTime 2, the frames are 0,1,2,0,1,2, and
                // then End runs.
                for (int repeatTime = m_RepeatTime; repeatTime != 0; repeatTime--) {
                    for (int i = 0; i < m_SpriteList.Length; i++) {
                        m_MyImage.overrideSprite = m_SpriteList[ i ];
                        m_MyImage.SetNativeSize();
                        yield return new WaitForSeconds(m_PlaySpd);
                    }
                }
                End();
                break;
            case PlayFrameType.PingPong:

                int direction = 1;
                int time = m_RepeatTime;
                int index = 0;
                while (time != 0) {
                    m_MyImage.overrideSprite = m_SpriteList[ index ];
                    m_MyImage.SetNativeSize();
                    index += direction;
                    // Stepping past either end turns around and skips the end frame, so it is not
                    // shown twice. Each turn uses up one repeat: with three sprites and
                    // m_RepeatTime 2, the frames are 0,1,2,1,0.
                    if (index > m_SpriteList.Length - 1 || index < 0) {
                        direction = -direction;
                        index += 2 * direction;
                        time--;
                    }
                    yield return new WaitForSeconds(m_PlaySpd);
                }
                End();
                break;
            default:
                End();
                break;
        }

    }
}
