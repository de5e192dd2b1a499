using UnityEngine;

//Character models of the vehicles, set in the inspector
public class CharactersProperties : MonoBehaviour
{
    public static CharactersProperties Instance;

    public GameObject TheFatDragonAnimation;
    public GameObject HoverBoardAnimation;
    public GameObject StolenCapeAnimation;
    public GameObject UFOFromPlutoAnimation;
    public GameObject RoosterAnimation;

    private void Awake()
    {
        Instance = this;
    }
}
