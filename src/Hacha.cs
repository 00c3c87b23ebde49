/*
 * An axe tool. SetAction puts the player into the talar action at this tool's level and halts
 * them. Accion places the axe one toolDistanceFromBody step along the player's last movement and
 * spawns a slash turned toward that direction.
 */
using UnityEngine;

public class Hacha : ITool {
    public GameObject slash;
    float x;
    float y;
    GameObject instanciedSlash;

    public override void Accion() {
        Talar();
    }

   void Talar() {

        // Clamping each axis to -1..1 keeps the offset within toolDistanceFromBody per axis. For
        // example, lastMovement (3, 0) with distance 0.5 gives x 0.5, y 0.
        x = Mathf.Clamp(PlayerController.instance.lastMovement.x, -1, 1) * PlayerController.instance.toolDistanceFromBody;
        y = Mathf.Clamp(PlayerController.instance.lastMovement.y, -1, 1) * PlayerController.instance.toolDistanceFromBody;

        transform.position = new Vector3(PlayerController.instance.transform.position.x + x, PlayerController.instance.transform.position.y + y, 0);

        //instancia de la slash
        if (!instanciedSlash && slash) {
            // The default 90 holds unless moveX/moveY exactly match a cardinal direction: left
            // gives 0, down 90, right 180 and up 270. Diagonals keep 90.
            int Angle = 90;
            if (PlayerController.instance.animator.GetFloat("moveX") == -1 && PlayerController.instance.animator.GetFloat("moveY") == 0) {
                Angle = 0;
            }
            if (PlayerController.instance.animator.GetFloat("moveX") == 0 && PlayerController.instance.animator.GetFloat("moveY") == -1) {
                Angle = 90;
            }
            if (PlayerController.instance.animator.GetFloat("moveX") == 1 && PlayerController.instance.animator.GetFloat("moveY") == 0) {
                Angle = 180;
            }
            if (PlayerController.instance.animator.GetFloat("moveX") == 0 && PlayerController.instance.animator.GetFloat("moveY") == 1) {
                Angle = 270;
            }

            // A new slash is made only when the previous one no longer exists. Parenting it to the
            // player makes it follow their movement.
            instanciedSlash = Instantiate(slash, transform.position, Quaternion.Euler(0, 0, Angle), PlayerController.instance.transform);
        }
        
    }

    public override void SetAction() {
        PlayerController.instance.SetAction(Actions.PlayerAction.talar, toolLevel);
        // Zeroing velocity halts the player as the action begins.
        PlayerController.instance.rigidbody.velocity = Vector2.zero;
    }

    public override void DisActive() { }

    public override void Inisialitation() { }
    public override void InUpdate() {}
}
