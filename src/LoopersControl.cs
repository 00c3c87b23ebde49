/*
 * Plain mutable holder for three integers, filled from three arguments or set to zero by the
 * parameterless constructor.
 */
using UnityEngine;

public class LoopersControl 
{
    public int looper1 { get; set; }
    public int looper2 { get; set; }
    public int looper3 { get; set; }

    public LoopersControl (int looper1, int looper2, int looper3)
    {
        this.looper1 = looper1;
        this.looper2 = looper2;
        this.looper3 = looper3;
    }

    public LoopersControl ()
    {
        this.looper1 = 0;
        this.looper2 = 0;
        this.looper3 = 0;
    }
}
