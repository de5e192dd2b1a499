//Counts the achievements of the current run
public static class AchievementsController
{
    private static int inGameCounter;

    public static void ResetAchievementsInGameCounter()
    {
        inGameCounter = 0;
    }
}
