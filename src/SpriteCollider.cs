/*
 * Static overlap tests between two sprite renderers, using world bounds or transform positions.
 * The position-based tests measure against the first sprite's size only, so swapping the arguments
 * can change the result.
 */
using UnityEngine;

public class SpriteCollider
{
    public static bool IsCollided(SpriteRenderer sr1, SpriteRenderer sr2)
    {
        return sr1.bounds.Intersects(sr2.bounds);
    }

    public static bool IsContains(SpriteRenderer sr1, SpriteRenderer sr2)
    {
        Bounds b1 = sr1.bounds;
        // True when the second sprite's bounds center lies inside the first's bounds, even if the
        // second's edges stick out.
        return b1.Contains(sr2.bounds.center);
    }

    public static bool IsInCollision(SpriteRenderer spriteRenderer1, SpriteRenderer spriteRenderer2)
    {
        // Pivot distance must be under the first sprite's full width and height, so with width 2,
        // pivots 1.9 apart on x still count.
        if ((Mathf.Abs(spriteRenderer1.gameObject.transform.position.x - spriteRenderer2.gameObject.transform.position.x) < spriteRenderer1.bounds.size.x) &&
            (Mathf.Abs(spriteRenderer1.gameObject.transform.position.y - spriteRenderer2.gameObject.transform.position.y) < spriteRenderer1.bounds.size.y))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool IsCollision(SpriteRenderer spriteRenderer1, SpriteRenderer spriteRenderer2)
    {
        // Uses half of the first sprite's size, so with width 2 the pivots must be under 1 apart
        // on x.
        if ((Mathf.Abs(spriteRenderer1.gameObject.transform.position.x - spriteRenderer2.gameObject.transform.position.x) < spriteRenderer1.bounds.size.x / 2) &&
            (Mathf.Abs(spriteRenderer1.gameObject.transform.position.y - spriteRenderer2.gameObject.transform.position.y) < spriteRenderer1.bounds.size.y / 2))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool IsCircleInCollision(SpriteRenderer spriteRenderer1, SpriteRenderer spriteRenderer2)
    {
        // Treats each sprite as a circle whose diameter is its bounds width, so widths 2 and 4
        // collide when centers are closer than 3.
        return (Mathf.Abs(spriteRenderer1.bounds.size.x + spriteRenderer2.bounds.size.x) / 2 >
               (Mathf.Sqrt(Mathf.Pow(spriteRenderer2.bounds.center.x - spriteRenderer1.bounds.center.x, 2)
                  + Mathf.Pow(spriteRenderer2.bounds.center.y - spriteRenderer1.bounds.center.y, 2))));
    }
}
