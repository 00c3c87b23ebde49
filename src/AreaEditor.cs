using UnityEngine;

/// <summary>
/// Base for the area scripts: a rectangle of size Area centred on the object. Start runs
/// Inicialitation and every frame runs InUpdate.
/// </summary>
public abstract class AreaEditor : MonoBehaviour
{
    public Vector3 Area;
    public Vector3 center;

    public abstract void Inicialitation();

    public abstract void InUpdate();

    public void Start()
    {
        Inicialitation();
    }

    private void Update()
    {
        InUpdate();
    }

    public void CalcularCentro()
    {
        center.x = transform.position.x;
        center.y = transform.position.y;
        center.z = 0;
    }

    /// <summary>
    /// A random point inside the rectangle around center.
    /// </summary>
    public Vector3 GenerarPuntoRandom()
    {
        return new Vector3(Random.Range(center.x - Area.x / 2, center.x + Area.x / 2), Random.Range(center.y - Area.y / 2, center.y + Area.y / 2), 0);
    }
}
