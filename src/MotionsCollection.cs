/*
 * Collects Motion objects, subscribes CheckEnd to each one's end and raises OnMotionsEnd once all
 * report IsEnded.
 */
using System.Collections.Generic;
using System.Linq;

//Motions that end together
public class MotionsCollection
{
    public delegate void MotionsEventHandler();

    //Raised once, when every motion has ended
    public event MotionsEventHandler OnMotionsEnd;

    private readonly List<Motion> motions = new List<Motion>();

    public Motion this[int index]
    {
        get { return motions[index]; }
    }

    public void AddMotion(Motion motion)
    {
        motions.Add(motion);
        motion.OnMotionEnd += CheckEnd;
    }

    private void CheckEnd()
    {
        if (OnMotionsEnd == null || motions.Any(motion => !motion.IsEnded))
            return;

        var handler = OnMotionsEnd;
        // The event is cleared before the call, so each subscription fires only once. A handler
        // added afterwards fires at the next motion end, once all motions have ended.
        OnMotionsEnd = null;
        handler();
    }
}
