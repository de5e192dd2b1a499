//Values shared across the game
public static class GamePublic
{
    //Saved file that holds the "Ratting" and "isRating" values
    public static string sceneObjectFile = "sceneObject";
}
