/*
 * Spawns pieces in pairs. One piece waits as a preview at NextBlockPoint with movement, grounding
 * and gravity off. InstantiateNext moves that preview to this spawner, turns those on, and creates
 * a new preview. Update spawns again once the active piece is gone, empty, grounded or
 * hard-dropped, after running the block counter check, unless a game-ending flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockInstantiate : MonoBehaviour
{
    [SerializeField]
    private GameObject[] Blocks = null;
    [SerializeField]
    private Transform NextBlockPoint = null;
    [SerializeField]
    private blockcounter blockCounter;

    GameObject LastSpawned;
    GameObject NextBlock;

    /// <summary> 配る順番に入っているインデックス配列 </summary>
    readonly List<int> Colors = new List<int>() { 0, 1, 2, 3 };
    readonly List<int> Minos = new List<int>() { 0, 1, 2, 3, 4, 5, 6 };

    int ColorsCount = 0;
    int MinoCount = 0;

    /// <summary>
    /// Bag draw: each list is reshuffled at the start of every cycle, so each of the 4 colors
    /// appears once per 4 pieces and each of the 7 shapes once per 7. The result is color*7+shape,
    /// in the range 0 to 27, so Blocks needs 28 entries; color 2 with shape 5 gives 19.
    /// </summary>
    private int GetMinoIndex()
    {
        if (ColorsCount % Colors.Count == 0)
        {
            // リストをシャッフル
            for (int i = 0; i < Colors.Count; i++)
            {
                int a = Random.Range(0, Colors.Count);
                int b = Random.Range(0, Colors.Count);
                int tmp = Colors[a];
                Colors[a] = Colors[b];
                Colors[b] = tmp;
            }
        }

        int currentColor = Colors[ColorsCount % Colors.Count];
        ColorsCount++;

        if (MinoCount % Minos.Count == 0)
        {
            // リストをシャッフル
            for (int i = 0; i < Minos.Count; i++)
            {
                int a = Random.Range(0, Minos.Count);
                int b = Random.Range(0, Minos.Count);
                int tmp = Minos[a];
                Minos[a] = Minos[b];
                Minos[b] = tmp;
            }
        }

        int currentMino = Minos[MinoCount % Minos.Count];
        MinoCount++;

        return currentColor * Minos.Count + currentMino;
    }

    private GameObject RandomInstantiate(Vector3 position)
    {
        var block = Blocks[GetMinoIndex()];
        return Instantiate(block, position, Quaternion.identity);
    }

    private void InstantiateNext()
    {
        LastSpawned = NextBlock;
        LastSpawned.transform.position = transform.position;
        LastSpawned.GetComponent<BlockMover>().enabled = true;
        LastSpawned.GetComponent<BoxGroundCheck>().enabled = true;
        LastSpawned.GetComponent<Rigidbody2D>().gravityScale = 1f;

        NextBlock = RandomInstantiate(NextBlockPoint.position);
        NextBlock.GetComponent<BlockMover>().enabled = false;
        NextBlock.GetComponent<BoxGroundCheck>().enabled = false;
        NextBlock.GetComponent<Rigidbody2D>().gravityScale = 0f;
    }

    // Start is called before the first frame update
    void Start()
    {
        // InstantiateNext promotes NextBlock, so a preview must exist before the first call.
        NextBlock = RandomInstantiate(NextBlockPoint.position);
        InstantiateNext();
    }

    // Update is called once per frame
    void Update()
    {
        if (ClearChecker.BlockOutOfField) return;
        // A destroyed piece compares equal to null in Unity, and childCount 0 means all of its
        // cells are gone.
        if (LastSpawned == null ||
            LastSpawned.transform.childCount == 0 ||
            LastSpawned.GetComponent<BoxGroundCheck>().IsGrounded ||
            LastSpawned.GetComponent<BlockMover>().HardDropped)
        {
            // This may set CountClear and load the win scene, which the next line checks before
            // spawning.
            blockCounter.BlockCountCheck();
            if (!ClearChecker.BlockOutOfField && !ClearChecker.CountClear && !ClearChecker.TimeUp) InstantiateNext();
        }
    }
}
