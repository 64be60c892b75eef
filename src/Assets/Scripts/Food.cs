using UnityEngine;

/// <summary>
/// Relocates every 50 frames; Random.Range with ints excludes the maximum, so columns run -17..16
/// and rows -6..5 (column -17 lands at x = -7.14).
/// </summary>
public class Food : MonoBehaviour
{
    private Vector3 pos = new Vector3(0f, 0f, 1f);
    public int[] mloc = new int[2] { 0, 0 };
    private int interval;
    private float move;

    // Use this for initialization
    void Start()
    {
        move = 0.42f;
        interval = 0;
        generateCoord();
    }

    // Update is called once per frame
    void Update()
    {
        interval += 1;
        if (interval >= 50)
        {
            generateCoord();
            interval = 0;
        }
    }

    //funtion generates coordinates for new apple
    private void generateCoord()
    {
        mloc[0] = Random.Range(-17, 17);
        mloc[1] = Random.Range(-6, 6);
        pos.x = move * mloc[0];
        pos.y = move * mloc[1];
        transform.position = pos;
    }
}
