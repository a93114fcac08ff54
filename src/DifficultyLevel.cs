/*
 * Inspector-editable settings for one difficulty: a display name, an unlock rule, and multipliers
 * limited to 0 to 10 by the editor slider.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyLevel
{
    public string DifficultyLevelName;
    public bool AllFourPointsRequiredFromPreviousDiff;
    [Range(0, 10f)]
    public float DiffFactor;
    [Range(0, 10f)]
    public float DamageFactor;
    [Range(0, 10f)]
    public float EnemyHealthFactor;
    [Range(0, 10f)]
    public float ScoreFactor;
    [Range(0, 10f)]
    public float CashFactor;
}
