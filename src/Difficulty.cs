/*
 * Holds game tuning in static fields. Each frame, Update looks up the current score in three
 * tables and, on an exact key match, sets rotation speed, zoom speed or maximum gap count. During
 * gameplay it spawns a ring behind the others once a point taken from the outermost ring's checker
 * sprite projects left of the screen's width. SetUpCircles appends the ring and refreshes the
 * front and back references in Manage. Reset saves the current values into the LAST_ fields and
 * restores the defaults.
 */
using System.Collections.Generic;
using UnityEngine;

public class Difficulty : MonoBehaviour
{
    public static int DEFAULT_EMPTY_CELL = 1;
    public static int MAX_EMPTY_CELL = 1;
    public static float DEFAULT_CELL_SIZE = 2.0f;
    public static float LAST_CELL_SIZE = 2.0f;
    public static float SIZE_FOR_NEXT_CIRCLE = 3f;
    public static float MIN_SIZE_FOR_NEXT_CIRCLE = 3f;
    public static float MAX_CIRCLE_ROTATION_SPEED = 45.0f;
    public static float CURRENT_CIRCLE_ROTATION_SPEED;
    public static float DEFAULT_CIRCLE_REOTATION_SPEED = 150.0f;
    public static float CURRENT_ZOOM_SPEED = 0.2f;
    public static bool setupTriggered = false;
    public static float ZOOM_REDUCING_SPEED = 0.2f;
    public static float ZOOM_SPEED_WHEN_POINT_EARNED = 0.5f;

    public static float LAST_CIRCLE_ROTATION_SPEED;
    public static float LAST_CURRENT_ZOOM_SPEED;
    public static int LAST_MAX_EMPTY_CELL;

    /// <summary>
    /// Keys are exact scores: a value is applied on the frame the score equals a key and then stays
    /// in place; for example, 170 applies from score 26 until 51.
    /// </summary>
    Dictionary<int, float> scoreBasedRotationDifficultyList = new Dictionary<int, float>()
    {
        {1, 150.0f},
        {11, 160.0f },
        {26, 170.0f },
        {51, 180.0f },
        {101, 190.0f },
        {201, 198.0f },
    };
    Dictionary<int, float> scoreBasedZoomDifficultyList = new Dictionary<int, float>()
    {
        {1, 0.3f},
        {11, 0.33f },
        {26, 0.36f },
        {51, 0.39f },
        {101, 0.42f },
        {201, 0.45f },

    };
    /// <summary>
    /// From score 10 on, rings may have two gaps until Reset.
    /// </summary>
    Dictionary<int, int> scoreBasedEmptyCellList = new Dictionary<int, int>()
    {
        {1, 1},
        {10, 2}
    };


    private void Update()
    {
        if (scoreBasedRotationDifficultyList.ContainsKey(ScoreManager.score))
        {
            CURRENT_CIRCLE_ROTATION_SPEED = scoreBasedRotationDifficultyList[ScoreManager.score];
        }
        if (scoreBasedZoomDifficultyList.ContainsKey(ScoreManager.score))
        {
            CURRENT_ZOOM_SPEED = scoreBasedZoomDifficultyList[ScoreManager.score];
        }
        if (scoreBasedEmptyCellList.ContainsKey(ScoreManager.score))
        {
            MAX_EMPTY_CELL = scoreBasedEmptyCellList[ScoreManager.score];
        }

        if (GlobalData.isInGamePlay)
            CheckToSetupCircle();
    }

    private void CheckToSetupCircle()
    {

        // Updated each gameplay frame, so the next ring's AssignSize scales from the outermost
        // ring's current, possibly shrunk, size.
        LAST_CELL_SIZE = Manage.Instance.lastCircle.child.transform.localScale.x;

        // Projects half of the checker sprite's bounds size as a world point and compares its
        // screen x with Screen.width.
        if (Manage.Instance.coreCamera.WorldToScreenPoint(Manage.Instance.lastCircle.screenOverFlowChecker.bounds.size / 2).x < Screen.width)
        {
            // Once a ring spawns, lastCircle becomes that larger ring, so later frames test the
            // new outermost ring.
            if (!Difficulty.setupTriggered)
            {
                Difficulty.setupTriggered = true;
                SetUpCircles();
            }
        }
    }

    public static void SetUpCircles()
    {
        GameObject o = null;
        if (GlobalData.currentLevel == 1)
        {
            o = ObjectPool.Get.Object(Manage.Instance.circlePrefab, Manage.Instance.parentCircles.transform, Manage.Instance.circles);
        }
        else
        {
            o = ObjectPool.Get.Object(Manage.Instance.octagonPrefab, Manage.Instance.parentCircles.transform, Manage.Instance.octagons);
        }

        // Enabling runs Circle.OnEnable, which sizes the ring from LAST_CELL_SIZE before it joins
        // the queue.
        o.SetActive(true);

        Manage.Instance.activeCircles.Add(o);
        Manage.Instance.activeCircle = Manage.Instance.activeCircles[0];
        Manage.Instance.firstCircle = Manage.Instance.activeCircle.GetComponent<Circle>();
        Manage.Instance.lastActiveCircle = Manage.Instance.activeCircles[Manage.Instance.activeCircles.Count - 1];
        Manage.Instance.lastCircle = Manage.Instance.lastActiveCircle.GetComponent<Circle>();
        // Arms the front ring's gaps; new rings at the back stay unarmed until they are promoted.
        Manage.Instance.firstCircle.ActiveCollision();
        Difficulty.setupTriggered = false;
    }

    public static void Reset()
    {
        LAST_CIRCLE_ROTATION_SPEED = CURRENT_CIRCLE_ROTATION_SPEED;
        LAST_CURRENT_ZOOM_SPEED = CURRENT_ZOOM_SPEED;
        LAST_MAX_EMPTY_CELL = MAX_EMPTY_CELL;

        // Zoom speed restarts at ZOOM_REDUCING_SPEED rather than at the first entry of the score
        // table.
        CURRENT_ZOOM_SPEED = ZOOM_REDUCING_SPEED;
        CURRENT_CIRCLE_ROTATION_SPEED = DEFAULT_CIRCLE_REOTATION_SPEED;
        LAST_CELL_SIZE = DEFAULT_CELL_SIZE;
        MAX_EMPTY_CELL = DEFAULT_EMPTY_CELL;
    }
}
