/*
 * Runs a Looper enemy armed with a laser tool, and slows the player while they touch it. Start
 * copies its attack settings onto the weapon prefab's EnemyHoover, and Attack spawns one weapon
 * instance as a child, switching it on while the player is within shootRange and off otherwise.
 */
using UnityEngine;
using NaughtyAttributes;

public class Looper_1 : Looper
{
    #region Attack
    [BoxGroup("Attack")]
    public GameObject weapon;
    [BoxGroup("Attack"), Range(0f, 100f)]
    public float Damage;
    [BoxGroup("Attack"), Range(0f, 20f)]
    public float aimSpeed;
    [BoxGroup("Attack"), Range(0f, 100f)]
    public float shootRange;
    [BoxGroup("Attack"), Range(0f, 60f)]
    public float attackDelay;

    private EnemyHoover hoover;
    private GameObject instanceWeapon;
    private float realentizacionJugadorAlChocar;

    #endregion

    private void Start()
    {
        base.Start();
        this.movement = LooperMovementType.patrol;
        // These values are written to the prefab, so each instance made from it in Attack starts
        // with them.
        this.hoover = weapon.GetComponent<EnemyHoover>();
        this.hoover.damage = this.Damage;
        this.hoover.shootRange = this.shootRange;
        this.hoover.aimSpeed = this.aimSpeed;
        this.hoover.shootDelay = this.attackDelay;
        this.hoover.enemyTransform = this.transform;
    }

    private void Update()
    {
        base.Update();
    }

    #region ATTACK
    public override void Attack()
    {
        
        // Accion is called on every in-range Attack, and DisActive on every out-of-range one.
        if (hoover.shootRange >= Vector2.Distance(transform.position, PlayerController.instance.transform.position))
        {
            if (!instanceWeapon)
            {
                weapon.GetComponent<EnemyHoover>().enemyTransform = this.transform;
                instanceWeapon = Instantiate(weapon, transform.position, Quaternion.identity, transform);
            }
            instanceWeapon.GetComponent<ITool>().Accion();
        }
        else
        {
            if (instanceWeapon)
            {
                instanceWeapon.GetComponent<ITool>().DisActive();
            }
        }
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Example: 60 percent of a moveSpeed of 5 is 3; the value is recomputed on each entry
            // and the last one is what exit restores.
            realentizacionJugadorAlChocar = (60f * PlayerController.instance.moveSpeed) / 100;
            PlayerController.instance.RealentizarJugador(realentizacionJugadorAlChocar);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerController.instance.RegresarVelocidadJugador(realentizacionJugadorAlChocar);
        }
    }

    #endregion
}
