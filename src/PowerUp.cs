using UnityEngine;

//A power-up on the person; it removes itself when its time is up
public class PowerUp : MonoBehaviour
{
    public enum PowerUpType
    {
        GoldenStaff,
        WormHole,
        WineBooster,
        TigerClaw
    }

    public PowerUpType powerUpType;
    public float duration = 10f;

    private float startTime;

    //Share of the duration used, from 0 to 1
    public float Progress
    {
        get { return Mathf.Clamp01((Time.time - startTime) / duration); }
    }

    private void Awake()
    {
        startTime = Time.time;
    }

    private void Update()
    {
        if (Progress >= 1f)
            Destroy(this);
    }

    public static void UnattachPowerUps(GameObject gameObject)
    {
        foreach (var powerUp in gameObject.GetComponents<PowerUp>())
            Destroy(powerUp);
    }
}
