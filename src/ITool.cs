/*
 * Base for player tools: Start calls Inisialitation once and Update calls InUpdate each frame.
 * Accion, DisActive and SetAction are left to callers.
 */
using NaughtyAttributes;
using UnityEngine;

public abstract class ITool : MonoBehaviour {
    [BoxGroup("Configuracion")]
    [Range(0, 100)]
    public float damage;
    [BoxGroup("Configuracion")]
    [Range(1, 3)]
    public int toolLevel;

    public abstract void Accion();

    public abstract void DisActive();

    public abstract void Inisialitation();

    public abstract void InUpdate();

    public abstract void SetAction();
    public void Start() {
        Inisialitation();
    }

    private void Update() {
        InUpdate();
    }

}
