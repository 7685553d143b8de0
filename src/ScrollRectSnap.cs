/*
 * Drives a horizontal snapping carousel of tagged cells, with one pagination dot per cell. Init
 * must run first: it collects the tagged direct children of parent, spawns their dots, spaces the
 * cells by padding and measures the gap between the first two. Each frame after that, the cell
 * nearest this object's x is selected, its dot turns opaque and the rest half transparent. While
 * no drag is flagged, the parent panel eases toward that cell's offset. Releasing the mouse over a
 * tagged cell opens that cell's url unless the shared drag flag is still set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectSnap : MonoBehaviour
{
    public GameObject parent;
    /// <summary>
    /// Init overwrites this with the tagged children, replacing anything assigned in the inspector.
    /// </summary>
    public GameObject[] items;
    public Vector2 padding;
    public GameObject paginationParent;
    public GameObject dot;

    private RectTransform center;
    private RectTransform panel;

    /// <summary>
    /// Horizontal distance from each item to this object, refilled every frame and sized to items
    /// in Init.
    /// </summary>
    private float[] distance;
    /// <summary>
    /// Gap between the first two cells, truncated to int; item n snaps the panel to n times its
    /// negative.
    /// </summary>
    private int itemDistance;
    private int minItemNum;

    private List<GameObject> paginationDots = new List<GameObject>();

    /// <summary>
    /// Static, so every instance shares it; StartDragging sets it and a delayed coroutine clears
    /// it.
    /// </summary>
    public static bool isDragging;
    private const string _TAG = "MoreGamesCell";

    /// <summary>
    /// Keeps Update idle until Init has filled items, distance and panel.
    /// </summary>
    private bool isInitialize;


    //------------INITIALIZATION----------------

    /// <summary>
    /// initialize all
    /// </summary>
    public void Init()
    {
        panel = parent.GetComponent<RectTransform>();
        center = this.gameObject.GetComponent<RectTransform>();

        //finding game object with tags in child
        GetAllItems();

        // Must follow GetAllItems, since it positions the items that call just collected.
        SetPadding();

        distance = new float[items.Length];

        // Needs at least two items; cells at x 0 and 300 give 300, so item 2 snaps the panel to
        // -600.
        itemDistance = (int) Mathf.Abs(items[1].GetComponent<RectTransform>().anchoredPosition.x - items[0].GetComponent<RectTransform>().anchoredPosition.x);

        isInitialize = true;
    }

    /// <summary>
    /// finding game object with tag in child
    /// </summary>
    private void GetAllItems()
    {
        items = GameBehaviour.FindGameObjectsWithTagInChild(parent, _TAG);

        //creating pagination dots
        CreatePagination();
    }

    private void SetPadding()
    {
        float x = padding.x;
        float y = padding.y;

        // Starts at 1 so the first cell keeps its position; cell i lands at i times padding, so
        // padding (300, 0) puts cell 2 at x 600.
        for (int i = 1; i < items.Length; i++)
        {
            items[i].transform.localPosition = new Vector2(x, y);
            x += padding.x;
            y += padding.y;
        }
    }

    /// <summary>
    /// setting pagination for scrollRect to check how many items are inside scroller
    /// </summary>
    private void CreatePagination()
    {
        for (int i = 0; i < items.Length; i++)
        {
            GameObject temp = Instantiate(dot);

            temp.transform.parent = paginationParent.transform;

            temp.transform.localScale = PV.VECTOR_1;

            paginationDots.Add(temp);
        }
    }


    //-----------------SNAPPING EACH ITEM-----------

    void Update()
    {
        if (!isInitialize)
            return;

        for (int i = 0; i < items.Length; i++)
        {
            // World positions are compared, so the nearest item is the cell closest horizontally
            // to this object.
            distance[i] = Mathf.Abs(center.transform.position.x - items[i].transform.position.x);
        }

        float minimumDist = Mathf.Min(distance);

        for (int a = 0; a < items.Length; a++)
        {
            // Exact equality holds because minimumDist comes from this same array; on a tie, both
            // dots are selected and the later index wins minItemNum.
            if (minimumDist == distance[a])
            {
                minItemNum = a;
                Select(a);
            }
            else
            {
                Deselect(a);
            }
        }


        if(!isDragging)
        {
            // Targets the negated offset of the nearest cell, so minItemNum 3 with itemDistance
            // 300 gives -900.
            LerpToItem(minItemNum * -itemDistance);
        }

        //implementing OnMouseTouchUp if dragging is not supported
        OnMouseTouchUp();
    }

    private void Select(int index)
    {
        // Each dot needs a child named Image carrying an Image component; pure white marks the
        // selected one.
        paginationDots[index].gameObject.transform.Find("Image").gameObject.
            GetComponent<Image>().color = Colors.RGBA(255, 255, 255, 255); 
    }

    private void Deselect(int index)
    {
        // Alpha 128 of 255 leaves unselected dots about half transparent.
        paginationDots[index].gameObject.transform.Find("Image").gameObject.
           GetComponent<Image>().color = Colors.RGBA(255, 255, 255, 128);
    }

    void LerpToItem(int position)
    {
        // Covers 10 times deltaTime of the remaining gap each frame, about one sixth at 60 fps, so
        // motion slows near the target.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }


    //------------DRAGGING HANDELING-------------

    /// <summary>
    /// call whenever item is being dragged
    /// </summary>
    public void StartDragging()
    {
        isDragging = true;
    }

    public void EndDragging()
    {
        // Clearing is delayed so that a release arriving right after a drag still sees isDragging
        // set and opens no link.
        StartCoroutine(SetDragginToFalse());
    }

    IEnumerator SetDragginToFalse()
    {
        yield return PV.WAIT_FOR_P2;

        isDragging = false;
    }

    /// <summary>
    /// handel pointer down/up on touch events <return the selected cell's url and opens the link>
    /// </summary>
    private void OnMouseTouchUp()
    {
        // Acts only on the frame the primary button is released, raycasting the UI under the
        // pointer.
        if (Input.GetMouseButtonUp(0))
        {
            PointerEventData pe = new PointerEventData(EventSystem.current);

            //takes current touch world position
            pe.position = Input.mousePosition;

            List<RaycastResult> hits = new List<RaycastResult>();

            EventSystem.current.RaycastAll(pe, hits);

            // Every hit is scanned, so each overlapping tagged cell under the pointer opens its
            // own url.
            foreach (RaycastResult hit in hits)
            {
                GameObject go = hit.gameObject;

                //only if touch area is cell
                if (go.tag == _TAG && !isDragging)
                {
                    //opening link to new window
                    Application.OpenURL(go.GetComponent<GamesCell>().url);

                    Debug.Log(go.name);
                }
            }
        }
    }
}
