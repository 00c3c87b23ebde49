/*
 * AreaEditor subclass whose Inicialitation and InUpdate overrides have empty bodies.
 */
using UnityEngine;

public class Rectangle : AreaEditor
{
    public override void Inicialitation()
    {

    }

    public override void InUpdate()
    {
        
    }
}
