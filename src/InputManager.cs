/*
 * Gives the game one place to read controls, merging gamepad axes with keyboard axes and pairing
 * named gamepad buttons with keyboard keys; callers poll these every frame.
 */
using UnityEngine;

public static class InputManager
{
    public static float Horizontal()
    {
        // Summing before clamping keeps each axis in [-1, 1]: stick 1 plus keyboard 1 gives 1,
        // while opposite directions cancel to 0.
        return Mathf.Clamp(0f + Input.GetAxisRaw("J_Horizontal") + Input.GetAxisRaw("Horizontal"), -1.0f, 1.0f);
    }

    public static float Vertical()
    {
        return Mathf.Clamp(0f + Input.GetAxisRaw("J_Vertical") + Input.GetAxisRaw("Vertical"), -1.0f, 1.0f);
    }
    public static float Horizontal2()
    {
        return Mathf.Clamp(0f + Input.GetAxisRaw("J_Horizontal2"), -1.0f, 1.0f);
    }

    public static float Vertical2()
    {
        return Mathf.Clamp(0f + Input.GetAxisRaw("J_Vertical2"), -1.0f, 1.0f);
    }
    /// <summary>
    /// Scales the second stick by speed on each call with no frame-time factor, so a full right
    /// push with speed 5 gives (5, 0, 0).
    /// </summary>
    public static Vector3 CursorPosition(int speed)
    {
        return new Vector3(Horizontal2() * speed, Vertical2() * speed, 0);
    }
    public static Vector2 MainMovement()
    {
        return new Vector2(Horizontal(), Vertical());
    }

    public static bool AButton()
    {
        return Input.GetButtonDown("A_Button");
    }
    /// <summary>
    /// Release checks also accept a keyboard key, while the matching press checks such as AButton
    /// read only the named button.
    /// </summary>
    public static bool AButtonRelease()
    {
        return Input.GetButtonUp("A_Button") || Input.GetKeyUp(KeyCode.Space);
    }

    public static bool BButton()
    {
        return Input.GetButtonDown("B_Button");
    }

    public static bool BButtonRelease()
    {
        return Input.GetButtonUp("B_Button")|| Input.GetKeyUp("x");
    }

    public static bool XButton()
    {
        return Input.GetButtonDown("X_Button");
    }
    public static bool XButtonRelease()
    {
        return Input.GetButtonUp("X_Button")||Input.GetKeyUp("e");
    }

    public static bool YButton()
    {
        return Input.GetButtonDown("Y_Button");
    }
    public static bool YButtonRelease()
    {
        return Input.GetButtonUp("Y_Button")||Input.GetKeyUp("q");
    }

    /// <summary>
    /// Pause, Back and Click read fixed joystick buttons and keys directly instead of named input
    /// buttons.
    /// </summary>
    public static bool PauseButton()
    {
        return Input.GetKeyDown(KeyCode.JoystickButton7) || Input.GetKeyDown(KeyCode.Tab);
    }

    public static bool BackButton()
    {
        return Input.GetKeyDown(KeyCode.JoystickButton6) || Input.GetKeyDown(KeyCode.Escape);
    }

    public static bool ClickButton()
    {
        return Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.JoystickButton5);
    }
}
