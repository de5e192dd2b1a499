using UnityEngine;

//Scene sounds set in the inspector
public class SoundsProperties : MonoBehaviour
{
    public static SoundsProperties Instance;

    public AudioClip sceneMusicNormal;
    public AudioClip sceneMusicSurvival;
    public AudioClip buttonsSound;

    private void Awake()
    {
        Instance = this;
    }
}
