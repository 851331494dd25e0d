/// <summary>
/// Keeps the factor by which collected credits are counted.
/// </summary>
public static class GameManager
{
    public static float creditMultiplier = 1f;

    public static void SetCreditMultiplier(float multiplier)
    {
        creditMultiplier = multiplier;
    }
}
