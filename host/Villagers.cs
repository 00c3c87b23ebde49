// The villagers and their missions: the dialog panels on the Canvas that ObjectsForDialogMan holds for
// DialogMan, the villagers who wander in their areas with their lines, the vinyl in Iceland and the
// radio that gives back the basic tools.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The dialog box with the speaker's name, the mission offer and delivery buttons inside it (so
    // they go when the box closes), the mission text in the menu's Misiones window, and the banner
    // of a new tech stone.
    static void DialogPanels(GameObject canvas)
    {
        Transform c = canvas.transform;
        ObjectsForDialogMan dialog = canvas.GetComponent<ObjectsForDialogMan>();
        GameObject box = Hidden(Make("DialogBox", c, typeof(Image), typeof(Animator)));
        dialog.dialogBox = box;
        dialog.Animator = box.GetComponent<Animator>();
        dialog.dialogText = Label("DialogText", box.transform);
        dialog.nameBox = Make("NameBox", box.transform, typeof(Image));
        dialog.nameText = Label("NameText", dialog.nameBox.transform);
        dialog.MissionButtons = Hidden(Make("MissionButtons", box.transform));
        ButtonTo("Aceptar", dialog.MissionButtons.transform, dialog.AddMission);
        ButtonTo("Rechazar", dialog.MissionButtons.transform, dialog.AvoidMission);
        dialog.MissionFinishButtons = Hidden(Make("MissionFinishButtons", box.transform));
        ButtonTo("Dar", dialog.MissionFinishButtons.transform, dialog.Dar);
        ButtonTo("NoDar", dialog.MissionFinishButtons.transform, dialog.NoDar);

        dialog.QuickAccessBar = canvas.GetComponentInChildren<QuickAccessInv>(true).gameObject;
        dialog.StatsPanel = canvas.GetComponentInChildren<HealthBarController>(true).currentHealthbar.gameObject;
        GameMenu menu = canvas.GetComponentInChildren<GameMenu>(true);
        dialog.Menu = menu.theMenu;
        dialog.Missions = menu.windows[2];
        dialog.MissionContainer = Make("MissionContainer", dialog.Missions.transform);
        dialog.MissionText = Label("MissionText", dialog.MissionContainer.transform, "-Sin mision");

        dialog.NewTechStonePanel = Hidden(Make("NewTechStonePanel", c, typeof(Image), typeof(Animator)));
        dialog.NewTechStonePanelAnim = dialog.NewTechStonePanel.GetComponent<Animator>();
        dialog.NewTechstonePanelText = Label("NewTechStoneText", dialog.NewTechStonePanel.transform);
    }

    // A villager: its talk trigger around it carries its lines and mission; it wanders inside a
    // small zone. A line "-Name" names the speaker, "--Name" also offers the mission.
    static GameObject Villager(string name, Vector3 at, int mission, params string[] lines)
    {
        GameObject zone = Make("Zona " + name, null, typeof(BoxCollider2D));
        zone.transform.position = at;
        zone.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        zone.GetComponent<BoxCollider2D>().isTrigger = true;

        GameObject go = Make(name, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DialogAct), typeof(NPCMovement));
        go.transform.position = at;
        go.GetComponent<SpriteRenderer>().sprite = Art(name);
        go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        go.GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        DialogAct act = go.GetComponent<DialogAct>();
        act.lines = lines;
        act.mission = mission;
        NPCMovement walk = go.GetComponent<NPCMovement>();
        walk.speed = 1; walk.walkTime = 1; walk.waitTime = 2;
        walk.walkZone = zone.GetComponent<BoxCollider2D>();
        return go;
    }

    // South-west of the start, away from the loopers: three villagers, and the radio to their west.
    static void CrazyJungleVillagers()
    {
        Villager("Aldeana Tona", new Vector3(374, 410, 0), 0,
            "-Tona", "Hola, viajero. La ultima tormenta se llevo las paredes de mi casa.",
            "--Tona", "Si me traes 50 de madera y 20 de piedra podre restaurarla. ¿Me ayudas?");
        Villager("Aldeano Xochi", new Vector3(380, 410, 0), 2,
            "-Xochi", "Dicen que del cielo cayo una piedra que brilla, la tlaloctita.",
            "--Xochi", "Con una sola haria mi nueva runa de invocacion. ¿Me consigues una?");
        Villager("Aldeano Milo", new Vector3(386, 410, 0), 4,
            "-Milo", "Mi radio ya no tiene canciones nuevas.",
            "--Milo", "En Iceland quedo un vinilo musical. ¿Me lo traerias?");

        GameObject radio = Make("Radio de Milo", null, typeof(BoxCollider2D), typeof(AudioSource), typeof(MilosRadio));
        radio.transform.position = new Vector3(372, 418, 0);
        radio.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
        radio.GetComponent<BoxCollider2D>().isTrigger = true;
        MilosRadio music = radio.GetComponent<MilosRadio>();
        music.safeZone = radio.GetComponent<BoxCollider2D>();
        music.musicPlaylist = new[] { new AudioClip { name = "Cancion de Milo", length = 180 }, new AudioClip { name = "Vinilo", length = 200 } };
    }

    // North of Iceland's start: two villagers and, between them, the vinyl, taken once.
    static void IcelandVillagers()
    {
        Villager("Aldeano Cuauh", new Vector3(92, 106, 0), 1,
            "-Cuauh", "Brrr... Aqui solo se come caliente.",
            "--Cuauh", "Me faltan 10 de hierrium para terminar mi cazuela. ¿Me los traes?");
        Villager("Aldeana Itzel", new Vector3(108, 106, 0), 3,
            "-Itzel", "Mi abuelo hablaba de una isla negra, la isla de obsidiana.",
            "--Itzel", "¿Irias a buscarla y me contarias como es?");

        GameObject vinyl = Make("Vinilo", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(NoAppearAfterTaken));
        vinyl.transform.position = new Vector3(100, 108, 0);
        vinyl.GetComponent<SpriteRenderer>().sprite = items["Vinilo"].itemSprite;
        vinyl.GetComponent<BoxCollider2D>().isTrigger = true;
        vinyl.GetComponent<NoAppearAfterTaken>().Vinilo = vinyl;
    }
}
