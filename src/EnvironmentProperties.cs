using System.Collections.Generic;
using UnityEngine;

//Roadside environments and their buildings, set in the inspector
public class EnvironmentProperties : MonoBehaviour
{
    public static EnvironmentProperties Instance;

    public List<BuildingsController.Environment> environments;

    private void Awake()
    {
        Instance = this;
    }
}
