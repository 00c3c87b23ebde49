using UnityEngine;

/// <summary>
/// Draws a software cursor moved by the mouse or by the second stick.
/// </summary>
public class CursorController : MonoBehaviour
{
    public Texture2D aim;
    [Range(0, 500)]
    public float speed;
    private Vector2 currentMousePos;
    private Vector2 lastMousePos;
    public static Vector2 cursorPosition;

    private bool mouseMove;
    private int stickFrame;

    public static RaycastHit2D hit;
    public static GameObject hitObject;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
        // cursorPosition is in GUI space, with y counted from the top of the screen.
        cursorPosition = new Vector2(Screen.width / 2, Screen.height / 2);
        lastMousePos = Input.mousePosition;
    }

    // Update is called once per frame
    void Update()
    {
        didMouseMove();
        click();
    }

    void didMouseMove() {

        currentMousePos = Input.mousePosition;

        // Any mouse movement since last frame hands control to the mouse; otherwise the stick
        // moves the cursor.
        if (currentMousePos.Equals(lastMousePos)) {
            mouseMove = false;
        } else {
            mouseMove = true;
        }

        lastMousePos = currentMousePos;

    }

    void click() {
        if (InputManager.ClickButton()) {
            // cursorPosition counts y from the top; the screen point counts it from the bottom.
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector2(cursorPosition.x, Screen.height - cursorPosition.y));
            // A zero-length cast only finds colliders right under the point.
            hit = Physics2D.Raycast(new Vector2(worldPoint.x, worldPoint.y), Vector2.zero);
            
            if (hit) {
                hitObject = hit.collider.gameObject;
            }
        }
    }

    private void OnGUI() {

        // OnGUI runs for several events a frame; the stick moves the cursor once a frame.
        if (!mouseMove && stickFrame != Time.frameCount) {
            stickFrame = Time.frameCount;
            float _h = InputManager.Horizontal2() * speed * Time.deltaTime;
            float _v = InputManager.Vertical2() * speed * Time.deltaTime;

            cursorPosition.x += _h;
            cursorPosition.y += _v;
        }else if (mouseMove) {
            // The offset roughly centres the 16 pixel texture on the pointer, and y is flipped
            // into GUI space.
            cursorPosition.x = Input.mousePosition.x - 8;
            cursorPosition.y = Screen.height - 4 - Input.mousePosition.y;
        }

        //recortar la posicion
        cursorPosition.x = Mathf.Clamp(cursorPosition.x, 0, Screen.width - 16);
        cursorPosition.y = Mathf.Clamp(cursorPosition.y, 0, Screen.height - 16);

        GUI.DrawTexture(new Rect(cursorPosition.x, cursorPosition.y, 16, 16), aim);
    }
}
