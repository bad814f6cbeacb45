using UnityEngine;

public class MarkerActivate : MonoBehaviour
{
    [SerializeField]
    private SpriteMask spriteMask;
    // Start is called before the first frame update
    void Start()
    {
        // Read once at start; later setting changes do not toggle the mask.
        spriteMask.enabled = SettingManager.ShowMarker;
    }
}
