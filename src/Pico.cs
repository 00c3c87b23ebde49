/*
 * A pickaxe tool. SetAction puts the player into the picar action at this tool's level and halts
 * them. Accion moves the pick to toolDistanceFromBody along the last movement direction.
 */
using UnityEngine;

public class Pico : ITool {

    float x;
    float y;

    public override void Accion() {
       Minar();
    }

    void Minar() {
        x = Mathf.Clamp(PlayerController.instance.lastMovement.x, -1f, 1f ) * PlayerController.instance.toolDistanceFromBody;
        y = Mathf.Clamp(PlayerController.instance.lastMovement.y, -1, 1) * PlayerController.instance.toolDistanceFromBody;

        // When the animator's lastMoveY is negative, the pick sits one extra unit lower. For
        // example, lastMovement (0, -1) with distance 0.5 puts it 1.5 below the player.
        if (PlayerController.instance.gameObject.GetComponent<Animator>().GetFloat("lastMoveY") < 0) {
            transform.position = new Vector3(PlayerController.instance.transform.position.x + x, PlayerController.instance.transform.position.y + y-1f, 0);
        } else {
            transform.position = new Vector3(PlayerController.instance.transform.position.x + x, PlayerController.instance.transform.position.y + y, 0);
        }
        
    }

    public override void SetAction() {
        PlayerController.instance.SetAction(Actions.PlayerAction.picar, toolLevel);
        PlayerController.instance.rigidbody.velocity = Vector2.zero;
    }

    public override void DisActive() { }

    public override void Inisialitation() { }

    public override void InUpdate() {
    }
}
