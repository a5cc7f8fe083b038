/*
 * Drives the game's scripts through the text commands taken by Program.Run and checks the lines
 * printed by the "show" command, along with values read directly from GameUI, GameObject and
 * PlayerPrefs. Each test gets a fresh instance, whose constructor clears saved prefs, resets
 * timeScale, captures console output and starts the program in the menu scene. The helpers bundle
 * command sequences that several tests repeat: entering the game, finishing a quest and breeding.
 * Show returns only the lines printed by its own "show" call, while Printed returns everything
 * written since construction, including URL and ad lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, each from cleared PlayerPrefs and the example's
/// MenuScene, driven by the example's own commands and asserting on what the scripts show.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Receives all console output from construction on. Both Show and Printed read it, and it only
    /// grows during a test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// The steps run in this order so that prefs and timeScale are reset before Program.Start, and
    /// console output is already redirected by the time Start prints anything.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(output);
        Program.Start();
    }

    void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    string[] Printed()
    {
        // Empty entries are dropped so the trailing newline adds no blank line.
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    string[] Show()
    {
        // Counting the lines before the call lets Show skip earlier show output and other prints,
        // returning just this snapshot.
        int from = Printed().Length;
        Run("show");
        return Printed().Skip(from).ToArray();
    }

    void Play()
    {
        // The 0.1 second wait advances game time once after the click, before a test's own
        // commands run.
        Run("click MenuUI.PlayButton", "wait 0.1");
    }

    /// <summary>Accepts the offered quest, touches its pickups, then closes the completion popup.</summary>
    void FinishQuest(params string[] pickups)
    {
        // The first close dismisses the offered task. Each pickup is touched and then left so that
        // every touch counts once. The final wait and close dismiss the completion popup and let
        // the next quest appear.
        Run("click QuestManager.TaskClose");
        foreach (var pickup in pickups) Run("touch " + pickup, "leave " + pickup);
        Run("wait 0.1", "click QuestManager.TaskClose", "wait 0.1");
    }

    void FinishFirstThreeQuests()
    {
        // These are the water, meat and horse quests. Afterwards the Woman is shown and XP reads
        // 60 / 200, as the later tests assert.
        FinishQuest("Water", "Water", "Water");
        FinishQuest("Meat1", "Meat2");
        FinishQuest("Horse");
    }

    void Breed()
    {
        Run("touch Woman");
        // After 51 presses and a release, the love test shows that BabyEgg appears.
        for (int press = 0; press < 51; press++) Run("click GameUI.LoveButtonPress");
        Run("click GameUI.LoveButtonRelase", "wait 0.1");
    }

    [Fact]
    public void PlayButtonLoadsTheGame()
    {
        // No wait is needed here: show already reports MainScene right after the click.
        Run("click MenuUI.PlayButton");

        var shown = Show();
        Assert.Equal("scene MainScene timeScale 1", shown[0]);
        Assert.Contains("MainCharacter", shown);
    }

    [Fact]
    public void HowToPlayPagesStayWithinSixAndClose()
    {
        Run("click MenuUI.HowToPlayButton", "click MenuUI.HowToPlayBack");
        // Opening the help and then pressing Back leaves exactly one help page visible, and that
        // page is page 1.
        Assert.Single(Show(), line => line.StartsWith("Canvas/HowToPlay"));
        Assert.Contains("Canvas/HowToPlay1", Show());

        // Seven Next presses from page 1 would pass page 6, yet only page 6 is shown afterwards.
        // The pages stop at six rather than wrapping around.
        for (int press = 0; press < 7; press++) Run("click MenuUI.HowToPlayNext");
        Assert.Single(Show(), line => line.StartsWith("Canvas/HowToPlay"));
        Assert.Contains("Canvas/HowToPlay6", Show());

        Run("click MenuUI.ControlsButton");
        Assert.Contains("Canvas/ControlsWindow", Show());
        Run("click MenuUI.Close");
        // A single Close hides both the help page and the controls window.
        Assert.DoesNotContain(Show(), line => line.StartsWith("Canvas/HowToPlay") || line == "Canvas/ControlsWindow");
    }

    [Fact]
    public void EachLinkOpensItsOwnUrl()
    {
        Run("click MenuUI.FacebookButton", "click MenuUI.TwitterButton", "click MenuUI.MoreGamesButton",
            "click MenuUI.wwwButton", "click MenuUI.RateButton");

        // The whole output is compared, so each button prints exactly its own line, in click
        // order, and nothing else.
        Assert.Equal(new[] { "OpenURL: https://example.com/facebook", "OpenURL: https://example.com/twitter",
            "OpenURL: https://example.com/more-games", "OpenURL: https://example.com", "OpenURL: https://example.com/rate" }, Printed());
    }

    [Fact]
    public void HudShowsFallingNeedsAndTheCharacter()
    {
        Play();
        // After 30 seconds, water and food each read 96 of 100, HP is still full and XP is 0 at
        // level 1.
        Run("wait 30");

        var shown = Show();
        Assert.Contains("Canvas/WaterValueText \"96 / 100\"", shown);
        Assert.Contains("Canvas/FoodValueText \"96 / 100\"", shown);
        Assert.Contains("Canvas/HPValueText \"100 / 100\"", shown);
        Assert.Contains("Canvas/XPValueText \"0 / 100\"", shown);
        Assert.Contains("Canvas/LevelText \"LEVEL :  1\"", shown);
        Assert.Contains("Canvas/CharacterStatus/Name \"Dog\"", shown);
        var icon = GameObject.Find("Canvas/CharacterStatus/icon").GetComponent<Image>().overrideSprite;
        // The icon's sprite must be the very object held in GameUI.instance.CharacterImage, not
        // merely non-null.
        Assert.True(icon != null && icon == GameUI.instance.CharacterImage);
    }

    [Fact]
    public void StarvingDrainsHpUntilTheDeadWindowAndRestartReloads()
    {
        Play();
        // At 1010 seconds both low warnings are on and HP has begun to fall but is not yet zero.
        // 120 more seconds bring it to 0 and open the dead window.
        Run("wait 1010");
        var shown = Show();
        Assert.Contains("Canvas/LowWater", shown);
        Assert.Contains("Canvas/LowFood", shown);
        Assert.InRange(GameUI.instance.CharacterStatus.HP, 1, 99);
        Assert.DoesNotContain("Canvas/DeadWindow", shown);

        Run("wait 120");
        Assert.Contains("Canvas/HPValueText \"0 / 100\"", Show());
        Assert.Contains("Canvas/DeadWindow", Show());

        // Restart reloads MainScene with HP back at 100 and the dead window gone.
        Run("click GameUI.Restart", "wait 0.1");
        shown = Show();
        Assert.Equal("scene MainScene timeScale 1", shown[0]);
        Assert.Contains("Canvas/HPValueText \"100 / 100\"", shown);
        Assert.DoesNotContain("Canvas/DeadWindow", shown);
    }

    [Fact]
    public void DrinkingAndEatingFillTheBars()
    {
        Play();
        // After 100 seconds the bars are below full, so the additions can be measured.
        Run("wait 100", "touch Water", "touch Grass");
        Assert.Contains("Canvas/WaterButton", Show());
        Assert.Contains("Canvas/FoodButton", Show());

        float water = GameUI.instance.WaterBar_Value, food = GameUI.instance.FoodBar_Value;
        Run("click GameUI.WaterButtonPress", "click GameUI.AddFood", "wait 0.1");
        Assert.Contains("MainCharacter clip eat_dog", Show());
        // Example: one water press adds 0.02 and AddFood adds 0.04. Touching Meat1 adds another
        // 0.04, for 0.08 in total, and removes Meat1 from the scene. The comparisons use three
        // decimals.
        Assert.Equal(water + 0.02f, GameUI.instance.WaterBar_Value, 3);
        Assert.Equal(food + 0.04f, GameUI.instance.FoodBar_Value, 3);

        Run("touch Meat1", "wait 0.1");
        Assert.Equal(food + 0.08f, GameUI.instance.FoodBar_Value, 3);
        Assert.DoesNotContain("Meat1", Show());

        // Releasing the button and leaving both sources hides the water and food buttons.
        Run("click GameUI.WaterButtonRelase", "leave Water", "leave Grass");
        Assert.DoesNotContain(Show(), line => line == "Canvas/WaterButton" || line == "Canvas/FoodButton");
    }

    [Fact]
    public void RunningTiresAndRestRefills()
    {
        Play();
        // Ten seconds of running take energy from 100 to 90.
        Run("move MovementJoystick", "wait 10");
        Assert.Contains("Canvas/EnergyValueText \"90 / 100\"", Show());
        Assert.Contains(Show(), line => line.StartsWith("MainCharacter clip run_fast_dog"));

        // 82 more seconds bring up Tired. Over the next 5 seconds the character drops to a walk
        // and energy rises again.
        Run("wait 82");
        Assert.Contains("Canvas/Tired", Show());
        float tired = GameUI.instance.EnergyBar_Value;
        Run("wait 5");
        Assert.Contains(Show(), line => line.StartsWith("MainCharacter clip walk_dog"));
        Assert.True(GameUI.instance.EnergyBar_Value > tired);

        // Stopping the joystick switches to the idle clip. After 20 seconds of rest, moving again
        // clears Tired and brings back the fast run.
        Run("stop MovementJoystick", "wait 1");
        Assert.Contains(Show(), line => line.StartsWith("MainCharacter clip idle_03_dog"));
        Run("wait 20", "move MovementJoystick", "wait 1");
        Assert.DoesNotContain("Canvas/Tired", Show());
        Assert.Contains(Show(), line => line.StartsWith("MainCharacter clip run_fast_dog"));
    }

    [Fact]
    public void LoveFillsTheBreedBarAndABabyIsBornAndGrows()
    {
        Play();
        FinishFirstThreeQuests();
        // The love button needs the Woman to be touched. It appears only after the first three
        // quests are done.
        Run("touch Woman", "click GameUI.LoveButtonPress", "wait 0.1");
        Assert.Contains("Canvas/LoveButton", Show());
        Assert.Contains(Show(), line => line.StartsWith("MainCharacter clip love_dog"));

        Breed();
        var shown = Show();
        Assert.Contains("BabyEgg", shown);
        Assert.Contains("Canvas/NewEgg", shown);
        // A new egg starts its countdown at 30. Thirty seconds later the baby is born, BABYCONTROL
        // is saved as 1 and the baby's scale keeps growing each second.
        Assert.Contains("Canvas/BirthTimeText \"To Birth: 30\"", shown);

        Run("wait 30");
        shown = Show();
        Assert.Contains("Canvas/BirthTimeText \"NEW BABY!\"", shown);
        Assert.Contains(shown, line => line.StartsWith("Baby scale"));
        Assert.Equal(1, PlayerPrefs.GetInt("BABYCONTROL"));
        float grown = GameObject.Find("Baby").transform.localScale.x;
        Run("wait 1");
        Assert.True(GameObject.Find("Baby").transform.localScale.x > grown);

        // Once a baby exists, pressing love leaves the breed bar at 1 and lovecontrol at 0.
        Run("click GameUI.LoveButtonPress");
        Assert.Equal(1f, GameUI.instance.BreedBar_Value);
        Assert.Equal(0, GameUI.instance.CharacterSystem.lovecontrol);
    }

    [Fact]
    public void QuestsAreCountedByTypeRewardedAndChained()
    {
        Play();
        var shown = Show();
        Assert.Contains("Canvas/QuestWindow/QuestTitle \"NEW TASK\"", shown);
        Assert.Contains("Canvas/QuestDefination \"Drink water: 0 / 3\"", shown);

        Run("click QuestManager.TaskClose");
        // Four drinks are made but the count stops at 3 / 3. The completion awards 60 XP.
        for (int drink = 0; drink < 4; drink++) Run("touch Water", "leave Water");
        Run("wait 0.1");
        shown = Show();
        Assert.Contains("Canvas/QuestDefination \"Drink water: 3 / 3\"", shown);
        Assert.Contains("Canvas/QuestWindow/QuestTitle \"TASK COMPLETED\"", shown);
        Assert.Contains("Canvas/XPValueText \"60 / 100\"", shown);

        Run("click QuestManager.TaskClose", "wait 0.1");
        shown = Show();
        Assert.Contains("Canvas/QuestNumber \"Quest:  2\"", shown);
        Assert.Contains("Canvas/QuestWindow/QuestInfo \"Eat meat\"", shown);
        // Quest 2 sets the character's scale to 1.01, and the Woman stays hidden.
        Assert.Contains("MainCharacter scale 1.01,1.01,1.01", shown);
        Assert.DoesNotContain("Woman", shown);

        // Drinking water does not advance the meat quest.
        Run("touch Water", "leave Water", "wait 0.1");
        Assert.Contains("Canvas/QuestDefination \"Eat meat: 0 / 2\"", Show());
        FinishQuest("Meat1", "Meat2");
        FinishQuest("Horse");
        Assert.Contains("Woman", Show());

        Run("click QuestManager.TaskClose");
        Breed();
        Run("wait 30", "click QuestManager.TaskClose", "wait 0.1");
        // The sheep quest follows the baby quest and is the last one. After it, the quest window
        // is hidden and QUESTSCOMPLETED is saved as 1.
        FinishQuest("Sheep1", "Sheep2");
        shown = Show();
        Assert.Contains("Canvas/QuestNumber \"Congragulations!\"", shown);
        Assert.Contains("Canvas/QuestDefination \"All quests completed.\"", shown);
        Assert.DoesNotContain("Canvas/QuestWindow", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("QUESTSCOMPLETED"));
    }

    [Fact]
    public void XpAtTheCapRaisesTheLevelThenAnAdFollows()
    {
        Play();
        // These two quests bring XP to the cap of 100. The level becomes 2, XP restarts at 0 of
        // 200 and the level-up effect shows.
        FinishQuest("Water", "Water", "Water");
        FinishQuest("Meat1", "Meat2");
        var shown = Show();
        Assert.Contains("Canvas/LevelText \"LEVEL :  2\"", shown);
        Assert.Contains("Canvas/XPValueText \"0 / 200\"", shown);
        Assert.Contains("Canvas/LevelUpEffect", shown);
        Assert.DoesNotContain("RevMob: fullscreen ad", Printed());

        // The ad line appears only after these 6 seconds, and by then the level-up effect is gone.
        Run("wait 6");
        Assert.Contains("RevMob: fullscreen ad", Printed());
        Assert.DoesNotContain("Canvas/LevelUpEffect", Show());
    }

    [Fact]
    public void PauseMenuStopsTimeResetsProgressAndLeaves()
    {
        Play();
        FinishQuest("Water", "Water", "Water");
        // The pause menu sets timeScale to 0, so waiting does not drain water. Opening it also
        // prints the ad line.
        Run("click GameUI.OpenPauseMenu");
        float water = GameUI.instance.WaterBar_Value;
        Run("wait 10");
        Assert.Equal(water, GameUI.instance.WaterBar_Value);
        Assert.Contains("Canvas/PauseWindow", Show());
        Assert.Equal("scene MainScene timeScale 0", Show()[0]);
        Assert.Contains("RevMob: fullscreen ad", Printed());

        Run("click GameUI.Back");
        Assert.Equal("scene MainScene timeScale 1", Show()[0]);
        Assert.DoesNotContain("Canvas/PauseWindow", Show());

        // ResetGame first asks for confirmation. Yes reloads the game with quest 1 and zero XP.
        Run("click GameUI.OpenPauseMenu", "click GameUI.ResetGame");
        Assert.Contains("Canvas/DialogWindow", Show());
        Run("click GameUI.Yes", "wait 0.1");
        var shown = Show();
        Assert.Equal("scene MainScene timeScale 1", shown[0]);
        Assert.Contains("Canvas/QuestDefination \"Drink water: 0 / 3\"", shown);
        Assert.Contains("Canvas/XPValueText \"0 / 100\"", shown);
        Assert.Contains("MainCharacter", shown);

        // Going to the main menu loads MenuScene with timeScale back at 1.
        Run("click GameUI.OpenPauseMenu", "click GameUI.GoToMainMenu");
        Assert.Equal("scene MenuScene timeScale 1", Show()[0]);
    }

    [Fact]
    public void CameraSwitchKeepsOneOnAndAttackNeedsAMove()
    {
        Play();
        // Each switch leaves exactly one camera shown, toggling between the two.
        Run("click GameUI.Switch_Camera");
        Assert.Equal(new[] { "MainCamera2" }, Show().Where(line => line.StartsWith("MainCamera")));
        Run("click GameUI.Switch_Camera");
        Assert.Equal(new[] { "MainCamera" }, Show().Where(line => line.StartsWith("MainCamera")));

        // Attack does nothing while standing still. After 0.1 seconds of movement, it plays the
        // attack clip.
        Run("click GameUI.Attack");
        Assert.DoesNotContain("MainCharacter clip attack_dog", Show());
        Run("move MovementJoystick", "wait 0.1", "click GameUI.Attack");
        Assert.Contains("MainCharacter clip attack_dog", Show());
    }

    [Fact]
    public void ProgressSurvivesAReload()
    {
        Play();
        FinishFirstThreeQuests();
        // After a Restart, the Woman, quest 4, XP of 60 / 200 and a scale of 1.03 are all kept.
        Run("click GameUI.Restart", "wait 0.1");

        var shown = Show();
        Assert.Contains("Woman", shown);
        Assert.Contains("Canvas/QuestDefination \"Have a baby: 0 / 1\"", shown);
        Assert.Contains("Canvas/XPValueText \"60 / 200\"", shown);
        Assert.Contains("MainCharacter scale 1.03,1.03,1.03", shown);
    }
}
