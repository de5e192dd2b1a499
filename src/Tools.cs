using UnityEngine;

//Layout and small helpers shared by the screens
public static class Tools
{
    //Height of the screen the rects are designed for
    private const float DesignHeight = 480f;

    public class BoolVector2
    {
        public bool x;
        public bool y;
    }

    //Design units to pixels
    public static float ScreenHeightCoefficient
    {
        get { return Screen.height / DesignHeight; }
    }

    public static float ScaleScalar(float value)
    {
        return value * ScreenHeightCoefficient;
    }

    //Scales a rect given in design units. By default x is the offset of the rect's centre from the
    //screen's horizontal centre and y is measured from the top. fromLeft measures x from the left
    //edge, fromBottom measures y from the bottom edge up to the rect's bottom, and inPixels leaves
    //a rect that is already in pixels as it is.
    public static Rect ScaledRect(float x, float y, float width, float height, bool fromLeft = false, bool fromBottom = false)
    {
        var scaledWidth = ScaleScalar(width);
        var scaledHeight = ScaleScalar(height);
        var left = fromLeft ? ScaleScalar(x) : Screen.width / 2f + ScaleScalar(x) - scaledWidth / 2;
        var top = fromBottom ? Screen.height - ScaleScalar(y) - scaledHeight : ScaleScalar(y);

        return new Rect(left, top, scaledWidth, scaledHeight);
    }

    public static Rect ScaleRect(Rect rect, bool fromLeft = false, bool fromBottom = false, bool inPixels = false)
    {
        return inPixels ? rect : ScaledRect(rect.x, rect.y, rect.width, rect.height, fromLeft, fromBottom);
    }

    public static Rect ScaleRect(Rect rect, BoolVector2 flags)
    {
        return ScaleRect(rect, flags.x, flags.y);
    }

    //Touch positions count y from the bottom, GUI rects from the top
    public static bool IsInsideRect(Vector2 touchPosition, Rect rect)
    {
        var y = Screen.height - touchPosition.y;

        return touchPosition.x >= rect.x && touchPosition.x <= rect.x + rect.width && y >= rect.y && y <= rect.y + rect.height;
    }

    public static bool RandomBool
    {
        get { return Random.Range(0, 2) == 0; }
    }

    //Meshes are unit sized, so the size is the object's scale
    public static Vector3 GetScaledMeshSize(GameObject gameObject)
    {
        return gameObject.transform.localScale;
    }

    public static bool IsInRange(this Vector3 position, Vector3 min, Vector3 max)
    {
        return position.x >= min.x && position.x <= max.x
            && position.y >= min.y && position.y <= max.y
            && position.z >= min.z && position.z <= max.z;
    }
}
