/*
 * Plays a guide movie full screen with hidden controls, then calls descriptFinish. Play starts the
 * coroutine, and descriptFinish must be set before that because it is called without a null check.
 */
using UnityEngine;
using System.Collections;

public class BeginShow : MonoBehaviour
{
    public delegate void DescriptFinish();
    public DescriptFinish descriptFinish;

    private bool isplaying;
    private IEnumerator enumerator;
    public string path = "Guide.mp4";

    public void Init()
    {

    }
    IEnumerator PlayVideo()
    {
        bool result = false;
        result = Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Hidden);
        yield return result;
        descriptFinish();
    }
    public void Play()
    {
        StartCoroutine(PlayVideo());
    }
    
    void OnGUI()
    {
    }
}
