/*
 * Runs a grid snake game on a 22 by 21 cell board, with an autopilot that can steer along a
 * precomputed cycle. Each cell of path holds -1 for empty, 0 to 3 for a body segment's direction
 * toward the next segment, 5 for food and 6 for the head, and sred holds the sprite drawn for the
 * same cell. Start builds the cycle table, creates the cell sprites, resets the board with again
 * and then places walls. Update advances the head one cell every speed frames and moves the tail
 * along the stored directions unless food was eaten.
 */
using UnityEngine;

public class generateScene : MonoBehaviour
{
    /// <summary>
    /// The board covers columns 0 to maxSizeX and rows 0 to maxSizeY, which is 22 by 21 = 462
    /// cells.
    /// </summary>
    private const int maxSizeX = 21, maxSizeY = 20;
    private int[] headpos = new int[2] { 0, 0 };
    private int[] tailPos = new int[2] { 0, 0 };
    private int[] foodPos = new int[2] { 0, 0 };
    private int[,] path = new int[maxSizeX + 2, maxSizeY + 2];         //working through array
    private int[,] preset = new int[maxSizeX + 2, maxSizeY + 2];       //presetting start loop
    /// <summary>
    /// Direction codes index these arrays: 0 right, 1 left, 2 up (+y), 3 down; path and preset
    /// store the same codes.
    /// </summary>
    private int[] dx = new int[4] { 1, -1, 0, 0 }, dy = new int[4] { 0, 0, 1, -1 };
    //walls
    GameObject[] wallsGameObject = new GameObject[126];
    SpriteRenderer[] wallsSprite = new SpriteRenderer[126];
    //textures
    public Sprite background;
    public Sprite player;
    public Sprite food;
    public Sprite wall;
    //background
    GameObject[,] obj = new GameObject[maxSizeX + 2, maxSizeY + 2];
    SpriteRenderer[,] sred = new SpriteRenderer[maxSizeX + 2, maxSizeY + 2];
    /// <summary>
    /// auto switches between the autopilot and WASD input; followThePath makes the autopilot skip
    /// its shortcuts and use only preset.
    /// </summary>
    private bool gameOver, auto, followThePath;
    /// <summary>
    /// interval counts frames since the last step, lastdir is the direction of the last step and
    /// blocks reversing, and length counts snake cells.
    /// </summary>
    private int dir, interval, lastdir, length;
    private float moveX, moveY;
    public float speed;
    private int nn;
    // Use this for initialization
    void Start()
    {
        // preset must be filled before any autopilot step reads it.
        createIntelligence();
        //PLACING BLOCKS    
        for (int i = 0; i <= maxSizeX; i++)
        {
            for (int z = 0; z <= maxSizeY; z++)
            {
                obj[i, z] = new GameObject("bk");
                sred[i, z] = obj[i, z].AddComponent<SpriteRenderer>();
            }
        }
        // again writes to every sred entry, so the cell sprites must exist first; it also sets
        // moveX and moveY, which placeWalls uses for wall positions, so it must run before
        // placeWalls.
        again();
        placeWalls();
    }

