using UnityEngine;

//One road part
public class TerrainPart : MonoBehaviour
{
    //Part N is centred at z = 8N
    public int IndexNumber;
}
