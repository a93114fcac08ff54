/*
 * Holds the ordered array of game levels that the menu indexes.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
    public GameLevel[] Levels;
}
