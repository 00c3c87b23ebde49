// The hazards: the escape bar on the Canvas that a trapped or swallowed player fills by mashing A, the
// trap plants of CrazyJungle, and Iceland's penguin with the states of its Animator Controller.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The escape bar: its frame, hidden until a hazard shows it, and the bar that grows inside it.
    static void ClickBarOn(GameObject canvas)
    {
        ClickBar clickBar = canvas.AddComponent<ClickBar>();
        clickBar.clickBar = Hidden(Make("ClickBar", canvas.transform, typeof(Image))).GetComponent<Image>();
        clickBar.bar = Make("Bar", clickBar.clickBar.transform, typeof(Image)).GetComponent<Image>();
    }

    // A trap plant: a solid stem, which the worm eats, that pins a player who comes within 0.8 units.
    static GameObject TrapPlant(Vector3 at)
    {
        GameObject plant = Make("Planta Atrapadora", null, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D), typeof(PlantScript));
        plant.tag = "Planta Atrapadora";
        plant.transform.position = at;
        plant.GetComponent<SpriteRenderer>().sprite = Art("Planta Atrapadora");
        plant.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        return plant;
    }

    // The penguin: it walks to random points, first inside its box, dances while it rests, chases a
    // player within 10 units and swallows one within 0.5. Its layer, 19, is the one it stops colliding
    // with the player's.
    static GameObject Penguin(Vector3 at)
    {
        GameObject go = Make("Pinguino", null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Penguin_Script), typeof(PenguinController));
        go.transform.position = at;
        go.layer = 19;
        go.GetComponent<SpriteRenderer>().sprite = Art("Pinguino");
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        Penguin_Script penguin = go.GetComponent<Penguin_Script>();
        penguin.animator = go.GetComponent<Animator>();
        penguin.speed = 3;
        penguin.minX = at.x - 5; penguin.maxX = at.x + 5;
        penguin.minY = at.y - 5; penguin.maxY = at.y + 5;
        return go;
    }
}

/// <summary>
/// Scene data for the penguin, in place of its Animator Controller asset (the stand-in Animator holds
/// parameters only). The controller's states and transitions, run once a frame after the scripts' Update
/// as Unity's animator update runs: first the transitions, read from the parameters as they stand, then
/// the current state's OnStateUpdate. Any state goes to Swallowing, with SwallowingBehaviour, when
/// "isSwallowing" is set; Swallowing loops its 1 s clip and returns to Walk at the end of a loop (its exit
/// time) once "isSwallowing" is cleared. Walk (the blend of moveX/moveY) goes to Dancing when "wait" is
/// set; Dancing, with PenguinDancing_Behaviour, plays its 2 s clip once and returns to Walk.
/// </summary>
public class PenguinController : MonoBehaviour
{
    public float danceLength = 2f, swallowLength = 1f;
    public string state = "Walk";
    float stateTime;
    Animator animator;
    StateMachineBehaviour swallowing, dancing;

    void Awake()
    {
        animator = GetComponent<Animator>();
        swallowing = ScriptableObject.CreateInstance<SwallowingBehaviour>();
        dancing = ScriptableObject.CreateInstance<PenguinDancing_Behaviour>();
    }

    StateMachineBehaviour Behaviour(string name) { return name == "Swallowing" ? swallowing : name == "Dancing" ? dancing : null; }

    void Go(string next)
    {
        Behaviour(state)?.OnStateExit(animator, new AnimatorStateInfo(), 0);
        state = next;
        stateTime = 0;
        Behaviour(state)?.OnStateEnter(animator, new AnimatorStateInfo(), 0);
    }

    void LateUpdate()
    {
        stateTime += Time.deltaTime;
        if (state != "Swallowing" && animator.GetBool("isSwallowing")) Go("Swallowing");
        else if (state == "Walk" && animator.GetBool("wait")) Go("Dancing");
        else if (state == "Dancing" && stateTime >= danceLength) Go("Walk");
        else if (state == "Swallowing" && stateTime >= swallowLength)
        {
            if (!animator.GetBool("isSwallowing")) Go("Walk");
            else stateTime -= swallowLength;
        }
        Behaviour(state)?.OnStateUpdate(animator, new AnimatorStateInfo(), 0);
    }
}
