// The scenes and prefabs that the host can build, in place of the Unity scenes and prefab assets the
// game was made with: only the objects that the scripts look up or dereference, with blank art that
// carries the names the scripts compare. The item catalogue and the crafting recipes are plain data.
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Prefabs built once by MakePrefabs and shared by every scene builder: Loader hands player,
    /// playerUI, camera and gameManager to each area's GameLoader. They stay null until Register
    /// has run.
    /// </summary>
    public static GameObject player, playerUI, camera, gameManager, itemButton, buildButton, textPrefab;
    /// <summary>
    /// The item catalogue, keyed by item name. MakeItem fills it, and Recipe, MakeGameManager and
    /// the recipe bars read it by name, so a name that was never made throws KeyNotFoundException.
    /// Making the same name twice keeps only the later item.
    /// </summary>
    public static readonly Dictionary<string, Item> items = new Dictionary<string, Item>();
    /// <summary>
    /// StormLayer goes on the storm cloud prefab. The pair is passed to
    /// Physics2D.IgnoreLayerCollision in MakeGameManager.
    /// </summary>
    const int StormLayer = 11, ActivatorLayer = 12;

    /// <summary>
    /// Must run before the first Engine.LoadScene, as Program.Start does after Engine.Reset. It
    /// sets the execution order, builds the prefabs, then maps scene names to their builders.
    /// </summary>
    public static void Register()
    {
        // Clearing first means a second Register starts from an empty catalogue instead of keeping
        // items from an earlier run.
        items.Clear();
        // The project's script execution order: SceneController runs after the persistent objects,
        // and the day clock before the scripts that ask whether it is day.
        Engine.ExecutionOrder[typeof(SceneController)] = 100;
        Engine.ExecutionOrder[typeof(DayNightCycle)] = -100;
        // The quick-access slots take their keys before the scripts that use the selected item.
        Engine.ExecutionOrder[typeof(Slot)] = -50;
        // The tutorial starts after the persistent objects have (the quick access, the storm clock).
        Engine.ExecutionOrder[typeof(tutorialScript)] = 100;
        // The storm battle starts after the player and the camera that its scene's GameLoader makes,
        // and its wind and falls set the player's velocity after the player's own movement has.
        foreach (Type t in new[] { typeof(BattleManager), typeof(StormIA), typeof(FallManager) }) Engine.ExecutionOrder[t] = 100;
        // The areas' animal spawners start after the persistent Animals has.
        Engine.ExecutionOrder[typeof(AnimalsInScene)] = 100;
        // The death check reads a lethal blow's 0 HP before the sun's regeneration can give a point back.
        Engine.ExecutionOrder[typeof(GameOverSelectionScript)] = -10;
        // The prefabs are built here, once. The builders registered below only read them later,
        // when a scene is loaded.
        MakePrefabs();
        // These are the names that Engine.LoadScene and each SceneTransition's openScene ask for.
        // A scene name need not match its builder's name: "MarAbierto" is built by BuildOpenSea.
        Engine.RegisterScene("Tutorial", BuildTutorial);
        Engine.RegisterScene("MenuScene", BuildMenu);
        Engine.RegisterScene("CrazyJungle", BuildCrazyJungle);
        Engine.RegisterScene("Iceland", BuildIceland);
        Engine.RegisterScene("ObsidianIsland", BuildObsidianIsland);
        Engine.RegisterScene("MarAbierto", BuildOpenSea);
        Engine.RegisterScene("ZonaFinal", BuildZonaFinal);
        Engine.RegisterScene("CrazyJungle_Mina", BuildCrazyJungleMina);
        Engine.RegisterScene("Meothor", BuildMeothor);
        Engine.RegisterScene("Ice-Eagle", BuildIceEagle);
        Engine.RegisterScene("BatallaFinal", BuildBatallaFinal);
        Engine.RegisterScene("PlataformFinalBattle", BuildPlataformFinalBattle);
        Engine.RegisterScene("Cinematica", BuildCinematica);
    }

    // ---- helpers ----
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // Every object made here gets a RectTransform, world objects included, so Door can size
        // them through sizeDelta. SetParent with false keeps the local values rather than the
        // world position.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }
    public static GameObject Asset(string name, params Type[] components)
    {
        // Unlike Make, an asset has no parent and no RectTransform. It goes through Engine.Prefab,
        // and the components are added to the object that call returns.
        var go = Engine.Prefab(new GameObject(name));
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }
    /// <summary>
    /// Blank art: the sprite carries nothing but its name, which is what the scripts compare.
    /// </summary>
    public static Sprite Art(string name) { return new Sprite { name = name }; }
    public static Text Label(string name, Transform parent, string text = "")
    {
        // The text is set after the component exists, so the label starts with the given caption,
        // or empty by default.
        Text t = Make(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }
    public static GameObject ButtonTo(string name, Transform parent, UnityEngine.Events.UnityAction call)
    {
        // An Image beside the Button, with the given action as the click listener.
        GameObject go = Make(name, parent, typeof(Image), typeof(Button));
        go.GetComponent<Button>().onClick.AddListener(call);
        return go;
    }
    /// <summary>
    /// Returns the same object so a deactivation can wrap a Make call inside an assignment, as the
    /// canvas panels do.
    /// </summary>
    public static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

    // ---- prefabs ----
    static void MakePrefabs()
    {
        // Items come first: MakeCanvas builds recipes that look items up by name, and
        // MakeGameManager copies items.Values and reads items["Quantumstone"]. itemButton and
        // buildButton also have to exist before MakeGameManager stores them.
        MakeItems();
        player = MakePlayer();
        itemButton = MakeItemButton();
        buildButton = Asset("BuildButton", typeof(Image), typeof(ItemButton), typeof(Slot));
        textPrefab = Asset("Text", typeof(Text));
        playerUI = MakeCanvas();
        camera = MakeCamera();
        gameManager = MakeGameManager();
        MakeLoopers();
        MakeEffects();
        MakeAnimals();
    }

    static Item MakeItem(string name, GameObject prefabInScene = null, Action<Item> set = null)
    {
        // A kinematic body with a trigger box: the pickup reports overlaps without being moved by
        // physics forces.
        GameObject go = Asset(name, typeof(SpriteRenderer), typeof(AudioSource), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Item));
        go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        Item item = go.GetComponent<Item>();
        // The item's name, its sprite's name and the catalogue key are all the same string.
        item.itemName = name;
        item.itemSprite = Art(name);
        go.GetComponent<SpriteRenderer>().sprite = item.itemSprite;
        item.takenSound = go.GetComponent<AudioSource>();
        item.prefabInScene = prefabInScene;
        // Plain item is the default. The set callback runs after these defaults, so tools, boats
        // and pieces switch isItem off there and raise their own flag.
        item.isItem = true;
        set?.Invoke(item);
        // Stores and returns the item in one step. The indexer overwrites an earlier item of the
        // same name.
        return items[name] = item;
    }

    /// <summary>
    /// The ITool constraint lets damage and toolLevel be set on any tool type. The tag groups tiers
    /// by family: Motosierra and Sable Laser are tagged "Hacha" like the axe.
    /// </summary>
    static GameObject MakeTool<T>(string name, string tag, float damage) where T : ITool
    {
        GameObject go = Asset(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), typeof(LineRenderer), typeof(T));
        go.tag = tag;
        // Zero gravity, so the tool stays where it is held instead of falling.
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        T tool = go.GetComponent<T>();
        tool.damage = damage;
        tool.toolLevel = 1;
        // The pickaxe also has a solid collider: the ore tilemap answers collisions only.
        if (tool is Pico) go.AddComponent<BoxCollider2D>();
        // Every Hoover tier gets its own AudioSource, a range of 10 and a delay of 0.5. Only the
        // damage passed in differs between tiers.
        if (tool is Hoover hoover) { hoover.audioSource = go.GetComponent<AudioSource>(); hoover.shootRange = 10; hoover.shootDelay = 0.5f; }
        return go;
    }

    static void MakeItems()
    {
        // Each tool item links the catalogue entry to its in-scene tool prefab through
        // prefabInScene. The two names can differ, as "hacha lv1" and "Hacha" do.
        MakeItem("hacha lv1", MakeTool<Hacha>("Hacha", "Hacha", 10), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Pico LV1", MakeTool<Pico>("Pico", "Pico", 10), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Hoover LV1", MakeTool<Hoover>("Hoover", "Hoover", 10), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Extractor de ADN Vacio");
        MakeItem("Pico Hidraulico", MakeTool<Pico>("Pico Hidraulico", "Pico", 20), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Madera");
        MakeItem("Piedra");
        // A torch set down in a mine turns its circle off.
        MakeItem("Antorcha", null, i => { UnityEngine.Object.DestroyImmediate(i.GetComponent<BoxCollider2D>()); i.gameObject.AddComponent<CircleCollider2D>().isTrigger = true; });
        MakeItem("Hierrium");
        MakeItem("Tlaloctita");
        MakeItem("Antena");
        // Boats follow the same pattern as tools: a prefab in the scene and their own flag in
        // place of isItem.
        MakeItem("Bote", MakeBoat("Bote", 5), i => { i.isBoat = true; i.isItem = false; });
        MakeItem("Hidrojet", MakeBoat("Hidrojet", 10), i => { i.isBoat = true; i.isItem = false; });
        // The tech stones that the battles and the villagers give.
        MakeItem("Elderstone", null, i => i.isStone = true);
        MakeItem("Hiverstone", null, i => i.isStone = true);
        MakeItem("Powerstone", null, i => i.isStone = true);
        // The other two that ZonaFinal's stone spots ask for.
        // The quantum stone is found lying in an area, and marks itself taken.
        MakeItem("Quantumstone", null, i => { i.isStone = true; i.gameObject.AddComponent<QuantumStone>(); i.gameObject.tag = "QuantumStone"; });
        MakeItem("Ozeanstone", null, i => i.isStone = true);
        // The villagers' missions; the tool tiers that the radio looks for.
        MakeItem("Vinilo");
        MakeItem("Hoover LV2", MakeTool<Hoover>("Hoover LV2", "Hoover", 20), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Hoover LV3", MakeTool<Hoover>("Hoover LV3", "Hoover", 30), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Motosierra", MakeTool<Hacha>("Motosierra", "Hacha", 20), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Sable Laser", MakeTool<Hacha>("Sable Laser", "Hacha", 30), i => { i.isTool = true; i.isItem = false; });
        MakeItem("Taladro", MakeTool<Pico>("Taladro", "Pico", 30), i => { i.isTool = true; i.isItem = false; });
        // What the tutorial has the player craft; the animals' DNA, neural links and upgrades.
        MakeItem("Compuesto Electro Organico", null, i => { i.isConsumible = true; i.energyAmount = 30; });
        AnimalItems();
        // The number becomes the piece's RE, and the callback sets which kind of piece it is. Each
        // piece is also an item, made inside MakePiece.
        MakePiece("Piso de Madera", 1, p => p.isFloor = true);
        MakePiece("Pared de Madera", 3, p => p.isWall = true);
        MakePiece("Techo de Madera", 2, p => p.isRoof = true);
        MakePiece("Puerta de Madera", 3, p => p.isDoor = true);
    }

    // A construction piece: its prefab is the ghost that follows the mouse in building mode, and its
    // tiles carry the item's name, which removal refunds and the doors look up.
    static void MakePiece(string name, int re, Action<BuildObject> kind)
    {
        // The ghost is a UI Image with the BuildObject, and it becomes the item's prefabInScene.
        GameObject ghost = Asset(name, typeof(Image), typeof(BuildObject));
        BuildObject piece = ghost.GetComponent<BuildObject>();
        piece.RE = re;
        // Each piece gets a fresh Tile named after the item, the name that removal and the doors
        // read back.
        piece.middle = ScriptableObject.CreateInstance<Tile>();
        piece.middle.name = name;
        // All the rule tiles of a piece are blank and share the piece's name, so every tile it
        // places carries that name.
        piece.ruleTile = Rule(name); piece.wallDown = Rule(name); piece.wallUp = Rule(name); piece.wallBorder = Rule(name);
        piece.door = Rule(name); piece.marco = Rule(name);
        kind(piece);
        // The item is made last, once the ghost is complete, and is flagged as a construction
        // instead of a plain item.
        MakeItem(name, ghost, i => { i.isConstruccion = true; i.isItem = false; });
    }
    /// <summary>
    /// A RuleTile with nothing set but its name.
    /// </summary>
    static RuleTile Rule(string name) { return new RuleTile { name = name }; }

    // Each recipe is named after its result, as CraftingSystem looks it up.
    static CraftingRecipes Recipe(string result, int amount, params (string item, int amount)[] materials)
    {
        // Example: Recipe("Antorcha", 2, ("Madera", 1)) gives Materials [Madera x1] and Results
        // [Antorcha x2], so one wood crafts two torches. A material or result name missing from
        // items throws here, while the canvas is still being built.
        var recipe = ScriptableObject.CreateInstance<CraftingRecipes>();
        recipe.name = result;
        recipe.Materials = materials.Select(m => new ItemAmount { item = items[m.item], amount = m.amount }).ToList();
        recipe.Results = new List<ItemAmount> { new ItemAmount { item = items[result], amount = amount } };
        return recipe;
    }

    static GameObject MakePlayer()
    {
        // The player prefab shared by every area's GameLoader, tagged "Player".
        GameObject go = Asset("Player", typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(PlayerController));
        // The circle is off: only the shore's wraspScript reads it.
        go.GetComponent<CircleCollider2D>().enabled = false;
        // The capsule is round the feet, so the body stands over a wall's foot, in the door's cell.
        go.GetComponent<CapsuleCollider2D>().size = new Vector2(0.5f, 0.5f);
        go.GetComponent<CapsuleCollider2D>().offset = new Vector2(0, -0.5f);
        go.tag = "Player";
        go.layer = 8;
        // Zero gravity: the player moves on a top-down plane, not a platform.
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        PlayerController pc = go.GetComponent<PlayerController>();
        // The player starts in the caminar action, with the dodge and tool timings below.
        pc.action = Actions.PlayerAction.caminar;
        pc.startPiruetaTime = 0.2f;
        pc.piruetaSpeed = 3;
        pc.piruetaWaitTime = 1;
        pc.toolDistanceFromBody = 1;
        pc.actionDamage = 1;
        pc.actionDamageTime = 1;
        return go;
    }

    static GameObject MakeItemButton()
    {
        // The icon child holds the DragHandler, and the amount label sits under the icon, so
        // dragging the icon carries its count with it.
        GameObject root = Asset("ItemButton", typeof(Image), typeof(ItemButton), typeof(Slot), typeof(Button));
        GameObject icon = Make("Icon", root.transform, typeof(Image), typeof(CanvasGroup), typeof(DragHandler));
        Text amount = Label("Amount", icon.transform);
        ItemButton b = root.GetComponent<ItemButton>();
        b.buttonImage = icon.GetComponent<Image>();
        b.amountText = amount;
        return root;
    }

    static GameObject MakeCanvas()
    {
        // One canvas prefab carries every UI script, and each of them gets the child objects it
        // reads below.
        GameObject canvas = Asset("Canvas", typeof(Canvas), typeof(HealthBarController), typeof(BuildingModeScript), typeof(ObjectsForDialogMan),
            typeof(InstructionsScript), typeof(GameOverCanvas), typeof(LoadingScene), typeof(PauseMenu), typeof(GameOverSelectionScript), typeof(AudioSource), typeof(CursorController),
            typeof(AntenaShow));
        canvas.tag = "canvas";
        Transform c = canvas.transform;

        HealthBarController health = canvas.GetComponent<HealthBarController>();
        GameObject bar = Make("HealthBar", c, typeof(Image));
        health.currentHealthbar = bar.GetComponent<Image>();
        health.ratioText = Label("HealthText", bar.transform);
        // Gain in the sun and loss in the dark are set alike: 1 energy each, with 5 as each of
        // their times.
        health.tiempoDeRestauracionDeEnergia = 5;
        health.tiempoDePerdidaDeEnergia = 5;
        health.energiaRestauradaPorSol = 1;
        health.energiaPerdidaPorOscuridad = 1;

        BuildingModeScript building = canvas.GetComponent<BuildingModeScript>();
        // A single AudioSource serves all three building sounds and the death music.
        building.ioBuildingMode = building.placeObject = building.removeObject = canvas.GetComponent<AudioSource>();
        canvas.GetComponent<GameOverSelectionScript>().deathMusic = canvas.GetComponent<AudioSource>();

        InstructionsScript instructions = canvas.GetComponent<InstructionsScript>();
        instructions.instructionsContainer = Hidden(Make("Instructions", c));
        instructions.instructions = Label("InstructionsText", instructions.instructionsContainer.transform);

        // The prompt that DialogMan and the antennas show, and the list of antennas to travel to.
        ObjectsForDialogMan dialog = canvas.GetComponent<ObjectsForDialogMan>();
        dialog.TextObject = Hidden(Make("TextObject", c));
        dialog.TextObjectText = Label("TextObjectText", dialog.TextObject.transform);
        AntenaShow antennas = canvas.GetComponent<AntenaShow>();
        antennas.AntenaCanvas = Hidden(Make("AntenaCanvas", c));
        antennas.Listadeantenas = Make("AntenasDisponibles", antennas.AntenaCanvas.transform);
        antennas.BotonAntena = Asset("BotonAntena", typeof(Image), typeof(Button), typeof(AntenaButtonData));
        Label("BotonText", antennas.BotonAntena.transform);
        // The prefab's button is wired to the Teletransportar of the AntenaButtonData on the same
        // prefab.
        antennas.BotonAntena.GetComponent<Button>().onClick.AddListener(antennas.BotonAntena.GetComponent<AntenaButtonData>().Teletransportar);

        GameOverCanvas gameOver = canvas.GetComponent<GameOverCanvas>();
        gameOver.gameOverPanel = Hidden(Make("GameOverPanel", c));
        Label("GameOverText", gameOver.gameOverPanel.transform, "Game Over");
        ButtonTo("PlayAgain", gameOver.gameOverPanel.transform, gameOver.PlayAgain);
        ButtonTo("Exit", gameOver.gameOverPanel.transform, gameOver.Bye);

        LoadingScene loading = canvas.GetComponent<LoadingScene>();
        loading.LoadingScreen = Hidden(Make("LoadingScreen", c));
        // These LoadingScene fields are private, so they are set by reflection through SetPrivate.
        SetPrivate(loading, "percentText", Label("Percent", loading.LoadingScreen.transform));
        SetPrivate(loading, "progressImage", Make("Progress", loading.LoadingScreen.transform, typeof(Image)).GetComponent<Image>());

        PauseMenu pause = canvas.GetComponent<PauseMenu>();
        pause.pausePanel = Hidden(Make("PausePanel", c));
        ButtonTo("Reanudar", pause.pausePanel.transform, pause.Resume);
        ButtonTo("Guardar", pause.pausePanel.transform, pause.Save);
        // Only the Cargar button is kept in a field; the other pause buttons are reached through
        // their listeners alone.
        pause.cargarButton = ButtonTo("Cargar", pause.pausePanel.transform, pause.Load);
        ButtonTo("MenuPrincipal", pause.pausePanel.transform, pause.Menu);

        // Quick access: eight slots keyed 1 to 8.
        GameObject qa = Make("QuickAccess", c, typeof(QuickAccessInv));
        QuickAccessInv inv = qa.GetComponent<QuickAccessInv>();
        inv.itemNameLabel = Label("ItemName", qa.transform);
        inv.scrollRect = Make("ScrollRect", qa.transform, typeof(ScrollRect)).GetComponent<ScrollRect>();
        inv.scrollbar = Make("Scrollbar", qa.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
        inv.EquippedObjectSprite = Make("EquippedObject", qa.transform, typeof(Image)).GetComponent<Image>();
        GameObject grid = Make("QA Grid", qa.transform);
        // Slot i gets buttonValue i and key i + 1. For example, Slot3 has buttonValue 2 and
        // answers key 3.
        for (int i = 0; i < 8; i++)
        {
            GameObject slot = Make("Slot" + (i + 1), grid.transform, typeof(Image), typeof(ItemButton), typeof(Slot));
            slot.GetComponent<ItemButton>().buttonValue = i;
            slot.GetComponent<Slot>().keyAction = i + 1;
        }

        GameObject clock = Make("StormClock", c, typeof(Animator), typeof(StormClock));
        Label("Clock", clock.transform);

        GameObject xp = Make("XpBar", c, typeof(Image), typeof(Animator), typeof(XpBarController));
        XpBarController xpBar = xp.GetComponent<XpBarController>();
        xpBar.currentXpBar = xp.GetComponent<Image>();
        xpBar.ratioXpText = Label("XpText", xp.transform);
        xpBar.Imagen = Make("LevelUp", xp.transform, typeof(Image));
        xpBar.animator = xp.GetComponent<Animator>();

        // The inventory menu: Inventario, Habilidades, Misiones and Crafteo windows.
        GameObject holder = Make("GameMenuHolder", c, typeof(GameMenu), typeof(CraftingSystem), typeof(AbilitiesSystem));
        GameMenu menu = holder.GetComponent<GameMenu>();
        menu.theMenu = Hidden(Make("Menu", holder.transform));
        // The window order fixes the indexes used below: 0 Inventario gets InvButtons, 1
        // Habilidades holds the skill tree, and 3 Crafteo holds the recipes.
        menu.windows = new[] { "Inventario", "Habilidades", "Misiones", "Crafteo" }.Select(n => Hidden(Make(n, menu.theMenu.transform))).ToArray();
        Make("InvButtons", menu.windows[0].transform);
        for (int i = 0; i < menu.windows.Length; i++)
        {
            // A copy per pass: the for loop's i is one shared variable, so lambdas that captured
            // it would all see its final value, 4.
            int window = i;
            Make("Tab" + menu.windows[i].name, menu.theMenu.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(() => menu.ToogleWindow(window));
        }
        Make("Close", menu.theMenu.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(menu.CloseMenu);
        menu.pointedItemTagImage = Hidden(Make("PointedItemTag", c, typeof(Image))).GetComponent<Image>();
        menu.pointedItemTagText = Label("PointedItemText", menu.pointedItemTagImage.transform);

        AbilitiesSystem skills = holder.GetComponent<AbilitiesSystem>();
        Transform tree = menu.windows[1].transform;
        skills.habilityPoints = Label("HabilityPoints", tree);
        // Makes count images named with their index: Levels("Mine", 3) gives Mine0, Mine1 and
        // Mine2.
        Image[] Levels(string n, int count) => Enumerable.Range(0, count).Select(i => Make(n + i, tree, typeof(Image)).GetComponent<Image>()).ToArray();
        skills.mineI = Levels("Mine", 3);
        skills.naturalRI = Levels("Natural", 3);
        skills.materialsI = Levels("Materials", 2);
        skills.toolsI = Levels("Tools", 2);
        skills.microchipsI = Levels("Microchips", 3);
        skills.overclokingI = Levels("Overcloking", 4);
        skills.energyTankI = Levels("EnergyTank", 3);

        // These two arrays must match the Levels counts above, branch by branch, so each level
        // image has one button.
        string[] branches = { "Mine", "Natural", "Materials", "Tools", "Microchips", "Overcloking", "EnergyTank" };
        int[] levels = { 3, 3, 2, 2, 3, 4, 3 };
        for (int b = 0; b < branches.Length; b++)
            for (int i = 0; i < levels[b]; i++)
            {
                // Binds by name to skills' method "SubirHabilidad" plus the branch, which must
                // take an int. CreateDelegate throws if no such method exists.
                var raise = (UnityEngine.Events.UnityAction<int>)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction<int>), skills, "SubirHabilidad" + branches[b]);
                // Each button passes its zero-based level: OverclokingButton4 calls
                // SubirHabilidadOvercloking(3).
                int level = i;
                Make(branches[b] + "Button" + (i + 1), tree, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(() => raise(level));
            }

        CraftingSystem crafting = holder.GetComponent<CraftingSystem>();
        // The fixed recipes come first, then the animal recipes, all in one array that the recipe
        // bars below follow in order.
        crafting.craftingRecipes = new[] { Recipe("Antorcha", 2, ("Madera", 1)), Recipe("Antena", 1, ("Madera", 2), ("Piedra", 2)), Recipe("Bote", 1, ("Madera", 5)), Recipe("Hidrojet", 1, ("Madera", 5), ("Hierrium", 5), ("Tlaloctita", 2)), Recipe("Compuesto Electro Organico", 1, ("Madera", 1), ("Piedra", 1)),
            Recipe("Pico Hidraulico", 1, ("Piedra", 5), ("Madera", 3)),
            Recipe("Piso de Madera", 4, ("Madera", 1)), Recipe("Pared de Madera", 2, ("Madera", 1)), Recipe("Techo de Madera", 2, ("Madera", 1)), Recipe("Puerta de Madera", 1, ("Madera", 2)) }.Concat(AnimalRecipes()).ToArray();
        crafting.activePanel = Art("activePanel");
        crafting.disabledPanel = Art("disabledPanel");
        Transform crafts = menu.windows[3].transform;
        // A category's index is what its button passes to ShowRecipees, and the buttons are added
        // to botones in this same order.
        string[] categories = { "Herramientas", "General", "Construccion", "Consumibles", "Enlace" };
        for (int i = 0; i < categories.Length; i++)
        {
            int category = i;
            GameObject button = Make(categories[i], crafts, typeof(Image), typeof(Button));
            button.GetComponent<Button>().onClick.AddListener(() => crafting.ShowRecipees(category));
            crafting.botones.Add(button);
        }
        foreach (CraftingRecipes recipe in crafting.craftingRecipes)
        {
            // One bar per recipe, named without spaces: "Piso de Madera" gives RecetaPisodeMadera.
            RecipeeBar recipeBar = Make("Receta" + recipe.name.Replace(" ", ""), crafts, typeof(RecipeeBar)).GetComponent<RecipeeBar>();
            recipeBar.recetaName = recipe.name;
            // Boats are listed with the tools, and Enlace is told by the name prefix. General
            // takes whatever is left: Antorcha and Antena fall there.
            recipeBar.isTool = items[recipe.name].isTool || items[recipe.name].isBoat;
            recipeBar.isBuilding = items[recipe.name].isConstruccion;
            recipeBar.isConsumible = items[recipe.name].isConsumible;
            recipeBar.isEnlace = recipe.name.StartsWith("Enlace");
            recipeBar.isGeneral = !recipeBar.isTool && !recipeBar.isBuilding && !recipeBar.isConsumible && !recipeBar.isEnlace;
            // Each ingredient or result is a frame named after the item, with its sprite on an
            // Icon child and its count on an Amount label.
            RecipeeBar.Ingrediente Slot(ItemAmount a)
            {
                GameObject frame = Make(a.item.name, recipeBar.transform, typeof(Image));
                Make("Icon", frame.transform, typeof(Image)).GetComponent<Image>().sprite = a.item.itemSprite;
                return new RecipeeBar.Ingrediente { ingredienteImage = frame.GetComponent<Image>(), ingredienteAmount = Label("Amount", frame.transform, a.amount.ToString()) };
            }
            recipeBar.ingredientes = recipe.Materials.Select(Slot).ToList();
            recipeBar.resultado = recipe.Results.Select(Slot).ToList();
            recipeBar.craftButton = Make("Craft" + recipe.name.Replace(" ", ""), recipeBar.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            // The craft button presses by recipe name, and that is how CraftingSystem finds the
            // recipe.
            string name = recipe.name;
            recipeBar.craftButton.onClick.AddListener(() => crafting.Press(name));
            crafting.recipeeBar.Add(recipeBar);
        }
        DialogPanels(canvas);
        return canvas;
    }

    static GameObject MakeCamera()
    {
        // The persistent camera. CameraScritp drives the child virtual camera, and the noise
        // channel sits beside it on that child.
        GameObject cam = Asset("Main Camera", typeof(Camera), typeof(CinemachineBrain), typeof(Rigidbody2D), typeof(CameraScritp), typeof(CameraShake));
        cam.tag = "MainCamera";
        cam.GetComponent<Rigidbody2D>().gravityScale = 0;
        GameObject vcam = Make("CM vcam", cam.transform, typeof(CinemachineVirtualCamera), typeof(CinemachineBasicMultiChannelPerlin));
        cam.GetComponent<CameraScritp>().virtual_Camera = vcam.GetComponent<CinemachineVirtualCamera>();
        return cam;
    }

    static GameObject MakeGameManager()
    {
        // One persistent object carries every status and manager script, tagged "GameManager".
        GameObject go = Asset("GameManager", typeof(GameManager), typeof(Tormenta), typeof(DayNightCycle), typeof(TransitionManager), typeof(SaveAndLoad),
            typeof(ScenesStatus), typeof(QuantumStoneStatus), typeof(CharacterStats), typeof(BuildingsStatus), typeof(AntenaTeleport), typeof(DialogMan),
            typeof(ChestsStatus), typeof(BattleStatus), typeof(MinasStatus), typeof(Animals), typeof(AbilitiesReference), typeof(OzeanStoneStatus),
            typeof(AudioSource), typeof(musicManager), typeof(TeleportedScene), typeof(PlataformLifes), typeof(ViniloStatus));
        go.tag = "GameManager";
        GameManager gm = go.GetComponent<GameManager>();
        // The reference items are every catalogue entry at this point, so items made after
        // MakeGameManager would not be in the list.
        gm.referenceItems = items.Values.ToList();
        // Eight empty entries, one for each quick-access slot on the canvas.
        gm.QAbuttons = new List<ItemButton>(new ItemButton[8]);
        gm.itemButton = itemButton.GetComponent<ItemButton>();
        gm.buildButton = buildButton;
        gm.textPrefab = textPrefab;

        Tormenta storm = go.GetComponent<Tormenta>();
        // The storm timings: 2 and 5 are the lower and upper bounds of the time between storms,
        // and 1 is its duration.
        storm.minTimeTormenta = 2;
        storm.maxTimeTormenta = 5;
        storm.duracionTormenta = 1;
        storm.stormSpeed = 60;
        storm.lluviaBaja1 = Asset("LluviaBaja1");
        storm.lluviaBaja2 = Asset("LluviaBaja2");
        // The heavy rain at zero drops its drops over the screen; the storm cloud chases the player.
        storm.lluvia = Asset("Lluvia", typeof(RainGenerator));
        // The rain generator drops 30 Gota objects over a 20 by 12 area.
        storm.lluvia.GetComponent<RainGenerator>().rain = Asset("Gota");
        storm.lluvia.GetComponent<RainGenerator>().Area = new Vector2(20, 12);
        storm.lluvia.GetComponent<RainGenerator>().Amount = 30;
        storm.niebla = Asset("Niebla", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ParticleSystem), typeof(StormMovement));
        storm.niebla.tag = "STORM";
        storm.niebla.layer = StormLayer;
        // The project's layer collision matrix: the cloud passes the bushes' activator, which would hide it.
        Physics2D.IgnoreLayerCollision(StormLayer, ActivatorLayer);
        // A kinematic trigger circle of radius 3: the cloud reports the player's overlap without
        // pushing anything.
        storm.niebla.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        storm.niebla.GetComponent<Rigidbody2D>().gravityScale = 0;
        storm.niebla.GetComponent<CircleCollider2D>().isTrigger = true;
        storm.niebla.GetComponent<CircleCollider2D>().radius = 3;
        storm.niebla.GetComponent<StormMovement>().stormVanish = Asset("StormVanish");

        DayNightCycle day = go.GetComponent<DayNightCycle>();
        // Day lasts 5 and night 3, with 10 percent of each for sunrise and nightfall.
        day.dayTime = 5;
        day.nightTime = 3;
        day.sunRiseTimePorcentage = 10;
        day.nightFallTimePorcentage = 10;
        day.dayColor = Color.white;
        day.nightColor = new Color(0.2f, 0.2f, 0.5f);

        go.GetComponent<QuantumStoneStatus>().QuantumStone = items["Quantumstone"].gameObject;
        go.GetComponent<OzeanStoneStatus>().time = 60;
        // The antenna prefab has a 2 by 2 trigger box, so the player only has to come close to it.
        GameObject antenna = Asset("Antena", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Antena), typeof(AntenaSript));
        antenna.GetComponent<BoxCollider2D>().isTrigger = true;
        antenna.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        go.GetComponent<AntenaTeleport>().antena = antenna.GetComponent<Antena>();
        go.GetComponent<ChestsStatus>().chest = Asset("Chest", typeof(SpriteRenderer), typeof(Animator), typeof(ChestScript)).GetComponent<ChestScript>();
        // The ore entries use the same names as the Hierrium and Tlaloctita items.
        go.GetComponent<MinasStatus>().tilesReferences = new List<TilesReferences> { new TilesReferences { name = "Hierrium", tile = OreTile("Hierrium") }, new TilesReferences { name = "Tlaloctita", tile = OreTile("Tlaloctita") } };
        go.GetComponent<musicManager>().musicPlaylist = new[] { new AudioClip { name = "Jungle", length = 120 } };
        return go;
    }

    // ---- scenes ----
    static void BuildMenu()
    {
        // The menu builds its three buttons in index order, and the first one, Continue, is also
        // kept on the controller.
        GameObject controller = Make("MenuButtonController", null, typeof(AudioSource), typeof(MenuButtonController));
        MenuButtonController mbc = controller.GetComponent<MenuButtonController>();
        string[] names = { "Continue", "NewGame", "Quit" };
        string[] captions = { "Continuar", "Nuevo juego", "Salir" };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Make(names[i], null, typeof(Animator), typeof(AnimatorFunctions), typeof(MenuButton));
            Label(names[i] + "Text", button.transform, captions[i]);
            MenuButton mb = button.GetComponent<MenuButton>();
            // MenuButton's references are private fields, set by reflection. thisIndex matches the
            // button's place in names.
            SetPrivate(mb, "menuButtonController", mbc);
            SetPrivate(mb, "animator", button.GetComponent<Animator>());
            SetPrivate(mb, "animatorFunctions", button.GetComponent<AnimatorFunctions>());
            SetPrivate(mb, "thisIndex", i);
            SetPrivate(button.GetComponent<AnimatorFunctions>(), "menuButtonController", mbc);
            mb.gameManager = gameManager;
            if (i == 0) mbc.Continue = button;
        }
        // A plain camera only, with none of the persistent objects, since the menu has no
        // GameLoader.
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
    }

    // What every area holds: its loader of the persistent objects, its SceneController, the start
    // zone, the Grid with the building tilemaps and the water, and the light.
    static GameLoader Loader()
    {
        // Each area's loader gets the same four shared prefabs.
        GameLoader loader = Make("GameLoader", null, typeof(GameLoader)).GetComponent<GameLoader>();
        loader.player = player;
        loader.player_UI = playerUI;
        loader.camera = camera;
        loader.gameManager = gameManager;
        return loader;
    }

    /// <summary>
    /// puntosRE goes to the area's SceneController, and the start zone is where the loader's
    /// initialPlayerZone points.
    /// </summary>
    static Grid Area(int puntosRE, Vector3 start, BoundsInt water)
    {
        GameLoader loader = Loader();

        GameObject controller = Make("SceneController", null, typeof(SceneController));
        controller.tag = "SceneController";
        controller.GetComponent<SceneController>().puntosRE = puntosRE;

        GameObject zone = Make("Initial Player Zone", null, typeof(InitialPlayerZone));
        zone.tag = "InitialPlayerZone";
        zone.transform.position = start;
        loader.initialPlayerZone = zone.GetComponent<InitialPlayerZone>();

        GameObject grid = Make("Grid", null, typeof(Grid));
        foreach (string n in new[] { "Exterior", "Floor", "Wall", "Roof", "Wall Border", "Doors", "Wall View" })
            Make(n, grid.transform, typeof(Tilemap), typeof(BuildableZone)).tag = n == "Roof" ? "roofTile" : n.StartsWith("Wall") ? "wallTile" : "Untagged";
        // Placed walls are solid; a door's cell lets the player through while its wall is cleared.
        GameObject.Find("Wall").AddComponent<TilemapCollider2D>();
        // Wrasp is the water tilemap, and only it is tagged "Wrasp".
        GameObject wrasp = Make("Wrasp", grid.transform, typeof(Tilemap));
        wrasp.tag = "Wrasp";
        Tile waterTile = ScriptableObject.CreateInstance<Tile>();
        waterTile.name = "Agua";
        // allPositionsWithin leaves out the upper bound: a BoundsInt at (0,0,0) with size (3,2,1)
        // fills six cells.
        foreach (Vector3Int cell in water.allPositionsWithin) wrasp.GetComponent<Tilemap>().SetTile(cell, waterTile);

        // Each area has one global light, tagged "GlobalLight" and carrying the Sun script.
        Make("Global Light", null, typeof(Light2D), typeof(Sun)).tag = "GlobalLight";
        return grid.GetComponent<Grid>();
    }

    // A door to another area: walking into it loads that area, where the door of the matching entry
    // puts the player in its landing zone, beside it.
    static GameObject Door(string name, Vector3 at, Vector2 size, int entry, string open, int entryToOpen, Vector3 landing)
    {
        // The door is a trigger box whose size comes from sizeDelta. The landing zone is a
        // separate object of the same size.
        GameObject door = Make(name, null, typeof(BoxCollider2D));
        door.transform.position = at;
        door.GetComponent<RectTransform>().sizeDelta = size;
        door.GetComponent<BoxCollider2D>().isTrigger = true;
        GameObject zone = Make(name + " Zone", null);
        zone.transform.position = landing;
        zone.GetComponent<RectTransform>().sizeDelta = size;
        SceneTransition transition = door.AddComponent<SceneTransition>();
        // entry is this door's own number. open and entryToOpen choose the scene to load and the
        // door there whose zone receives the player.
        transition.entryNumber = entry;
        transition.openScene = open;
        transition.entryNumberToOpen = entryToOpen;
        transition.zone = zone;
        return door;
    }

    public static void SetPrivate(object target, string field, object value)
    {
        // Looks up a private instance field on the object's own runtime type. If the name is
        // absent there, GetField returns null and the SetValue call throws.
        target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
    }
}
