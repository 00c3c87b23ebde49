/*
 * Holds inspector settings for a sea transition point, grouped under Configuracion by
 * NaughtyAttributes. Its Side enum is also the type of the value on TransitionManager that
 * OpenSeaManager reads to choose a layout.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenSeaTransition : MonoBehaviour
{
    [BoxGroup("Configuracion")]
    public bool active;
    [BoxGroup("Configuracion")]
    public bool entrance;
    [BoxGroup("Configuracion")]
    public string openScene;
    [BoxGroup("Configuracion")]
    public int entranceNumber;
    [BoxGroup("Configuracion")]
    [Label("Donde esta? (esta entrada)")]
    public Side side;

    public enum Side
    {
        derecha,
        izquierda,
        abajo,
        arriba
    }
}
