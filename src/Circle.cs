/*
 * Drives one ring of cells. Awake caches each cell's collider, sprite and star children once.
 * Every enable from the pool picks a spin, a color, a random set of gap cells and a size 1.4 times
 * the last stored size. Manage.Instance.activeCircles keeps rings front to back. Only the front
 * ring gets active-tagged gap colliders and a chance of a star, and Deactive pops it and promotes
 * the next ring. Update spins the ring and, during collapse, shrinks it toward zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Circle : MonoBehaviour
{
    /// <summary>
    /// Open gaps left: AssignEmptyCell counts up, CellCollider counts down, and dropping below 1
    /// retires the ring.
    /// </summary>
    public int remainingEmptyCircle;
    /// <summary>
    /// Set by CellCollider when the last gap fills; OnDisable clears it so a reused ring starts
    /// active.
    /// </summary>
    public bool isDeactivated;

    public GameObject child;
    public SpriteRenderer screenOverFlowChecker;
    public GameObject[] cells;
    public GameObject[] cellColliders;
    public GameObject[] cellSprites;
    public GameObject[] stars;
    public GameObject lastEmptyCell;
    public Color color;

    /// <summary>
    /// Signed degrees per second from RotationAngle; CircleCell also reads it to rotate the shot
    /// the other way.
    /// </summary>
    public float CIRCLE_ROTATION_SPEED;

    /// <summary>
    /// Gap count chosen on this activation; ActiveCollision arms exactly this many entries of
    /// uniqueCell.
    /// </summary>
    private int length;
    private List<int> uniqueCell = new List<int>();
    private List<int> emtpyCellIndex = new List<int>();

    private void Awake()
    {
        // Unity runs Awake before the first OnEnable, so the arrays filled by Init exist when
        // Active runs.
        Init();
    }

    private void OnEnable()
    {
        Active();
    }

    private void Init()
    {
        cells = GameBehaviour.FindGameObjectsWithTagInChild(child, CONSTANT.TAG_CIRCLE_CELL);

        cellColliders = new GameObject[cells.Length];
        cellSprites = new GameObject[cells.Length];
        stars = new GameObject[cells.Length];

        for (int i = 0; i < cells.Length; i++)
        {
            // Each cell must have children named CellCollider, CellSprite and Star; otherwise Find
            // returns null and .gameObject throws.
            cellColliders[i] = cells[i].transform.Find("CellCollider").gameObject;
            cellSprites[i] = cells[i].transform.Find("CellSprite").gameObject;
            stars[i] = cells[i].transform.Find("Star").gameObject;
            stars[i].gameObject.SetActive(false);
            // Every collider starts inactive; only ActiveCollision arms gaps once the ring reaches
            // the front.
            cellColliders[i].tag = CONSTANT.TAG_INACTIVE_CELL_COLLIDER;
        }
    }

    private void Active()
    {
        // Zeroed before AssignEmptyCell counts the new gaps back up.
        remainingEmptyCircle = 0;
        CIRCLE_ROTATION_SPEED = RotationAngle();
        AssignColor();
        AssignEmptyCell();
        AssignSize();
    }

    /// <summary>
    /// Always removes the front ring and fades it out, then promotes the next one. If none is queued
    /// and no spawn is pending, one is created at once so a front ring exists.
    /// </summary>
    public void Deactive()
    {
        Manage.Instance.activeCircles.RemoveAt(0);
        // The next ring is now at the front: arm its gaps and maybe give it a star.
        if (Manage.Instance.activeCircles.Count > 0)
        {
            Manage.Instance.activeCircles[0].GetComponent<Circle>().ActiveCollision();
            Manage.Instance.activeCircles[0].GetComponent<Circle>().AssignRandomStar();
            Manage.Instance.RegenSize();
        }
        else if (!Difficulty.setupTriggered)
        {
            Difficulty.setupTriggered = true;
            Difficulty.SetUpCircles();
            Manage.Instance.activeCircles[0].GetComponent<Circle>().ActiveCollision();
            Manage.Instance.activeCircles[0].GetComponent<Circle>().AssignRandomStar();
            Manage.Instance.RegenSize();
        }
        // The fade-out runs on every path, after the queue has been updated.
        StartCoroutine(OnDeactivating());

    }

    private IEnumerator OnDeactivating()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            // Disarming every collider at once stops hits from registering on this ring while it
            // fades.
            cellColliders[i].tag = CONSTANT.TAG_INACTIVE_CELL_COLLIDER;
            StartCoroutine(Action.FadeTo(cellSprites[i], -1.0f, 0.4f));
        }

        yield return PV.WAIT_FOR_P2;
        yield return PV.WAIT_FOR_P2;

        // Disabling triggers OnDisable, which resets tags, transform and flag for pool reuse.
        this.gameObject.SetActive(false);
    }

    public void AssignRandomStar()
    {
        // Random.Range with ints excludes the max, so 0..4 gives a 1 in 5 chance; the star goes on
        // the first gap chosen.
        if (IsNeedToShowStar())
        {
            stars[emtpyCellIndex[0]].SetActive(true);
        }
    }

    private void AssignColor()
    {
        // With no ColorBank, the ring keeps its previous color.
        if (ColorBank.Instance != null)
        {
            this.color = ColorBank.Instance.GetColor(ColorBank.currentColors);
        }

        for (int i = 0; i < cells.Length; i++)
        {
            stars[i].SetActive(false);
            // Re-enables every sprite, including gaps hidden on an earlier activation, before
            // AssignEmptyCell hides the new ones.
            cellSprites[i].GetComponent<SpriteRenderer>().enabled = true;
            cellSprites[i].GetComponent<SpriteRenderer>().color = color;
            StartCoroutine(Action.FadeTo(cellSprites[i], 1.2f, 0.2f));
        }

        // The sprites above got the bank color with its own alpha; only the stored copy, which
        // CircleCell blends toward, is forced opaque.
        this.color = new Color(this.color.r, this.color.g, this.color.b, 1.0f);
    }

    private void AssignEmptyCell()
    {
        // The integer range is 1..MAX_EMPTY_CELL inclusive; for example, MAX 2 gives 1 or 2.
        length = Random.Range(1, Difficulty.MAX_EMPTY_CELL + 1);
        if (Difficulty.MAX_EMPTY_CELL >= 2)
        {
            // Only at the exact scores 11, 50 and 100 is the count overridden: it becomes MAX with
            // chance 1/4, 1/3 or 1/2, and 1 otherwise.
            switch (ScoreManager.score)
            {
                case 11: length = Random.Range(1, 5) == 4 ? Difficulty.MAX_EMPTY_CELL : 1; break;
                case 50: length = Random.Range(1, 4) == 3 ? Difficulty.MAX_EMPTY_CELL : 1; break;
                case 100: length = Random.Range(1, 3) == 2 ? Difficulty.MAX_EMPTY_CELL : 1; break;
            }
        }
        else
        {
            length = 1;
        }

        uniqueCell.Clear();
        for (int i = 0; i < length; i++)
        {
            // Each call adds to uniqueCell; the resulting entries are used as cell indices below.
            GameBehaviour.UniqueRandomNumber(3, 2, uniqueCell);
        }

        emtpyCellIndex.Clear();
        for (int i = 0; i < length; i++)
        {
            // After the loop, lastEmptyCell holds the collider of the last gap chosen.
            lastEmptyCell = cellColliders[uniqueCell[i]];
            cellSprites[uniqueCell[i]].GetComponent<SpriteRenderer>().enabled = false;
            emtpyCellIndex.Add(uniqueCell[i]);
            remainingEmptyCircle++;
        }
    }

    public void ActiveCollision()
    {
        for (int i = 0; i < length; i++)
        {
            cellColliders[(uniqueCell[i])].tag = CONSTANT.TAG_ACTIVE_CELL_COLLIDER;
        }
    }

    private static bool IsNeedToShowStar()
    {
        return Random.Range(0, 5) == 1 ? true : false;
    }

    private void AssignSize()
    {
        // Compounds on the stored size; for example, 2.0 becomes 2.8, and Difficulty refreshes the
        // stored value from the outermost ring each gameplay frame.
        Difficulty.LAST_CELL_SIZE *= 1.4f;
        child.transform.localScale = new Vector3(Difficulty.LAST_CELL_SIZE, Difficulty.LAST_CELL_SIZE, 1.0f);
    }

    private float RotationAngle()
    {

        // Flips the shared side on each activation, so consecutive rings spin opposite ways at
        // half the current speed; for example, 150 gives -75 and then +75.
        if (GlobalData.angleSide == 1)
        {
            GlobalData.angleSide = -1;
            return -(Difficulty.CURRENT_CIRCLE_ROTATION_SPEED / 2.0f);
        }
        else
        {
            GlobalData.angleSide = 1;
            return Difficulty.CURRENT_CIRCLE_ROTATION_SPEED / 2.0f;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            cellColliders[i].tag = CONSTANT.TAG_INACTIVE_CELL_COLLIDER;
        }
        this.gameObject.transform.localPosition = PV.VECTOR_0;
        this.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        this.gameObject.transform.localScale = PV.VECTOR_1;
        isDeactivated = false;
    }

    private void Update()
    {
        // Each frame moves the scale a fraction CURRENT_ZOOM_SPEED × deltaTime of the way toward
        // zero.
        if (GlobalData.willCollapse && !GlobalData.isInTutorial)
            child.transform.localScale = Vector3.Lerp(child.transform.localScale, PV.VECTOR_0, Difficulty.CURRENT_ZOOM_SPEED * Time.deltaTime);

        // The ring stops spinning during a tutorial pause and outside gameplay.
        if (!Tutorial.doPause && GlobalData.isInGamePlay)
            this.gameObject.transform.Rotate(Vector3.forward * CIRCLE_ROTATION_SPEED * Time.deltaTime);
    }
}
