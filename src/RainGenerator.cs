using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns five rain objects at random points of the area on every physics step, parented to this
/// object.
/// </summary>
public class RainGenerator : AreaEditor {

    public GameObject rain;
    [Range(1, 7000)]
    public int Amount;
    Vector3 position;
    List<GameObject> instanceRain = new List<GameObject>();

    public override void Inicialitation() { }

    public override void InUpdate() { }

    private void FixedUpdate() {
        Generar();
    }

    void Generar() {
        CalcularCentro();
        for (int i = 0; i < 5; i++) {
            position = GenerarPuntoRandom();
            // Every instance is kept in the list.
            instanceRain.Add(Instantiate(rain, position, Quaternion.identity, transform));
        }
    }
}
