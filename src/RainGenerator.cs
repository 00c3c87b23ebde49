using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns up to five rain objects at random points of the area on every physics step, parented to
/// this object, while fewer than Amount of them are left.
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
        // Drops that are gone leave the list, which then counts those still falling.
        instanceRain.RemoveAll(r => r == null);
        for (int i = 0; i < 5 && instanceRain.Count < Amount; i++) {
            position = GenerarPuntoRandom();
            instanceRain.Add(Instantiate(rain, position, Quaternion.identity, transform));
        }
    }
}
