/*
 * SetDifficulty copies this button's serialized difficulty index into the shared
 * SettingManager.Difficulty value.
 */
using UnityEngine;

public class DifficultyButton : MonoBehaviour
{
    [SerializeField]
    int difficulty;
    public int Difficulty { get { return difficulty; } }

    public void SetDifficulty()
    {
        SettingManager.Difficulty = difficulty;
    }
}
