using UnityEngine;

/// <summary>
/// Expects at least two AudioSource components on this object: index 0 plays effects and index 1
/// plays music.
/// </summary>
public class AudioMan : MonoBehaviour
{

    public AudioClip[] clip;

    public static AudioMan _AudioMan;

    public static AudioSource[] _AudioSourceArray;

    private void Awake()
    {
        _AudioMan = this;
        _AudioSourceArray = this.GetComponents<AudioSource>();

        // A value of 0 means music is on, and it is also what a missing key returns. clip must
        // hold at least 8 entries.
        if (PlayerPrefs.GetInt("CheckYY") == 0)
        {
            playBack(_AudioMan.clip[7]);
        }

    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="clip"></param>
    public void playBack(AudioClip clip)
    {

        // The second AudioSource takes the given clip and plays it.
        if (PlayerPrefs.GetInt("CheckYY") == 0)
        {
            _AudioSourceArray[1].clip = clip;
            _AudioSourceArray[1].Play();
        }

    }

    /// <summary>
    /// 播放单次音乐
    /// </summary>
    /// <param name="clip"></param>
    public void playOnce(AudioClip clip)
    {
        // As with CheckYY, 0 or a missing key enables sound effects.
        if (PlayerPrefs.GetInt("CheckSou") == 0)
        {
            _AudioSourceArray[0].PlayOneShot(clip);
        }
    }

}
