using System;
using UnityEngine;

//A running tween on an object; it removes itself when it ends
public class Motion : MonoBehaviour
{
    //Abstract moves nothing: only AbstractVector changes
    public enum MotionType
    {
        Abstract
    }

    public enum BehaviourType
    {
        FromTo
    }

    public enum FunctionType
    {
        SquareRoot
    }

    public event Action OnMotionEnd;

    public MotionType motionType;
    public BehaviourType behaviourType;
    public FunctionType functionType;
    public float time;
    public Vector3 from;
    public Vector3 to;

    //Real time, so a paused game does not stop the menus
    private float startTime;

    public Vector3 AbstractVector { get; private set; }

    public bool IsEnded { get; private set; }

    public static Motion AddMotion(GameObject gameObject, MotionType motionType, BehaviourType behaviourType,
        FunctionType functionType, float time, float delay, Vector3 from, Vector3 to)
    {
        var motion = gameObject.AddComponent<Motion>();
        motion.motionType = motionType;
        motion.behaviourType = behaviourType;
        motion.functionType = functionType;
        motion.time = time;
        motion.from = from;
        motion.to = to;
        motion.startTime = Time.realtimeSinceStartup + delay;
        motion.AbstractVector = from;

        return motion;
    }

    private void Update()
    {
        var share = time > 0 ? Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / time) : 1f;

        //SquareRoot eases out: fast at first, slow at the end
        AbstractVector = from + (to - from) * Mathf.Sqrt(share);

        if (share < 1f)
            return;

        IsEnded = true;
        Destroy(this);

        if (OnMotionEnd != null)
            OnMotionEnd();
    }
}
