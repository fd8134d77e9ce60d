using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicHelper : MonoBehaviour {

	public AudioSource AudioSource;
    public AudioClip[] AudioClips;

    void Start ()
    {
        int clipIndex = 0;
        if(SceneManager.GetActiveScene().name != "Menu"){
            clipIndex = Random.Range(0,AudioClips.Length);
            print ("ok");
        }
            
         AudioClip clip = AudioClips[clipIndex];
         StartCoroutine(playAudio(clip));

        int musicSetting = PlayerPrefs.GetInt("music", 1);
        if (musicSetting == 0)
        {
            Stop();
        } else
            Resume();
    }

    private IEnumerator playAudio(AudioClip audio)
    {
        AudioSource.PlayOneShot(audio);
        yield return new WaitForSeconds(audio.length);
        AudioClip clip = AudioClips[UnityEngine.Random.Range(0, AudioClips.Length)];
        StartCoroutine(playAudio(clip));
    }

    public void OnChange(bool isOff)
    {
        if (isOff)
        {
            Stop();

        }
        else
            Resume();

        PlayerPrefs.SetInt("music", isOff? 0: 1);
    }

    public void Stop()
    {
        AudioSource.Pause();
    }

    public void Resume()
    {
        AudioSource.UnPause();
    }


}
