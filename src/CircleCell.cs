/*
 * Runs the shot cell at the center. It rotates against the front ring, eases its tint toward that
 * ring's color, and Fire zooms it outward. If the score is unchanged 0.2 s later, the shot missed
 * and the game ends outside the tutorial. Deactive fades it, takes a replacement from ObjectPool
 * at the last stored rotation, and disables this one. The static fields fireDist and lastRotation
 * carry state across instances.
 */
using System.Collections;
using UnityEngine;

public class CircleCell : MonoBehaviour
{
    public GameObject child;
    public GameObject cellSprite;
    public SpriteRenderer spriteCollider;
    public SpriteRenderer spriteRenderer;
    private Rigidbody2D rb;

    /// <summary>
    /// Zoom target for Fire, shared by all instances; during collapse it shrinks toward zero along
    /// with the rings.
    /// </summary>
    public static Vector2 fireDist;
    /// <summary>
    /// Stored every frame so that a replacement from Active starts at the angle the previous shot
    /// had.
    /// </summary>
    private static Quaternion lastRotation;

    public static Vector3 GetRotateDirection()
    {
        return GlobalData.circleCellAngleSide == 1 ? Vector3.forward : Vector3.back;
    }

    public void Fire()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.shootingSound);
        StartCoroutine(OnFire());
    }

    private void AssignColor()
    {
        // A 5 × deltaTime blend eases the color over many frames, about 0.083 per frame at 60 fps;
        // the parent sprite blends from this renderer's color at 25 × deltaTime, so it follows
        // faster.
        spriteRenderer.color = Color.Lerp(spriteRenderer.color, Manage.Instance.activeCircle.GetComponent<Circle>().color, 5.0f * Time.deltaTime);
        Manage.Instance.parentCircleCellSprite.color = Color.Lerp(spriteRenderer.color, Manage.Instance.activeCircle.GetComponent<Circle>().color, 25.0f * Time.deltaTime);
    }

    private IEnumerator OnFire()
    {
        // CellCollider raises the score on a gap hit, so an unchanged score after the 0.1 s zoom
        // and the 0.2 s wait means a miss.
        var score = ScoreManager.score;
        StartCoroutine(Action.ZoomTo(child, fireDist, 0.1f));
        yield return PV.Wait(0.2f);

        if (score == ScoreManager.score)
        {
            if (!GlobalData.isInTutorial && GlobalData.isInGamePlay)
                Manage.Instance.GameOver();
        }

        Deactive();
    }

    public void Deactive()
    {
        StartCoroutine(Action.FadeTo(cellSprite, -1.0f, 0.2f));
        // The replacement is made and assigned to Manage.Instance.circleCell before this object is
        // disabled.
        Active();
        this.gameObject.SetActive(false);
    }

    public static void Active()
    {
        var o = ObjectPool.Get.Object(Manage.Instance.circleCellPrefab, Manage.Instance.parentCircleCell.transform, Manage.Instance.circleCells);
        o.transform.rotation = lastRotation;
        Manage.Instance.circleCell = o.GetComponent<CircleCell>();

        if (GlobalData.currentLevel == 1)
            o.GetComponent<CircleCell>().spriteRenderer.sprite = Manage.Instance.level1CellSprite;
        else
            o.GetComponent<CircleCell>().spriteRenderer.sprite = Manage.Instance.level2CellSprite;

        o.SetActive(true);
    }

    private void OnDisable()
    {
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        this.gameObject.transform.localScale = PV.VECTOR_4_P5;
        spriteRenderer.color = PV.RGBA_255_0;

        child.transform.localScale = PV.VECTOR_1;
    }

    private void Update()
    {
        AssignColor();

        if (GlobalData.willCollapse && !GlobalData.isInTutorial)
            fireDist = Vector2.Lerp(fireDist, PV.VECTOR_0, Difficulty.CURRENT_ZOOM_SPEED * Time.deltaTime);

        if (!Tutorial.doPause)
        {
            // Spins opposite to the front ring, and the main center sprite copies the resulting
            // rotation.
            this.gameObject.transform.Rotate(Vector3.forward * -Manage.Instance.firstCircle.CIRCLE_ROTATION_SPEED * Time.deltaTime);
            Manage.Instance.mainCenterSprite.gameObject.transform.rotation = this.transform.rotation;
        }

        lastRotation = this.gameObject.transform.rotation;
    }
}
