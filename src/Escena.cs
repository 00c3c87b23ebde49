/*
 * Holds a scene's name, a restart flag that starts true and a discovered flag that starts false;
 * SetLoopers stores a new copy of the given three values rather than the passed object.
 */
using UnityEngine;

public class Escena
{
    public string name;
    public bool restart;
    public bool discovered;
    public Escena (string name)
    {
        this.restart = true;
        this.name = name;
        this.discovered = false;
    }

    LoopersControl loopersControl;

    public void SetLoopers (LoopersControl loopersControl)
    {
        this.loopersControl = new LoopersControl(loopersControl.looper1, loopersControl.looper2, loopersControl.looper3);
    }

    public LoopersControl GetLoopers ()
    {
        return loopersControl;
    }
}
