using UnityEngine;

/*Usar 3 atributos f, g y h, g es lo que llevo recorrido, h es la distancia entre un punto y otro, y f es la suma de ambas, g luego lo podemos restar a h y a f, así priorizamos los puntos que estén cerca de falar h y de g, f.
 * h - g
 */


public class PathNode
{
	/// <summary>
	/// H and G are stored as given; nothing here keeps them up to date.
	/// </summary>
	float H; //heuristic, la predicción al final
	float G; //Pathcost, la distancia recorrida

	Vector2 point;
	Vector2 start;

	public PathNode(Vector2 point, float H, float G, Vector2 start)
	{
		this.point = point;
		this.H = H;
		this.G = G;
		this.start = start;
	}

	public void SetH(float H)
	{
		this.H = H;
	}
	public void SetG(float G)
	{
		this.G = G;
	}
	public float GetF()
	{
		return H + G;
	}
	/// <summary>
	/// H minus G; the header comment suggests it for favouring nodes near the goal that are far
	/// along the path.
	/// </summary>
	public float GetFPro()
	{
		return H - G;
	}
	public Vector2 GetPoint()
	{
		return point;
	}
}
