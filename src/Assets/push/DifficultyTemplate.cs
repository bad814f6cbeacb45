/*
 * Provides the difficulty table as a lazily loaded singleton from the Resources asset
 * DifficultyTable. If the asset is missing, it logs a warning and uses a freshly created instance
 * instead. GetLevelData returns one level's settings by index.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "QGJ9/Create Difficulty Table", fileName = "DifficultyTable")]
public class DifficultyTemplate : ScriptableObject
{
    private static readonly string ResourcePath = "DifficultyTable";
    [SerializeField]
    private DifficultyData[] levels;

    private static DifficultyTemplate instance;

    public DifficultyData[] Levels { get { return levels; } }

    public DifficultyData GetLevelData(int difficulty)
    {
        // Out-of-range indices, negative or too large, return null.
        if (difficulty >= 0 && difficulty < levels.Length) return levels[difficulty];
        return null;
    }

    public static DifficultyTemplate Instance
    {
        get
        {
            // Unity's null check is also true for a destroyed asset, so the table is reloaded
            // then.
            if (instance == null)
            {
                var file = Resources.Load(ResourcePath) as DifficultyTemplate;
                if (file == null)
                {
                    Debug.LogWarningFormat("ファイル {0} がありません。", ResourcePath);
                    instance = CreateInstance<DifficultyTemplate>();
                }
                else
                {
                    instance = file;
                }
            }
            return instance;
        }
    }
}

[System.Serializable]
public class DifficultyData
{
    public string Name;
    public bool ShowMarker;
    public float FallSpeed;
    public int Time;
    public int BlockCount;
}
