/// <summary>
/// Static state shared across scripts: the spin sides flipped between 1 and -1 by Circle and
/// CellCollider, the level number, and game-state flags read every frame.
/// </summary>
public class GlobalData
{
    public static int angleSide = 1;
    public static int circleCellAngleSide = 1;
    public static int currentLevel = 1;
    public static bool isInGamePlay = false;
    public static bool isInPause = false;
    public static bool isInTutorial = false;
    public static bool isInGameOver = false;
    public static bool allowToClick = false;
    public static bool willCollapse = false;
    public static bool wrongCircleColorChanged = false;
}
