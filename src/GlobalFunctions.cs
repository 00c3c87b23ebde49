/*
 * Helper methods for the animals. FollowPlayer moves an animator's object toward a Transform and
 * turns it to face the player. The View methods write matching current and last move parameters,
 * UpdateSpeed sets a mount's speed from the player's stats, and getMineral trades one item for a
 * weighted random reward. Each GenericAnimalScript holds its own instance.
 */
using UnityEngine;

public class GlobalFunctions
{
    #region follow functions

    public static GlobalFunctions instance;
    public bool leonActive;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void FollowPlayer(Animator animator, Transform transform, float speed)
    {
        // Clears wait so that an animal caught mid-rest moves; speed is in units per second.
        if (animator.GetBool("wait") == true) {
            animator.SetBool("wait", false);
        }
        // MoveTowards never overshoots, so the animal stops on the target point.
        animator.transform.position = Vector2.MoveTowards(animator.transform.position, transform.position, speed * Time.deltaTime);
        UpdateViewFollowingPlayer(animator);
    }

    public void EnableObjects()
    {
        ClickBar.instance.clickBar.gameObject.SetActive(true);
        PlayerController.instance.SetAction(Actions.PlayerAction.DISACTIVE);
        ClickBar.instance.SetSize(0);
    }

    public void DisableObjects()
    {
        ClickBar.instance.clickBar.gameObject.SetActive(false);
        PlayerController.instance.SetAction(Actions.PlayerAction.caminar);
    }

    public void UpdateViewFollowingPlayer(Animator animator)
    {
        // Facing always points at PlayerController.instance, whatever Transform FollowPlayer was
        // given.
        Vector2 direccion = PlayerController.instance.transform.position - animator.transform.position;
        float signo = (direccion.y >= 0) ? 1 : -1;//determina si esta arriba o abajo del inicio
        float angulo = (Vector2.Angle(Vector2.right, direccion)) * signo;//devuele en que diiereccion mira

        // Patrol's angle bands, closed so that 0 degrees and the 45-degree boundaries face the
        // player rather than left.
        if ((angulo >= -135 && angulo < -45))
        {
            ViewDown(animator);
        }
        else if ((angulo >= 0 && angulo <= 45) || (angulo >= -45 && angulo < 0))
        {
            ViewRight(animator);
        }
        else if (angulo > 45 && angulo <= 135)
        {
            ViewUp(animator);
        }
        else
        {
            ViewLeft(animator);
        }
    }
    #endregion

    #region view functions
    public void ViewDown(Animator animator)
    {
        // Each View method sets both current and last move parameters, so the facing holds once
        // movement stops.
        animator.SetFloat("moveX", 0);
        animator.SetFloat("moveY", -1);
        animator.SetFloat("lastMoveX", 0);
        animator.SetFloat("lastMoveY", -1);
    }

    public void ViewUp(Animator animator)
    {
        animator.SetFloat("moveX", 0);
        animator.SetFloat("moveY", 1);
        animator.SetFloat("lastMoveX", 0);
        animator.SetFloat("lastMoveY", 1);
    }

    public void ViewRight(Animator animator)
    {
        animator.SetFloat("moveX", 1);
        animator.SetFloat("moveY", 0);
        animator.SetFloat("lastMoveX", 1);
        animator.SetFloat("lastMoveY", 0);
    }

    public void ViewLeft(Animator animator)
    {
        animator.SetFloat("moveX", -1);
        animator.SetFloat("moveY", 0);
        animator.SetFloat("lastMoveX", -1);
        animator.SetFloat("lastMoveY", 0);
    }
    #endregion

    public void UpdateSpeed(GenericAnimalScript animal) {
        if (animal.upgraded == true) {
            // For example, playerVel 4 with a bonus of 1 gives 10 when upgraded and 7.5 otherwise.
            animal.speed = (CharacterStats.instance.playerVel + CharacterStats.instance.bonusVelOvercloking) * 2;
        }
        else animal.speed = (CharacterStats.instance.playerVel + CharacterStats.instance.bonusVelOvercloking) * 1.5f;
    }

    public void getMineral(Item cambio, Item[] items,int[] _probabilidades)
    {
        // One cambio item is used before the roll, even when no reward lands. _probabilidades and
        // items each need at least six entries.
        GameManager.instance.DeleteItem(cambio.itemName, 1);

        //asignacion de probabilidades a los items
        int azar = Random.Range(0, 100);
        int[] probabilidades = new int[6];
        probabilidades[0] = _probabilidades[0];
        probabilidades[1] = _probabilidades[1];
        probabilidades[2] = _probabilidades[2];
        probabilidades[3] = _probabilidades[3];
        probabilidades[4] = _probabilidades[4];
        probabilidades[5] = _probabilidades[5];
        // Turns the weights into running totals; for example, 50, 20, 10, 10, 5, 5 becomes 50, 70,
        // 80, 90, 95, 100.
        for(int i = 1; i < probabilidades.Length; i++)
        {
            probabilidades[i] = probabilidades[i - 1] + probabilidades[i];
        }
        // The roll is 0 to 99, so item 0 wins on 0 to 49, as many chances as its weight; if the
        // weights sum to less than 100, a roll at or above the last total grants nothing.
        if (azar >= 0 && azar < probabilidades[0])
        {
            GameManager.instance.AddItem(items[0].itemName, 1);
        }
        else if (azar >= probabilidades[0] && azar < probabilidades[1])
        {
            GameManager.instance.AddItem(items[1].itemName, 1);
        }
        else if (azar >= probabilidades[1] && azar < probabilidades[2])
        {
            // With the totals above, a roll of 72 falls in 70 to 79 and grants items[2]. A weight
            // of zero gives an empty range, so that item is never drawn.
            GameManager.instance.AddItem(items[2].itemName, 1);
        }
        else if (azar >= probabilidades[2] && azar < probabilidades[3])
        {
            GameManager.instance.AddItem(items[3].itemName, 1);
        }
        else if (azar >= probabilidades[3] && azar < probabilidades[4])
        {
            GameManager.instance.AddItem(items[4].itemName, 1);
        }
        else if (azar >= probabilidades[4] && azar < probabilidades[5])
        {
            GameManager.instance.AddItem(items[5].itemName, 1);
        }
    }
}
