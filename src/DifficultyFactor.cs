/*
 * Holds the selected difficulty's multipliers as shared static state; UpdateDifficulty copies them
 * from a DifficultyLevel, and each Calculate method scales a value by one of them.
 */
using UnityEngine;

public static class DifficultyFactor
{
    /// <summary>
    /// All factors start at 1, so values pass through unchanged until UpdateDifficulty runs.
    /// </summary>
    public static float DiffFactor = 1;
    private static float DamageFactor = 1;
    private static float EnemyHealthFactor = 1;
    private static float ScoreFactor = 1;
    private static float CashFactor = 1;

    public static float CalculateDamage(float current)
    {
        return DamageFactor * current;
    }

    public static float CalculateHealth(float current)
    {
        return EnemyHealthFactor * current;
    }

    public static float CalculateScore(float current)
    {
        return ScoreFactor * current;
    }

    public static float CalculateCash(float current)
    {
        return current * CashFactor;
    }

    public static void UpdateDifficulty(DifficultyLevel level)
    {
        DiffFactor = level.DiffFactor;
        DamageFactor = level.DamageFactor;
        EnemyHealthFactor = level.EnemyHealthFactor;
        ScoreFactor = level.ScoreFactor;
        CashFactor = level.CashFactor;
    }
}
