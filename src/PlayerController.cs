/*
 * Steers the runner. Horizontal drags build a clamped sideways target, and each physics step moves
 * the model there and pushes the whole player forward unless rays find obstacles. Update only
 * writes targetPlayerX and FixedUpdate reads it, and both act only while the game controller's
 * gameStarted flag is true. Other scripts reach the player through the static Instance, and Reset
 * returns it to the origin.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;
    public Transform playerModel;
    float speed = 0.15f;
    bool pressed;
    Vector2 touchPos;
    /// <summary>
    /// Pixels per one percent of screen width, set once in Awake, so drag length is measured in
    /// screen percent rather than pixels.
    /// </summary>
    float scrPerc;
    float targetPlayerX;
    /// <summary>
    /// Half-width of the sideways range, which keeps targetPlayerX within -border to border.
    /// </summary>
    public float border = 2;

    private void Awake()
    {
        Instance = this;
        scrPerc = Screen.width / 100f;
    }

    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            pressed = true;
        }
        if (Input.GetKey(KeyCode.Mouse0) && GameController.Instance.gameStarted == true)
        {
            Vector2 curPos = Input.mousePosition;

            // touchPos is zero on the first held frame after a release, so that frame only stores
            // a start point and applies no move.
            if (touchPos != Vector2.zero)
            {
                // Dragging right lowers the target and dragging left raises it. With border 2 on a
                // 1000-pixel screen, scrPerc is 10, so a 50-pixel drag is 5 percent, deltaX = 0.04
                // * 5 = 0.2, and the target moves 0.4. A half-screen drag spans the full range.
                if (curPos.x >= touchPos.x)
                {
                    float deltaX = (border / 50) * ((curPos.x - touchPos.x) / scrPerc);
                    targetPlayerX -= deltaX * 2;

                }
                else
                {
                    float deltaX = (border / 50) * ((touchPos.x - curPos.x) / scrPerc);
                    targetPlayerX += deltaX * 2;
                }
                if (targetPlayerX < -border)
                {
                    targetPlayerX = -border;
                }
                if (targetPlayerX > border)
                {
                    targetPlayerX = border;
                }
            }
            touchPos = curPos;
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            pressed = false;
            touchPos = Vector2.zero;
        }
    }
    private void FixedUpdate()
    {
        if (GameController.Instance.gameStarted == true)
        {
            // Three side rays at the front, back and middle of the model, reaching 0.15 past the
            // target, block a sideways move into or across an obstacle. If any hits, the model stays
            // put this tick while the target is kept.
            float sideDistance = Mathf.Abs(targetPlayerX - playerModel.localPosition.x) + 0.15f;
            if (targetPlayerX > playerModel.localPosition.x)
            {
                Ray ray = new Ray(new Vector3(playerModel.position.x, 0.2f, playerModel.position.z + 0.13f), new Vector3(playerModel.position.x + 1f, 0.2f, playerModel.position.z + 0.13f) - new Vector3(playerModel.position.x, 0.2f, playerModel.position.z + 0.13f));
                Ray ray1 = new Ray(new Vector3(playerModel.position.x, 0.2f, playerModel.position.z - 0.35f), new Vector3(playerModel.position.x + 1f, 0.2f, playerModel.position.z - 0.35f) - new Vector3(playerModel.position.x, 0.2f, playerModel.position.z - 0.35f));
                Ray ray2 = new Ray(new Vector3(playerModel.position.x, 0.2f, playerModel.position.z), new Vector3(playerModel.position.x + 1f, 0.2f, playerModel.position.z) - new Vector3(playerModel.position.x, 0.2f, playerModel.position.z));
                // Each ray's direction is one unit along world x, so it only sets the side being
                // tested.
                if (!Physics.Raycast(ray, sideDistance, LayerMask.GetMask("Obstakles")) && !Physics.Raycast(ray1, sideDistance, LayerMask.GetMask("Obstakles")) && !Physics.Raycast(ray2, sideDistance, LayerMask.GetMask("Obstakles")))
                {
                    playerModel.localPosition = new Vector3(targetPlayerX, 0, 0);
                }
            }
            else if (targetPlayerX < playerModel.localPosition.x)
            {
                Ray ray = new Ray(new Vector3(playerModel.position.x, 0.2f, playerModel.position.z + 0.13f), new Vector3(playerModel.position.x - 1f, 0.2f, playerModel.position.z + 0.13f) - new Vector3(playerModel.position.x, 0.2f, playerModel.position.z + 0.13f));
                Ray ray1 = new Ray(new Vector3(playerModel.position.x, 0.2f, playerModel.position.z - 0.35f), new Vector3(playerModel.position.x - 1f, 0.2f, playerModel.position.z - 0.35f) - new Vector3(playerModel.position.x, 0.2f, playerModel.position.z - 0.35f));
                Ray ray2 = new Ray(new Vector3(playerModel.position.x, 0.2f, playerModel.position.z), new Vector3(playerModel.position.x - 1f, 0.2f, playerModel.position.z) - new Vector3(playerModel.position.x, 0.2f, playerModel.position.z));
                if (!Physics.Raycast(ray, sideDistance, LayerMask.GetMask("Obstakles")) && !Physics.Raycast(ray1, sideDistance, LayerMask.GetMask("Obstakles")) && !Physics.Raycast(ray2, sideDistance, LayerMask.GetMask("Obstakles")))
                {
                    playerModel.localPosition = new Vector3(targetPlayerX, 0, 0);
                }
            }
            else
            {
                playerModel.localPosition = new Vector3(targetPlayerX, 0, 0);
            }

            // Three rays from the centre and 0.15 to each side reach 0.25 ahead. The player
            // advances only if none of them hits the obstacle layer.
            Ray ray3 = new Ray(new Vector3(playerModel.position.x, 0.2f, playerModel.position.z), new Vector3(playerModel.position.x, 0.2f, playerModel.position.z + 1) - playerModel.position);
            Ray ray4 = new Ray(new Vector3(playerModel.position.x + 0.15f, 0.2f, playerModel.position.z), new Vector3(playerModel.position.x + 0.15f, 0.2f, playerModel.position.z + 1) - playerModel.position);
            Ray ray5 = new Ray(new Vector3(playerModel.position.x - 0.15f, 0.2f, playerModel.position.z), new Vector3(playerModel.position.x - 0.15f, 0.2f, playerModel.position.z + 1) - playerModel.position);
            // MoveTowards aims one unit ahead and moves at most playerSpeed, so a step never
            // exceeds one unit even when playerSpeed is larger.
            if (!Physics.Raycast(ray3, 0.25f, LayerMask.GetMask("Obstakles")) && !Physics.Raycast(ray4, 0.25f, LayerMask.GetMask("Obstakles")) && !Physics.Raycast(ray5, 0.25f, LayerMask.GetMask("Obstakles")))
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y, transform.position.z + 1),GameController.Instance.playerSpeed);
        }
    }

    /// <summary>
    /// Returns the player root and model to the origin and clears the target, so the last drag
    /// offset does not carry into the next run.
    /// </summary>
    public void Reset()
    {
        transform.position = Vector3.zero;
        playerModel.localPosition = Vector3.zero;
        targetPlayerX = 0;
    }
}
