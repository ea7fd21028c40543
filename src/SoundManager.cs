/*
 * Each SoundManager becomes Instance on waking and adds an AudioSource; PlayEffect plays the
 * sounds-bundle clip named after the SoundName once, over whatever is playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    private AudioSource m_AudioSource;

    private void Awake()
    {
        Instance = this;
        m_AudioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayEffect(SoundName name)
    {
        m_AudioSource.PlayOneShot(AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, name.ToString()));
    }
}
