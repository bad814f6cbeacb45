/*
 * Shows the time limit and block count for whichever difficulty button currently has UI focus.
 * Update polls the EventSystem each frame and calls SetSelectedObject only when the selection
 * changes. A selection without a DifficultyButton leaves the texts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusUpdater : MonoBehaviour
{

    [SerializeField]
    private Text TimeValue;

    [SerializeField]
    private Text BlockValue;

    [SerializeField]
    private UnityEngine.EventSystems.EventSystem eventSystem;

    private GameObject previousSelected;

    void Update()
    {
        if (previousSelected == eventSystem.currentSelectedGameObject)
        {
            return;
        }

        previousSelected = eventSystem.currentSelectedGameObject;

        SetSelectedObject(previousSelected);
    }

    public void SetSelectedObject(GameObject objectToSelected)
    {
        if (objectToSelected == null)
        {
            return;
        }

        DifficultyButton difficultyObject = objectToSelected.GetComponent<DifficultyButton>();

        if (difficultyObject == null)
        {
            return;
        }

        int difficulty = difficultyObject.Difficulty;
        // These Get calls store defaults for a difficulty that has none yet, and they leave
        // SettingManager.Difficulty unchanged.
        int time = SettingManager.GetTimeCount(difficulty);
        int block = SettingManager.GetBlockCount(difficulty);
        TimeValue.text = time.ToString() + "秒";
        BlockValue.text = block.ToString() + "個";
    }
}
