/// <summary>
/// Video ad purposes: incentive bonus or revival offer.
/// </summary>
public enum VideoType
{
    INCENTIVE_BONUS,
    REVIVAL_OFFER
}
