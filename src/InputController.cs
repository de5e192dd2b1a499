using UnityEngine;

//Turns touches into swipes
public class InputController : MonoBehaviour
{
    public enum InputType
    {
        SwipeLeft,
        SwipeRight
    }

    public static InputController Instance;

    //Shortest horizontal move that counts as a swipe, in design units
    public float minSwipeLength = 50f;

    private Vector2 touchStart;
    private InputType swipe;

    //Is the touch that ended in this frame a swipe
    public bool IsTouchHandled { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        IsTouchHandled = false;

        if (Input.touchCount == 0)
            return;

        var touch = Input.touches[0];
        if (touch.phase == TouchPhase.Began)
            touchStart = touch.position;

        if (touch.phase != TouchPhase.Ended)
            return;

        var move = touch.position - touchStart;
        if (Mathf.Abs(move.x) > Tools.ScaleScalar(minSwipeLength) && Mathf.Abs(move.x) > Mathf.Abs(move.y))
        {
            swipe = move.x < 0 ? InputType.SwipeLeft : InputType.SwipeRight;
            IsTouchHandled = true;
        }
    }

    public bool IsInput(InputType type)
    {
        return IsTouchHandled && swipe == type;
    }
}
