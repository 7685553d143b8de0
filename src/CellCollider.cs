/*
 * Each frame, checks whether the moving shot's collider sprite overlaps this cell's sprite. If the
 * cell is an armed gap during gameplay, the hit fills it: it adds score outside the tutorial,
 * shows the cell sprite, counts down the ring's open gaps and collects any star. It then flips the
 * shot's spin side and retires the shot. If the overlap is not on an armed gap, and the ray sprite
 * also touches this cell's sprite during non-tutorial gameplay, the cell blinks and the game ends.
 */
using System.Collections;
using UnityEngine;

public class CellCollider : MonoBehaviour
{
    public Circle circle;
    public SpriteRenderer sprite;
    public GameObject cellSprite;
    public GameObject star;

    private void Update()
    {
        // Skip rings already retiring, so a filled ring cannot score again while it fades out.
        if (circle.isDeactivated)
            return;

        if (SpriteCollider.IsInCollision(Manage.Instance.circleCell.spriteCollider, sprite))
        {
            // Only Circle.ActiveCollision sets the active tag, and only on the front ring's gap
            // cells.
            if (this.gameObject.tag == CONSTANT.TAG_ACTIVE_CELL_COLLIDER && GlobalData.isInGamePlay)
            {
                // Retagging before anything else makes the hit count once, because later frames of
                // the same overlap fail this tag check.
                this.gameObject.tag = CONSTANT.TAG_INACTIVE_CELL_COLLIDER;

                if (!GlobalData.isInTutorial)
                    ScoreManager.Instance.IncreaseScore();

                // Showing the sprite visibly fills the gap that Circle.AssignEmptyCell hid.
                cellSprite.GetComponent<SpriteRenderer>().enabled = true;
                circle.remainingEmptyCircle--;

                // For example, a ring with 2 gaps drops to 1 on the first hit and to 0 on the
                // second, which retires it.
                if (circle.remainingEmptyCircle < 1)
                {
                    // The flag is set before Deactive so that this Update and the other cells of
                    // the ring stop reacting at once.
                    circle.isDeactivated = true;
                    circle.Deactive();
                }

                if (star.activeSelf)
                {
                    star.SetActive(false);
                    Debug.Log("Enter");
                    Manage.Instance.starParticle.gameObject.transform.position = star.transform.position;
                    Manage.Instance.starParticle.Stop();
                    Manage.Instance.starParticle.Play();
                    ScoreManager.GiveStar();
                    SoundManager.Instance.PlaySound(SoundManager.Instance.starCollect);
                }
                // Toggles between 1 and -1; CircleCell.GetRotateDirection reads this value.
                GlobalData.circleCellAngleSide = GlobalData.circleCellAngleSide == 1 ? -1 : 1;

                // Re-read the front ring, because Deactive above may have removed index 0 and
                // promoted the next ring.
                Manage.Instance.activeCircle = Manage.Instance.activeCircles[0];
                Manage.Instance.firstCircle = Manage.Instance.activeCircle.GetComponent<Circle>();
                // Retiring the shot also spawns its replacement through CircleCell.Active.
                Manage.Instance.circleCell.Deactive();
            }
            else if (GlobalData.isInGamePlay && !GlobalData.isInTutorial && SpriteCollider.IsInCollision(Manage.Instance.rayCollisionSprite, cellSprite.GetComponent<SpriteRenderer>()))
            {
                StartCoroutine(Blink());
                Manage.Instance.GameOver();
            }
        }
    }

    /// <summary>
    /// Alternates between blink colors 0 and 1 three times each, with one change every 0.1 s, for
    /// about 0.6 s in total.
    /// </summary>
    private IEnumerator Blink()
    {
        var duration = 0.1f;

        StartCoroutine(Action.ChangeColor(cellSprite, ColorBank.Instance.blinkColors[0], duration));

        yield return PV.Wait(duration);
        StartCoroutine(Action.ChangeColor(cellSprite, ColorBank.Instance.blinkColors[1], duration));

        yield return PV.Wait(duration);
        StartCoroutine(Action.ChangeColor(cellSprite, ColorBank.Instance.blinkColors[0], duration));

        yield return PV.Wait(duration);
        StartCoroutine(Action.ChangeColor(cellSprite, ColorBank.Instance.blinkColors[1], duration));

        yield return PV.Wait(duration);
        StartCoroutine(Action.ChangeColor(cellSprite, ColorBank.Instance.blinkColors[0], duration));

        yield return PV.Wait(duration);
        StartCoroutine(Action.ChangeColor(cellSprite, ColorBank.Instance.blinkColors[1], duration));

        yield return PV.Wait(duration);
    }
}
