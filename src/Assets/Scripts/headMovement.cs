/*
 * Moves a single object on a grid with WASD, one cell every 50 frames, and records in path the
 * direction of each step on the cell it lands on. Grid cells map to world positions as (cell -
 * offset) * move, so the start cell (20, 20) sits at the world origin. A left click puts obj on
 * the cell the head came from, found by stepping back against the direction stored under the head.
 */
using UnityEngine;

public class headMovement : MonoBehaviour
{
    private Vector3 pos;
    private int[] dx = new int[4] { 1, -1, 0, 0 };
    private int[] dy = new int[4] { 0, 0, 1, -1 };
    private Quaternion rot = new Quaternion(0f, 0f, 0f, 0f);
    private int interval, dir, count;
    private int[] mloc = new int[2];
    private int[] tailLoc = new int[2];
    private int offset; //offset by 20 px aka 0.42 px per cell
    private float move;
    /// <summary>
    /// Static, so every instance shares one grid; an entry holds the direction code (0 right, 1
    /// left, 2 up, 3 down) of the step that entered that cell.
    /// </summary>
    private static int[,] path = new int[82, 82];
    public GameObject fprefabs;
    private Vector3 tailPos = new Vector3(0f, 0f, 1f);
    public GameObject obj;
    // Use this for initialization
    void Start()
    {
        dir = count = interval = 0;
        move = 0.42f;
        transform.position = pos;

        offset = 20;
        tailLoc[0] = tailLoc[1] = offset;
        mloc[0] = mloc[1] = offset;
        for (int i = 0; i < 42; i++)
            for (int z = 0; z < 42; z++)
                path[i, z] = -1;
        path[mloc[0], mloc[1]] = 0;//start loc  
    }

    // Update is called once per frame
    void Update()
    {
        interval += 1;
        //key control
        if (Input.GetKey(KeyCode.D))
        {
            dir = 0;
        }
        else if (Input.GetKey(KeyCode.A))
        {
            dir = 1;
        }
        else if (Input.GetKey(KeyCode.W))
        {
            dir = 2;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            dir = 3;
        }
        //digging tunnel )
        if (Input.GetMouseButtonDown(0))
        {
            tailLoc[0] = mloc[0];
            tailLoc[1] = mloc[1];
            // Step back one cell against the direction that brought the head here, e.g. a stored 2
            // (up) moves tailLoc one row down.
            int a = path[tailLoc[0], tailLoc[1]];
            tailLoc[0] += dx[a] * -1;
            tailLoc[1] += dy[a] * -1;
            tailPos.x = (tailLoc[0] - offset) * move;
            tailPos.y = (tailLoc[1] - offset) * move;
            obj.transform.position = tailPos;
        }

        if (interval >= 50)
        {
            // Clamping keeps the head inside the 82 by 82 array, so moving into an edge leaves it
            // on the edge cell.
            mloc[0] = Mathf.Clamp(mloc[0] + dx[dir], 0, path.GetLength(0) - 1);
            mloc[1] = Mathf.Clamp(mloc[1] + dy[dir], 0, path.GetLength(1) - 1);

            path[mloc[0], mloc[1]] = dir;

            pos.x = move * (mloc[0] - offset);
            pos.y = move * (mloc[1] - offset);
            transform.position = pos;
            interval = 0;
        }
    }
}
