using UnityEngine;

public class Logo : MonoBehaviour
{
    void Start()
    {
        Invoke("ToTitle", 4.5f);
        App.MgrAudio.Play("welcome", false, 1f, 1);
    }

    void ToTitle()
    {
        App.MgrLevel.Load("title", 0, LoadType.StreamFadeAsync);
    }

    void OnGUI()
    {
        if (Input.anyKeyDown)
        {
            // Cancel the pending timer first, or the title would load twice; OnGUI runs more than once
            // a frame, so the logo stops listening once it has asked.
            CancelInvoke("ToTitle");
            ToTitle();
            enabled = false;
        }
    }
}
