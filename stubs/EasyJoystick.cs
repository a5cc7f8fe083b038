// Stand-in for the EasyJoystick touch-joystick plug-in: no touch screen; the example holds and
// lets go of a joystick by name. A held joystick raises On_JoystickMove every frame, and letting
// go raises On_JoystickMoveEnd once.
using System;
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public EasyJoystick joystick;
}

public class EasyJoystick : MonoBehaviour
{
    public static event Action<MovingJoystick> On_JoystickMove;
    public static event Action<MovingJoystick> On_JoystickMoveEnd;

    public Vector2 speed;
    bool held;

    public void Hold()
    {
        held = true;
    }

    public void LetGo()
    {
        if (!held) return;
        held = false;
        On_JoystickMoveEnd?.Invoke(Moving());
    }

    void Update()
    {
        if (held) On_JoystickMove?.Invoke(Moving());
    }

    MovingJoystick Moving()
    {
        return new MovingJoystick { joystickName = name, joystick = this };
    }
}
