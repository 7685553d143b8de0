/*
 * Reuses GameObjects kept in lists owned by the caller. PreloadObjects fills a list with inactive
 * copies, and Object returns the first inactive entry or creates a new one when every entry is
 * active. The returned object stays inactive, so the caller must activate it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour{
    public static ObjectPool Get;
    void Awake(){
        // Only the first instance to wake sets Get; later instances leave it unchanged.
        if (Get == null){
            Get = this;
        }
    }
    public static void PreloadObjects(int totalPreloadObjects, GameObject prefab, Transform parent, List<GameObject> list){
        for (int i = 0; i < totalPreloadObjects; i++)
        {
            Create(prefab, parent, list);
        }   
    }
    static GameObject Create(GameObject prefab, Transform parent, List<GameObject> list){
        var go = Instantiate(prefab);
        go.transform.parent = parent;
        go.SetActive(false);
        list.Add(go);
        return go;
    }
    public GameObject Object(GameObject prefab, Transform parent, List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].activeSelf)
            {
                return list[i];
            }
        }
        return Create(prefab, parent, list);
    }
   
}
