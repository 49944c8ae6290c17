/*
 * Plays sound effects by name: each SoundTypes value is turned into its enum member name and
 * matched against the GameObject names of the sources in SoundEffectsAudioSources. Play restarts a
 * sound on its own source, PlayOneShot layers that source's clip over what it is already playing,
 * and PlayOneShotTest borrows the matched clip but plays it through the source at index 11.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public List<AudioSource> SoundEffectsAudioSources;

    [HideInInspector]
    public List<AudioSource> SoundsOnly;

    void Awake()
    {
        // Copies every source except the one named Music into SoundsOnly, keeping inspector order.
        for (int i = 0; i < SoundEffectsAudioSources.Count; i++)
        {
            if (SoundEffectsAudioSources[i].name != "Music")
            {
                SoundsOnly.Add(SoundEffectsAudioSources[i]);
            }
        }
    }

    /// <summary>
    /// Play given unique sound.
    /// </summary>
    public void Play(SoundTypes soundType, bool loop)
    {
        var soundName = System.Enum.GetName(typeof(SoundTypes), soundType);
        var audioSource = GetAudioSourceSoundEffectByName(soundName);
        if (audioSource != null)
        {
            audioSource.GetComponent<AudioSource>().loop = loop;
            // Stopping first makes Play restart the clip from its beginning instead of continuing
            // it.
            audioSource.GetComponent<AudioSource>().Stop();
            audioSource.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Play given clip once.
    /// </summary>
    public void PlayOneShot(SoundTypes soundType)
    {
        var soundName = System.Enum.GetName(typeof(SoundTypes), soundType);
        var audioSource = GetAudioSourceSoundEffectByName(soundName);
        if (audioSource != null)
        {
            audioSource.PlayOneShot(audioSource.clip);
        }
    }

    /// <summary>
    /// Play given clip once.
    /// </summary>
    public void PlayOneShotTest(SoundTypes soundType)
    {
        var soundName = System.Enum.GetName(typeof(SoundTypes), soundType);
        var audioSource = GetAudioSourceSoundEffectByName(soundName);
        AudioClip clip = audioSource.clip;
        if (clip != null)
        {
            // Every clip sent here shares the source at index 11, so the list needs at least
            // twelve entries, and that source's settings apply to all of these sounds.
            SoundEffectsAudioSources[11].PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Stop given unique sound.
    /// </summary>
    public void Stop(SoundTypes soundType)
    {
        // A source with this name must exist, because the lookup returns null when nothing
        // matches.
        var audioSource = GetAudioSourceSoundEffectByName(System.Enum.GetName(typeof(SoundTypes), soundType));
        audioSource.Stop();
    }

    private AudioSource GetAudioSourceSoundEffectByName(string name)
    {
        // SingleOrDefault returns null on no match and throws when two sources share a name, so
        // names must be unique.
        return SoundEffectsAudioSources.SingleOrDefault(audioSource => audioSource.name == name);
    }
}
