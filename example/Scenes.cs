/*
 * Register lists each scene name with its build method. SceneManager.LoadScene runs the builder
 * with Engine.loading set, so creating objects and adding components wakes no script. Each builder
 * creates objects, sets some fields by hand and then calls Fill, which wires every remaining
 * public reference field by object name. Because the scripts' Awake and OnEnable come only after
 * the builder returns, they already see the filled fields. Lines after Fill, such as the HPBar
 * maximum, rely on Fill having found their target.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as a scene author would set them up in Unity. Reference
/// fields are filled from their names and types, as Unity's serialization does.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps a second Register from adding duplicates. The list order gives the
        // build indices: MenuScene is 0 and MainScene is 1.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(("MenuScene", MenuScene));
        SceneManager.scenes.Add(("MainScene", MainScene));
    }

    static void MenuScene()
    {
        var menu = Make("Menu").AddComponent<MenuUI>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.FacebookURL = "https://example.com/facebook";
        menu.TwitterURL = "https://example.com/twitter";
        menu.MoreGamesURL = "https://example.com/more-games";
        menu.WebSiteURL = "https://example.com";
        menu.RatingURL = "https://example.com/rate";
        var canvas = Make("Canvas");
        // These six windows are inactive children of Canvas, held in the array in order 1 to 6.
        // Fill leaves the array alone because it handles only Unity object types.
        menu.HowToPlayWindows = Enumerable.Range(1, 6).Select(i => Make("HowToPlay" + i, canvas, active: false)).ToArray();
        Make("ControlsWindow", canvas, active: false);
        // Fill runs last, so it sees every object of the scene and sets only the fields still
        // null.
        Fill();
    }

    static void MainScene()
    {
        // The Player tag is what Program's touch and leave commands search for.
        var character = Make("MainCharacter", tag: "Player");
        character.AddComponent<MainCharacterUI>();
        var gameUI = Make("GameUI").AddComponent<GameUI>();
        // Fields set here are not null when Fill runs, so Fill keeps these components instead of
        // searching by name.
        gameUI.CharacterStatus = character.AddComponent<CharacterStatus>();
        gameUI.CharacterSystem = character.AddComponent<CharacterSystem>();
        character.AddComponent<AudioSource>();
        character.AddComponent<Animation>();
        // The Collider is what Engine.Contact hands to the other object's scripts. Without it they
        // would get null.
        character.AddComponent<Collider>();

        gameUI.gameObject.AddComponent<AudioSource>();
        gameUI.CharacterName = "Dog";
        gameUI.WaterBar_Value = gameUI.FoodBar_Value = gameUI.EnergyBar_Value = 1;
        gameUI.EggSystem = true;
        gameUI.BabyBornTimeLimit = 30;

        Make("LevelManager").AddComponent<LevelManager>().MaximumXps.AddRange(new[] { 100, 200, 300 });

        var quests = Make("QuestManager").AddComponent<QuestManager>();
        quests.gameObject.AddComponent<AudioSource>();
        Quest(quests, "Drink water", "You drank enough water", 3);
        Quest(quests, "Eat meat", "You are fed", 2);
        Quest(quests, "Hunt a horse", "The horse is hunted", 1);
        Quest(quests, "Have a baby", "You have a baby", 1);
        Quest(quests, "Hunt sheep", "The sheep are hunted", 2);

        // Unlike the Pickup triggers, the water trigger leaves isDestroy at its default.
        Trigger("Water", "Water").AddComponent<QuestCollect>().QuestType = QuestCollect.QuestTyper.water;
        foreach (var meat in new[] { "Meat1", "Meat2" })
            Pickup(Trigger(meat, "Meat"), QuestCollect.QuestTyper.food);
        // Grass and Woman get only a tag and a Collider, so only the player's scripts receive
        // their contacts.
        Trigger("Grass", "Grass");
        Pickup(Trigger("Horse"), QuestCollect.QuestTyper.horse);
        foreach (var sheep in new[] { "Sheep1", "Sheep2" })
            Pickup(Trigger(sheep), QuestCollect.QuestTyper.sheep);
        Trigger("Woman", "Woman");

        // "move MovementJoystick" and "stop MovementJoystick" find this object by its name.
        Make("MovementJoystick").AddComponent<EasyJoystick>();
        Make("RevMob").AddComponent<RevmobSC>();
        // Baby starts inactive, so its GrowingBaby gets no Awake until something activates it.
        Make("Baby", active: false).AddComponent<GrowingBaby>();
        Make("BabyEgg", active: false);
        Make("MainCamera");
        Make("MainCamera2", active: false);

        // The object names below match script field names, which is how Fill connects them. For
        // example, the Slider on "HPBar" fills a Slider field named HPBar.
        var canvas = Make("Canvas");
        var status = Make("CharacterStatus", canvas);
        Make("icon", status).AddComponent<Image>();
        Make("Name", status).AddComponent<Text>();
        foreach (var name in new[] { "HPBar", "XPBar", "WaterBar", "BreedBar", "FoodBar", "EnergyBar" })
            Make(name, canvas).AddComponent<Slider>();
        foreach (var name in new[] { "HPValueText", "XPValueText", "LevelText", "WaterValueText", "BreedValueText",
                     "FoodValueText", "EnergyValueText", "BirthTimeText", "QuestNumber", "QuestDefination" })
            Make(name, canvas).AddComponent<Text>();
        foreach (var name in new[] { "LowWater", "LowFood", "NewEgg", "Tired", "WaterPlus", "FoodPlus", "BreedPlus", "EnergyPlus" })
            Make(name, canvas, active: false).AddComponent<Text>();
        foreach (var name in new[] { "WaterPlusBG", "FoodPlusBG", "BreedPlusBG", "EnergyPlusBG", "PauseWindow", "DialogWindow",
                     "DeadWindow", "LoveButton", "WaterButton", "FoodButton", "XPPlus", "LevelUpEffect" })
            Make(name, canvas, active: false);
        // The quest window starts inactive. Fill still finds its children, because it searches
        // every object whether active or not.
        var questWindow = Make("QuestWindow", canvas, active: false);
        Make("QuestTitle", questWindow).AddComponent<Text>();
        Make("QuestInfo", questWindow).AddComponent<Text>();
        Make("QuestIcon", questWindow).AddComponent<Image>();
        Fill();
        // This has to follow Fill, since gameUI.HPBar is null before it.
        gameUI.HPBar.maxValue = 100;
    }

    /// <summary>
    /// The tag is set before the parent and the active state. An object made with active: true
    /// keeps its default state, because SetActive returns at once when nothing changes.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root of the hierarchy.
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    static GameObject Trigger(string name, string tag = "Untagged")
    {
        var trigger = Make(name, tag: tag);
        trigger.AddComponent<Collider>();
        return trigger;
    }

    /// <summary>
    /// The pickup is an existing trigger given a QuestCollect of the quest type, with isDestroy
    /// set.
    /// </summary>
    static void Pickup(GameObject trigger, QuestCollect.QuestTyper type)
    {
        var collect = trigger.AddComponent<QuestCollect>();
        collect.QuestType = type;
        collect.isDestroy = true;
    }

    static void Quest(QuestManager manager, string take, string complete, int countlimit)
    {
        // Every quest gives the same 60 XP. Only the texts and countlimit differ.
        manager.QuestList.Add(new QuestManager.Quests { takeinfo = take, completeinfo = complete, countlimit = countlimit, XpReward = 60 });
    }

    /// <summary>
    /// Fills each empty reference field of the scripts with the object of its name (or that
    /// object's component of its type); sounds and pictures get blank placeholders.
    /// </summary>
    static void Fill()
    {
        // This covers the scripts of all objects, active or not. ToArray takes the list before any
        // field is set.
        foreach (var script in Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = field.FieldType;
                // Public fields declared in the engine assembly, such as name and gameObject, are
                // skipped. Fields already set by hand are skipped too.
                if (field.DeclaringType.Assembly == typeof(MonoBehaviour).Assembly || field.GetValue(script) != null) continue;
                // Names must match exactly. When two objects share a name, the first one created
                // wins.
                var named = Engine.objects.Where(o => o.name == field.Name);
                // Fields of other types, such as strings, numbers and arrays, are left as they
                // are.
                if (type == typeof(GameObject))
                    field.SetValue(script, named.FirstOrDefault());
                else if (typeof(Component).IsAssignableFrom(type))
                    field.SetValue(script, named.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType));
                else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                {
                    // Asset types such as AudioClip and Sprite get a fresh blank object named
                    // after the field, whether or not a scene object has that name.
                    var placeholder = (UnityEngine.Object)Activator.CreateInstance(type);
                    placeholder.name = field.Name;
                    field.SetValue(script, placeholder);
                }
            }
    }
}
