using UnityEngine;

//Skyboxes of the game modes, set in the inspector
public class SkyboxesProperties : MonoBehaviour
{
    public static SkyboxesProperties Instance;

    public Material normalSkybox;
    public Material survivalSkybox;

    private void Awake()
    {
        Instance = this;
    }
}
