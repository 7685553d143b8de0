/*
 * Static helpers that gather direct children by tag and draw random integers not yet recorded in a
 * caller-owned list.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GameBehaviour
{

    public static GameObject[] FindGameObjectsWithTagInChild(GameObject parentGameObject, string tag)
    {
        // Only immediate children are checked, not deeper descendants, and the result keeps the
        // transform's child order.
        return parentGameObject
          .transform
          .Cast<Transform>()
          .Where(c => c.gameObject.tag == tag)
          .Select(c => c.gameObject)
          .ToArray();
    }

    public static int UniqueRandomNumber(int maxNum, List<int> list)
    {
        int temp = Random.Range(0, maxNum);

        // Redraws until a value is unused, so the list must not already hold every value from 0 to
        // maxNum - 1.
        while (list.Contains(temp))
        {
            temp = Random.Range(0, maxNum);
        }

        list.Add(temp);

        return temp;
    }

    public static int UniqueRandomNumber(int maxNum, int offset, List<int> list)
    {
        int temp = Random.Range(0, maxNum);
        // Doubling yields only even values: maxNum 4 gives 0, 2, 4 or 6.
        temp = temp * 2;

        while (list.Contains(temp))
        {
            temp = Random.Range(0, maxNum);
            temp = temp * 2;
        }

        list.Add(temp);

        return temp;
    }
}
