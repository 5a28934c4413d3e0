/*
 * Moves the attached camera each physics step toward a point that frames all living players and,
 * if followItems is set, all objects tagged Item, and pulls back as they spread apart. FixedUpdate
 * rebuilds a bounding box from their positions and aims at its midpoint. It derives depth from the
 * box's width and height and eases the camera part of the way there. Start must run first, since
 * it caches the players and the Camera component.
 */
using UnityEngine;

public class FollowCharacters : MonoBehaviour
{
    public float adjustmentSpeed = 0.04f;
    public float horizontalPush;
    public float verticalPush;
    public float minimalDistance;
    public bool followPlayers;
    public bool followItems;
    public int shakeFrames = 0;
    public bool shakeOnZ = false;
    public float shakeIntensity = 1;
    public int shakeCicleLength = 1;

    private GameObject[] players;
    private GameObject[] items;
    private GameObject[] followedItems;
    /// <summary>
    /// Top-left holds the smallest x and the largest y seen, and bottom-right holds the largest x
    /// and the smallest y.
    /// </summary>
    private Vector3 boundingBoxTopLeftPoint;
    private Vector3 boundingBoxBottomRightPoint;
    private Vector3 center;
    private new Camera camera;
    private Random random;
    private Vector3 shake;
    private int frameNumber;

    // Use this for initialization
    void Start()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        boundingBoxTopLeftPoint = new Vector3(0, 0, 0);
        boundingBoxBottomRightPoint = new Vector3(0, 0, 0);
        center = new Vector3(0, 0, 0);
        camera = GetComponent(typeof(Camera)) as Camera;
        random = new Random();
        shake = Vector3.zero;
        frameNumber = 0;
    }

    void FixedUpdate()
    {
        frameNumber++;

        // The box starts at the first player's position, so it is never empty even when nothing
        // else is counted.
        boundingBoxTopLeftPoint = players[0].transform.position;
        boundingBoxBottomRightPoint = players[0].transform.position;
        // Items are looked up again on every step, so ones spawned or destroyed at runtime are
        // picked up.
        items = GameObject.FindGameObjectsWithTag("Item");

        if (followPlayers)
        {
            foreach (GameObject player in players)
            {
                if(!player.GetComponent<CCharacterController>().isDead)
                {
                    boundingBoxTopLeftPoint.x = boundingBoxTopLeftPoint.x < player.transform.position.x ? boundingBoxTopLeftPoint.x : player.transform.position.x;
                    // A player extends the box a full collider height above its position but only
                    // half a height below it.
                    boundingBoxTopLeftPoint.y = boundingBoxTopLeftPoint.y > player.transform.position.y + player.GetComponent<Collider>().bounds.size.y  ? boundingBoxTopLeftPoint.y : player.transform.position.y + player.GetComponent<Collider>().bounds.size.y;
                    boundingBoxBottomRightPoint.x = boundingBoxBottomRightPoint.x > player.transform.position.x ? boundingBoxBottomRightPoint.x : player.transform.position.x;
                    boundingBoxBottomRightPoint.y = boundingBoxBottomRightPoint.y < player.transform.position.y - player.GetComponent<Collider>().bounds.size.y / 2f ? boundingBoxBottomRightPoint.y : player.transform.position.y - player.GetComponent<Collider>().bounds.size.y / 2f;
                }
            }
        }

        if (followItems)
        {
            foreach (GameObject item in items)
            {
                boundingBoxTopLeftPoint.x = boundingBoxTopLeftPoint.x < item.transform.position.x ? boundingBoxTopLeftPoint.x : item.transform.position.x;
                boundingBoxTopLeftPoint.y = boundingBoxTopLeftPoint.y > item.transform.position.y ? boundingBoxTopLeftPoint.y : item.transform.position.y;
                boundingBoxBottomRightPoint.x = boundingBoxBottomRightPoint.x > item.transform.position.x ? boundingBoxBottomRightPoint.x : item.transform.position.x;
                boundingBoxBottomRightPoint.y = boundingBoxBottomRightPoint.y < item.transform.position.y ? boundingBoxBottomRightPoint.y : item.transform.position.y;
            }
        }

        center = (boundingBoxTopLeftPoint + boundingBoxBottomRightPoint) / 2;
        float horizontalDistance = boundingBoxBottomRightPoint.x - boundingBoxTopLeftPoint.x;
        float verticalDistance = boundingBoxTopLeftPoint.y - boundingBoxBottomRightPoint.y;
        // Depth grows with the larger weighted spread. Example: minimalDistance -10, width 8 with
        // horizontalPush 0.5 and height 3 with verticalPush 1 give max(4, 3) = 4, so z = -14.
        float cameraDistance = minimalDistance - System.Math.Max(horizontalDistance * horizontalPush, verticalDistance * verticalPush);
        center.z = cameraDistance;

        shake = new Vector3(Random.Range(-shakeIntensity, shakeIntensity), Random.Range(-shakeIntensity, shakeIntensity), shakeOnZ ? Random.Range(-shakeIntensity, shakeIntensity) : 0);
        if (shakeFrames > 0)
        {
            shakeFrames--;
        }

        // The camera moves by adjustmentSpeed of the remaining gap, so 0.04 with a 10-unit gap
        // moves it 0.4. Shake is added only while shakeFrames is still above zero after the
        // decrement and frameNumber is a multiple of shakeCicleLength. With shakeFrames 3 and
        // cycle length 1 the camera shakes for two steps, and a cycle length of zero makes the
        // modulo throw.
        camera.transform.position = camera.transform.position + (center - camera.transform.position) * adjustmentSpeed + ((shakeFrames > 0 && (frameNumber % shakeCicleLength == 0)) ? shake : Vector3.zero);
    }
}
