/*
 * Plays audioName when the renderer becomes visible and stops it when the renderer becomes
 * invisible, but only if it loops.
 */
using UnityEngine;

public class VisibleAudio : MonoBehaviour 
{
    public string audioName;
    public bool loop = true;

    void OnBecameVisible()
    {
        App.MgrAudio.Play(audioName, loop);
    }

    void OnBecameInvisible()
    {
        if (loop)
        {
            App.MgrAudio.Stop(audioName);
        }
    }
}
