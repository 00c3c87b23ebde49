using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

/// <summary>
/// Every 0.2 seconds, collects colliders inside viewRadius that lie within viewAngle of the
/// animator's facing.
/// </summary>
public class FieldOfView : MonoBehaviour {

	/// <summary>
	/// Starts at 180, facing down, until the animator reports one of the four exact directions.
	/// </summary>
	private float angle = 180f;

	[BoxGroup("Configuracion")]
	[Range(0, 100)]
	public float viewRadius;

	[BoxGroup("Configuracion")]
	[Range(0, 360)]
	public float viewAngle;

	[Label("Ignorar tags")][BoxGroup("Configuracion")]
	public List<string> skipTags;

	[HideInInspector]
	public List<Transform> visibleTargets = new List<Transform>();

	[HideInInspector]
	public List<Collider2D> targetsInViewRadius;

	Animator animator;


	void Start()
	{
		StartCoroutine ("FindTargetsWithDelay", .2f);

		animator = GetComponent<Animator> ();
	}

	IEnumerator FindTargetsWithDelay(float delay)
	{
		while (true)
		{
			yield return new WaitForSeconds (delay);
			FindVisibleTargets ();
		}
	}

	void FindVisibleTargets()
	{
		// Cleared every scan, so the list holds only targets seen in the latest pass.
		visibleTargets.Clear ();

		targetsInViewRadius = new List<Collider2D>(Physics2D.OverlapCircleAll(transform.position, viewRadius));

		// Drops this object itself by name and the camera, so neither counts as a target.
		targetsInViewRadius.RemoveAll(x=>x.name.Equals(transform.name) || x.CompareTag("MainCamera"));
		if (skipTags != null)
		{
			for (int i = 0; i < skipTags.Count; i++)
			{
				targetsInViewRadius.RemoveAll(x=>x.CompareTag(skipTags[i]));
			}
		}
			

		for (int i = 0; i < targetsInViewRadius.Count; i++)
		{
			//el elemento i del array targets es el objeto en si, hay que guardarlo en una variable
			Transform target = targetsInViewRadius[i].transform;

			//A partir de los 2 vectores guardados en las variables, uno con transform.position y otro con la posición del objetivo, la posición desde la que uno puede ver a el otro, saco los vectores normalizados de las posiciones y así vienen en un formato similar
			Vector2 dirToTarget = (target.position - transform.position).normalized;

			//Aqui ya pregunto, el angulo entre avanzar a la derecha o avenzar a la izquierda, es decir, si la distancia del ángulo entre avanzar a la derecha o avanzar a la izquierda, si la distanca entre ellos es menor que el angulo de vision entre 2, ya que podría ver a 2 grados por la derecha o 2 grados por la izquierda, el objetivo está dentro del campo de vision
			if (Vector2.Angle (new Vector2(animator.GetFloat("moveX"), animator.GetFloat("moveY")), dirToTarget) < viewAngle / 2)
			{
				//creo una variable con la distancia entre los objetos
				float dstToTarget = Vector2.Distance (transform.position, target.position);

				// Past this object and any trigger, the nearest solid collider along the ray must be the
				// target itself, or a wall stands between them.
				List<RaycastHit2D> hits = new List<RaycastHit2D>(Physics2D.RaycastAll(transform.position, dirToTarget, dstToTarget));
				hits.RemoveAll(x => x.collider.name.Equals(transform.name) || x.collider.isTrigger);
				if (hits.Count == 0 || hits[0].collider == targetsInViewRadius[i])
				{
					visibleTargets.Add (target);
				}
			}
		}
	}

	/// <summary>
	/// 0 degrees points up and angles grow clockwise, because sin goes into x and cos into y. Local
	/// angles add the current facing.
	/// </summary>
	public Vector3 DirectionFromAngle(float angleInDegrees, bool angleIsGlobal = false)
	{
		//si el angulo no es global...
		if (!angleIsGlobal)
		{

			if (animator)
			{
				// Only exact axis values change the facing; diagonal or fractional input keeps the
				// previous angle.
				if (animator.GetFloat("moveX") == 0 && animator.GetFloat("moveY") >= 1)
				{
					angle = 0;
				}
				else if (animator.GetFloat("moveX") >= 1 && animator.GetFloat("moveY") == 0)
				{
					angle = 90;
				}
				else if (animator.GetFloat("moveX") == 0 && animator.GetFloat("moveY") <= -1)
				{
					angle = 180;
				}
				else if (animator.GetFloat("moveX") <= -1 && animator.GetFloat("moveY") == 0)
				{
					angle = 270;
				}
			}


			//suma el angulo que había de base más el angulo al que me estoy moviendo
			angleInDegrees += angle;

		}
		return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), Mathf.Cos(angleInDegrees * Mathf.Deg2Rad), 0);
	}

	public float GetAngle()
	{
		return angle;
	}


}
