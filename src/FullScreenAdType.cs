/// <summary>
/// Full-screen ad kinds, including NONE for no ad.
/// </summary>
public enum FullScreenAdType
{
    INTERSTITIAL,
    REWARDED,
    NONE
}
