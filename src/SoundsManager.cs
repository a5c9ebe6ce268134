/*
 * Registers itself on GameManager and applies the music and fx options to child AudioSources.
 * Start records the volume of each non-"music" child in child order, plus the music volume.
 * ChangeFXVolume and ChangeMusicVolume then restore those volumes or set 0 from the GameManager
 * flags, and can be called again after the options change.
 */
using UnityEngine.UI;
using UnityEngine;

public class SoundsManager : MonoBehaviour
{

    Transform t;

    float[] soundVolumes;
    public AudioSource music;
    float musicVolume;

    void Start()
    {
        t = transform;

        GameManager.instance.SoundsManager = this;

        // Sized to all children, but only non-music children fill it, in order. Every child must
        // carry an AudioSource.
        soundVolumes = new float[t.childCount];
        int ltCounter = 0;
        for (int i = 0; i < t.childCount; i++)
        {
            AudioSource source = t.GetChild(i).GetComponent<AudioSource>();

            if (source.transform.name != "music")
            {
                soundVolumes[ltCounter] = source.volume;
                ltCounter++;
            }
            else
            {
                musicVolume = source.volume;
            }
        }

        // If no "music" child supplied a nonzero volume, the music field's volume is used.
        if (musicVolume == 0 && music != null)
        {
            musicVolume = music.volume;
        }

        ChangeFXVolume();
        ChangeMusicVolume();
    }

    public void ChangeMusicVolume()
    {
        AudioSource source;

        if (music != null)
        {
            source = music;
        }
        else
        {
            // Without the music field, a child named "music" must exist.
            source = t.Find("music").GetComponent<AudioSource>();
        }

        if (GameManager.instance.music)
        {
            source.volume = musicVolume;
        }
        else
        {
            source.volume = 0;
        }
    }

    public void ChangeFXVolume()
    {
        int ltCounter = 0;
        for (int i = 0; i < t.childCount; i++)
        {
            AudioSource source = t.GetChild(i).GetComponent<AudioSource>();

            if (source.transform.name != "music")
            {
                if (GameManager.instance.fx)
                {
                    // Walks the children in the same order as Start, so indexes line up. With sfxA
                    // (0.5), music (0.8) and sfxB (1.0), soundVolumes is [0.5, 1.0, 0] and sfxB
                    // reads index 1.
                    source.volume = soundVolumes[ltCounter];
                }
                else
                {
                    source.volume = 0;
                }
                ltCounter++;
            }
        }
    }
}
