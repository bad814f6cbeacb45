/*
 * Invokes playbackFinished on the first frame the VideoPlayer is prepared but not playing. Start
 * replaces the serialized reference with the VideoPlayer on the same GameObject.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.Events;

public class VideoPlaybackFinishedHandler : MonoBehaviour
{
    [SerializeField]
    private VideoPlayer videoPlayer;

    [SerializeField]
    private UnityEvent playbackFinished;

    private bool finished;

    void Start()
    {
        this.videoPlayer = GetComponent<VideoPlayer>();
    }

    void Update()
    {
        if (!finished && videoPlayer.isPrepared && videoPlayer.isPlaying == false)
        {
            playbackFinished.Invoke();
            // Prevents the event from firing again on later frames.
            finished = true;
        }
    }
}