    // Update is called once per frame
    void Update()
    {
        interval += 1;
        //key control
        if (Input.GetKeyDown(KeyCode.Space) && gameOver)
        {
            // Returning here stops this Space press from also toggling followThePath, which again
            // has just reset to false.
            again();
            return;
        }
        //auto control - on ( enbable inteligence )
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            auto = !auto;
        }
        if ((Input.GetKeyDown(KeyCode.Space)))
        {
            followThePath = !followThePath;
        }
        if (!auto)
        {
            //KEYS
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
            // Ignore a key that would reverse into the body, e.g. lastdir 0 (right) with A held
            // keeps dir at 0.
            if ((lastdir == 0 && dir == 1) || (lastdir == 1 && dir == 0)) dir = lastdir;
            if ((lastdir == 2 && dir == 3) || (lastdir == 3 && dir == 2)) dir = lastdir;
        }
        else
        {
            //inteligence operating
            dir = preset[headpos[0], headpos[1]];
            // Shortcut: when the food is in the head's row and to its right, head straight for it,
            // but fall back to the cycle if any cell between them is taken or the food's column
            // holds a body cell in rows 1 and up.
            if (headpos[1] == foodPos[1] && headpos[0] < foodPos[0])
            {
                dir = 0;
                //-----> right
                for (int i = headpos[0] + 1; i < foodPos[0]; i++)
                {
                    if (path[i, headpos[1]] >= 0) dir = preset[headpos[0], headpos[1]];
                }
                //-----> top
                for (int k = 1; k <= maxSizeY; k++)
                {
                    if (path[foodPos[0], k] >= 0 && path[foodPos[0], k] != 5) dir = preset[headpos[0], headpos[1]];
                }
            }
            //snake on the wrong corner
            if ((headpos[0] > foodPos[0] || foodPos[1] == 0) && path[maxSizeX, (headpos[1])] == -1 && headpos[0] < maxSizeX && dir != 1 && dir != 2) dir = 0;
            // followThePath overrides both shortcuts so the snake stays on the cycle.
            if (followThePath) dir = preset[headpos[0], headpos[1]];
        }
        if (interval >= speed && !gameOver)
        {
            interval = 0;
            // Store this step's direction on the cell being left; the tail later reads it to know
            // where to move.
            path[headpos[0], headpos[1]] = dir;
            headpos[0] += dx[dir];
            headpos[1] += dy[dir];
            lastdir = dir;
            //gameOver statements
            if (headpos[0] < 0 || headpos[1] < 0 || headpos[0] > maxSizeX || headpos[1] > maxSizeY)
            {
                gameOver = true;
                return;
            }
            // The tail cell is not cleared yet, so stepping onto the current tail also ends the
            // game; only empty cells and food can be entered.
            if (path[headpos[0], headpos[1]] >= 0 && path[headpos[0], headpos[1]] != 5)
            {
                gameOver = true;
                return;
            }
            sred[headpos[0], headpos[1]].sprite = player;
            sred[headpos[0], headpos[1]].transform.localScale = new Vector3(0.1f, 0.11f, 1f);

            // No food here, so the length stays the same: the old tail cell is emptied and the
            // tail moves one cell along the direction stored in it.
            if (path[headpos[0], headpos[1]] != 5)
            {
                path[headpos[0], headpos[1]] = 6;


                //removing сharacter from the last loc

                int a = path[tailPos[0], tailPos[1]];
                path[tailPos[0], tailPos[1]] = -1;
                sred[tailPos[0], tailPos[1]].sprite = background;
                sred[tailPos[0], tailPos[1]].transform.localScale = new Vector3(0.1f, 0.1f, 1f);
                tailPos[0] += dx[a];
                tailPos[1] += dy[a];
                return;
            }
            // Food eaten: the tail stays put, so the snake grows by one cell, and new food is
            // spawned only while length is below 352.
            length += 1;
            path[headpos[0], headpos[1]] = 6;
            // creating new ananas
            if (length < 352) generateCoord();
        }
    }

    /// <summary>
    /// Draws random cells until it finds an empty one (path -1) and marks it 5 as food. The integer
    /// Random.Range excludes its upper bound, so food lands only in columns 0 to 20 and rows 0 to
    /// 19.
    /// </summary>
    private void generateCoord()
    {
        do
        {
            foodPos[0] = Random.Range(0, maxSizeX);
            foodPos[1] = Random.Range(0, maxSizeY);
        } while (path[foodPos[0], foodPos[1]] >= 0);
        path[foodPos[0], foodPos[1]] = 5;
        sred[foodPos[0], foodPos[1]].sprite = food;
        sred[foodPos[0], foodPos[1]].transform.localScale = new Vector3(0.1f, 0.11f, 1f);
    }

    /// <summary>
    /// Places 90 wall sprites in a frame one cell outside the board: rows -1 and 21 across columns
    /// -1 to 22, and columns -1 and 22 across rows 0 to 20, with the same scaled mapping as the
    /// cells.
    /// </summary>
    private void placeWalls()
    {
        // creating upper and lower walls
        int nn = 0;
        for (int j = -1; j <= 22; j++)
        {
            wallsGameObject[nn] = new GameObject("wall");
            wallsSprite[nn] = wallsGameObject[nn].AddComponent<SpriteRenderer>();
            wallsSprite[nn].sprite = wall;
            wallsSprite[nn].transform.localScale = new Vector3(0.1f, 0.12f, 1f);
            wallsSprite[nn++].transform.position = new Vector3((j - 15.5f) * moveX, -6 * moveY, 1f);

            wallsGameObject[nn] = new GameObject("wall");
            wallsSprite[nn] = wallsGameObject[nn].AddComponent<SpriteRenderer>();
            wallsSprite[nn].sprite = wall;
            wallsSprite[nn].transform.localScale = new Vector3(0.1f, 0.12f, 1f);
            wallsSprite[nn++].transform.position = new Vector3((j - 15.5f) * moveX, 16 * moveY, 1f);
        }
        // вертикальные
        for (int j = 0; j <= maxSizeY; j++)
        {
            wallsGameObject[nn] = new GameObject("wall");
            wallsSprite[nn] = wallsGameObject[nn].AddComponent<SpriteRenderer>();
            wallsSprite[nn].sprite = wall;
            wallsSprite[nn].transform.localScale = new Vector3(0.1f, 0.12f, 1f);
            wallsSprite[nn++].transform.position = new Vector3(-16.5f * moveX, (j - 5) * moveY, 1f);

            wallsGameObject[nn] = new GameObject("wall");
            wallsSprite[nn] = wallsGameObject[nn].AddComponent<SpriteRenderer>();
            wallsSprite[nn].sprite = wall;
            wallsSprite[nn].transform.localScale = new Vector3(0.1f, 0.12f, 1f);
            wallsSprite[nn++].transform.position = new Vector3(6.5f * moveX, (j - 5) * moveY, 1f);
        }
    }

    /// <summary>
    /// Resets the game: every cell becomes empty background, the snake becomes a two-cell column
    /// with the tail at (0,0) pointing up to the head at (0,1), as the cycle does, the autopilot is
    /// turned on and food is placed.
    /// </summary>
    private void again()
    {
        gameOver = followThePath = false;
        moveX = 0.71f; moveY = 0.6f;
        dir = lastdir = interval = 0;
        auto = true;
        length = 2;
        //reset things
        for (int i = 0; i <= maxSizeX; i++)
        {
            for (int z = 0; z <= maxSizeY; z++)
            {
                sred[i, z].sprite = background;
                sred[i, z].transform.localScale = new Vector3(0.1f, 0.1f, 1f);
                // Cell (i, z) is drawn at ((i - 15.5) * moveX, (z - 5) * moveY), e.g. cell (0,0)
                // at (-11.005, -3).
                sred[i, z].transform.position = new Vector3((i - 15.5f) * moveX, (z - 5) * moveY, 1f);
                path[i, z] = -1;
            }
        }
        //first tail block
        sred[0, 1].sprite = player;
        sred[0, 1].transform.localScale = new Vector3(0.1f, 0.11f, 1f);
        path[0, 1] = 6;
        headpos[0] = 0;
        headpos[1] = 1;
        //second tail block
        sred[0, 0].sprite = player;
        sred[0, 0].transform.localScale = new Vector3(0.1f, 0.11f, 1f);
        path[0, 0] = 2;
        tailPos[0] = 0;
        tailPos[1] = 0;
        //food place
        generateCoord();
        sred[foodPos[0], foodPos[1]].sprite = food;
        sred[foodPos[0], foodPos[1]].transform.localScale = new Vector3(0.1f, 0.11f, 1f);
    }

    /// <summary>
    /// Fills preset with a cycle through every cell: even columns go up and step right at row 20,
    /// odd columns go down and step right at row 1, and row 0 runs left back to column 0, whose row
    /// 0 points up.
    /// </summary>
    private void createIntelligence()
    {
        for (int i = 0; i <= 10; i++)
        {
            for (int j = 0; j < maxSizeY; j++)
            {
                preset[2 * i, j] = 2;
            }
            preset[2 * i, maxSizeY] = 0;
        }
        for (int i = 0; i <= 10; i++)
        {
            for (int j = 0; j <= maxSizeY; j++)
            {
                preset[2 * i + 1, j] = 3;
            }
            // Column 21 has no column to its right, so the next line sends it down to row 0
            // instead.
            preset[2 * i + 1, 1] = 0;
        }
        preset[maxSizeX, 1] = 3;
        for (int i = 1; i <= maxSizeX; i++)
        {
            preset[i, 0] = 1;
        }
    }
}
