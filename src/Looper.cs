/*
 * Abstract enemy base that drives a looper each frame: Update runs StandardLooper, which first
 * applies the current movement mode through Movement and then picks the next mode by distance to
 * the player, calling the subclass Attack while in range. Life is held in lifeSlider's value, so
 * TakeDamage, Heal and the death check in Update all read and write the slider, while the life
 * field only seeds it in Start.
 */
using System.Collections;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(FieldOfView))]
public abstract class Looper : SteeringBehaviours
{

	public enum LooperType
	{
		looper1,
		looper2,
		looper3,
	}
	public enum LooperMovementType
	{
		idle,
		patrol,
		chase,
		hunt,
		block
	}

	[HideInInspector]
	public LooperMovementType movement = LooperMovementType.patrol;

	[BoxGroup("Movement")]
	[Range(0, 50)]
	public float stoppingDistance;

	[BoxGroup("Movement")]
	[Range(0, 200)]
	public float chaseRadius;

	[BoxGroup("Life")]
	[Range(1, 1000)]
	public float life;

	[BoxGroup("Life")]
	public Canvas lifeCanvas;

	[BoxGroup("Life")]
	public Slider lifeSlider;

	[BoxGroup("Life")]
	public float deathDelayTime;

	[BoxGroup("Life")]
	public bool isDamagableWithHoover;

	[BoxGroup("Attack")]
	[Tooltip("Distancia para que el looper se ponga en modo ataque")]
	[Range(0, 100)]
	public float attackDistance;

	[HideInInspector]
	public LooperMovementType attackMovement = LooperMovementType.chase;

	[HideInInspector]
	public LooperMovementType defaultMovement = LooperMovementType.patrol;


	public LooperType type;

	System.Collections.Generic.List<Vector2> tempPoints;


	System.Collections.Generic.List<Vector2> patrolPath;

	bool dead;
	public abstract void Attack();

	public void Start()
	{
		base.Start ();

		lifeSlider.maxValue = life;
		lifeSlider.value = life;

		lifeCanvas.enabled = false;

		tempPoints = new System.Collections.Generic.List<Vector2>();

		tempPoints.Add(new Vector2(0, 12));
		tempPoints.Add(new Vector2(0, -12));

		// Builds the patrol loop once around the spawn point; with Unity's integer Random.Range
		// the radius is 5 to 14 and the polygon has 5 to 11 corners, visited in shuffled order.
		patrolPath = new System.Collections.Generic.List<Vector2> (PathGenerator.FigurePath ((Vector2)transform.position, Random.Range (5, 15), Random.Range (5, 12), true));
	}

	public void Update()
	{
		StandardLooper ();
		// Death and its coroutine start once, the first frame the life is gone.
		if (lifeSlider.value <= 0 && !dead)
		{
			dead = true;
			Death ();
		}
	}

	public void Active()
	{
		GetComponent<FieldOfView> ().enabled = true;
		GetComponent<Animator> ().enabled = true;
		GetComponent<SpriteRenderer> ().enabled = true;
		GetComponent<Collider2D> ().enabled = true;
	}
	public void Disactive()
	{
		GetComponent<FieldOfView> ().enabled = false;
		GetComponent<Animator> ().enabled = false;
		GetComponent<SpriteRenderer> ().enabled = false;
		GetComponent<Collider2D> ().enabled = false;
	}

	public virtual void StandardLooper()
	{
		// Movement runs before the mode below is chosen, so a mode switch takes effect on the next
		// frame.
		Movement ();

		// An idle attackMovement makes this branch run every frame whatever the distance to the
		// player.
		if (attackDistance >= Vector2.Distance (rigidbody.position, PlayerController.instance.transform.position) || attackMovement == LooperMovementType.idle)
		{
			movement = attackMovement;
			Attack ();

			activeAvoidance = false;
			lifeCanvas.enabled = true;
		}
		else
		{
			activeAvoidance = true;
			movement = defaultMovement;
			lifeCanvas.enabled = false;
		}
	}

	public virtual void Movement()
	{
		if (movement == LooperMovementType.patrol)
		{
			PathFollowing (patrolPath, new Vector2 (0, 4), true);
		}
		if (movement == LooperMovementType.chase)
		{
			ChaseMovement (PlayerController.instance.transform, stoppingDistance);
		}
		if (movement == LooperMovementType.idle)
		{
			IdleMovement (lastDirection);
		}
		if (movement == LooperMovementType.block)
		{
            // Block rebuilds a ten-sided path of radius 5 around the current position on every
            // frame.
            PathFollowing(PathGenerator.FigurePath((Vector2)transform.position, 5, 10), new Vector2 (0, 4), true);
		}
	}



	/// <summary>
	/// True when currentPos is closer to direction than point is; e.g. direction (0,10), point
	/// (0,5) and currentPos (0,6) give 4 &lt; 5, so true.
	/// </summary>
	bool hasPassedPoint(Vector2 direction, Vector2 point, Vector2 currentPos)
	{
		float dist1 = Vector2.Distance(currentPos, direction);
		float dist2 = Vector2.Distance(point, direction);
		if(dist1 < dist2)
		{
			return true;
		}
		return false;
	}

	public virtual void TakeDamage(float damage)
	{
		// Slider clamps its value to its range, so damage past zero stops at zero and healing
		// cannot rise above the starting life.
		lifeSlider.value -= damage;
	}
	public virtual void Heal(float heal)
	{
		lifeSlider.value += heal;
	}

	public virtual void Death()
	{
		animator.SetTrigger("death");

		StartCoroutine(deathDelay(deathDelayTime));
	}

	public IEnumerator deathDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}


}
