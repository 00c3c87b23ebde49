/*
 * Inspector attribute that carries an enum type; EnemyGeneratorManager uses it on its loopers
 * field.
 */
using System;
using UnityEngine;

public class BitMaskAttribute : PropertyAttribute
{
    public System.Type propType;

    public BitMaskAttribute(System.Type aType)
    {
        propType = aType;
    }
}
