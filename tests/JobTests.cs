/*
 * Plays the game's own scenes one test at a time. Each test loads a scene through Host, feeds it
 * typed lines through GameTest.Play, then checks positions, player states, shown objects, texts
 * and the captured console log. Every test begins with Host.Load or with StartLevel, which loads
 * main, closes the intro and leaves Greg controlled. All tests share the engine's static scene and
 * Game.Instance, so the assembly turns off parallel runs. Later inputs depend on where earlier
 * ones left the brothers, so within a test the order of Play calls is part of what is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One short test a job, played through the example's scenes.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void TitleStartHidesItsObjectsPlaysTheIntroAndLoadsMainAfterThreeSeconds()
    {
        Host.Load("title");
        Play("click Start");

        Assert.False(Shown("TitleText") || Shown("Start"));
        Assert.True(Find<Animator>("Title").GetCurrentAnimatorStateInfo(0).IsName("Intro"));
        // Game.Instance is still null after the first wait and is set after the second, so the
        // load of main must fall between the two waits.
        Play("170");
        Assert.True(Game.Instance == null);
        Play("15");
        Assert.Equal("Hall", Game.Instance.Room.name);
    }

    [Fact]
    public void LevelStartPlacesTheBrothersPlaysTheIntroThenGivesGregControl()
    {
        Host.Load("main");
        // One step after loading places both brothers at their spawns, Greg at x 0 and Ruben at x
        // -2, and both are still locked by the intro.
        Play("1");

        Assert.Equal((0f, -2f), (Greg.transform.position.x, Ruben.transform.position.x));
        Assert.Equal(new[] { "Hall" }, Object.FindObjectsOfType<RoomInstance>().Select(r => r.name));
        Assert.False(Shown("FinalCorrect") || Shown("FinalIncorrect"));
        Assert.Equal((PlayerState.Locked, PlayerState.Locked), (Greg.State, Ruben.State));
        Play("1");
        Assert.Equal("Greg", Text("Speaker"));
        // A blank Clue from CreateInstance is registered directly, and the log must still gain a
        // line starting with got clueL, so registering logs even without clue text.
        Game.Instance.ClueManager.Register(ScriptableObject.CreateInstance<Clue>());
        Assert.Contains("got clueL", Log.ToString());

        // Insert closes the intro dialog, and only then does Greg become controlled and Ruben
        // start following.
        Play("Insert");
        Assert.Same(Greg, Game.Instance.ControlledCharacter);
        Assert.Equal((PlayerState.Controlled, PlayerState.Following), (Greg.State, Ruben.State));
    }

    [Fact]
    public void DialogWindowTypesTheLineCompletesItAdvancesAndClosesWithItsHandlers()
    {
        Host.Load("main");
        Play("1", "9");

        // The line is read while it is still typing: its length must be 1 to 5 characters.
        // StartsWith takes the expected prefix first, so the full sentence must begin with what is
        // shown.
        var line = Text("Line");
        Assert.Equal("Greg", Text("Speaker"));
        Assert.InRange(line.Length, 1, 5);
        Assert.StartsWith(line, "Someone here is lying.");
        // E during typing completes the line at once, and the next E moves on to Ruben's line.
        Play("E", "1");
        Assert.Equal("Someone here is lying.", Text("Line"));
        Play("E", "1");
        Assert.Equal("Ruben", Text("Speaker"));

        // As with Greg's line, one E finishes Ruben's typing and the next dismisses it. The window
        // must then be destroyed and Greg controlled again.
        Play("E", "E");
        Assert.Empty(Object.FindObjectsOfType<DialogWindow>());
        Assert.Equal(PlayerState.Controlled, Greg.State);

        // A second factory is added after the first, and Instance must still be set one step
        // later. Comparing with == goes through Object's operator, so a destroyed factory would
        // also count as null.
        new GameObject("SecondFactory").AddComponent<DialogWindowFactory>();
        Play("1");
        Assert.False(DialogWindowFactory.Instance == null);
    }

    [Fact]
    public void WalkingMovesFlipsAndClampsTheControlledBrotherAndTheOtherFollows()
    {
        StartLevel();
        // Greg starts at x 0, so this expects a move of exactly 2 units to the right with the
        // sprite not flipped, and Ruben already pulled past his spawn at -2.
        Play("RightArrow 24");

        Assert.Equal(2f, Greg.transform.position.x, 3);
        Assert.False(Greg.GetComponent<SpriteRenderer>().flipX);
        Assert.True(Ruben.transform.position.x > -2);

        // A long walk left pins Greg at x -20, the same x as the yellow room-limit gizmo line. The
        // extra wait lets Ruben settle about 3.5 units to Greg's right.
        Play("LeftArrow 300", "60");
        Assert.True(Greg.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-20f, Greg.transform.position.x);
        Assert.InRange(Ruben.transform.position.x - Greg.transform.position.x, 3.4f, 3.6f);
    }

    [Fact]
    public void CameraFollowsWithDeadZoneAndLookaheadAndSnapsOnARoomChange()
    {
        StartLevel();
        Play("RightArrow 12");
        // A short walk leaves the camera at x 0, inside its dead zone.
        Assert.Equal(0f, CameraX);

        Play("RightArrow 48", "200");
        // After a longer walk and a long wait, the camera must sit 0.5 to 1.5 units ahead of Greg.
        Assert.InRange(CameraX - Greg.transform.position.x, 0.5f, 1.5f);

        Play("LeftArrow 138", "E");
        Assert.Equal("Kitchen", Game.Instance.Room.name);
        // No frames pass after the door opens, so the camera must already be at 38 + 5 * 16 / 9,
        // about 46.889, rather than easing toward it.
        Assert.Equal(38 + 5 * 16f / 9, CameraX, 3);
    }

    [Fact]
    public void SwitchingTogglesWithQPicksWithNumbersAndIsBlockedWhenABrotherIsScared()
    {
        StartLevel();
        // Q swaps the two states, and Alpha1 and Alpha2 then pick a brother directly.
        Play("Q");
        Assert.Equal((PlayerState.Following, PlayerState.Controlled), (Greg.State, Ruben.State));
        Play("Alpha1");
        Assert.Same(Greg, Game.Instance.ControlledCharacter);
        Play("Alpha2");
        Assert.Same(Ruben, Game.Instance.ControlledCharacter);

        // Back on Greg, walking into the kitchen scares him and hands control to Ruben. The next Q
        // is refused with the scared reason, and Ruben stays controlled.
        Play("Alpha1", "LeftArrow 72", "E", "Q");
        Assert.Equal("Cannot switch: Greg is scared of blood", Text("Info"));
        Assert.Same(Ruben, Game.Instance.ControlledCharacter);
    }

    [Fact]
    public void InteractionPromptShowsTheBrothersTextAtTheScreenPointAndHighlights()
    {
        StartLevel();
        Play("RightArrow 8");

        var dad = Find<Transform>("Dad");
        // Eight steps right bring Greg into range of Dad. The marker text names the brother and
        // the action, and the marker root sits at Dad's screen point 1.5 units above his position.
        Assert.Equal("Greg: Look at Dad", Text("MarkerText"));
        Assert.Equal(Find<Camera>("Camera").WorldToScreenPoint(dad.position + new Vector3(0, 1.5f, 0)), GameObject.Find("MarkerRoot").transform.position);
        Assert.Equal(0.1f, Highlight("Dad"), 3);

        // Walking back out of range and waiting a few steps hides the marker and drops Dad's
        // highlight from 0.1 to 0.
        Play("LeftArrow 8", "5");
        Assert.False(Shown("MarkerRoot"));
        Assert.Equal(0f, Highlight("Dad"));

        // This is the same second-factory check as for dialogs, here for the marker factory.
        new GameObject("SecondFactory").AddComponent<InteractionMarkerFactory>();
        Play("1");
        Assert.False(InteractionMarkerFactory.Instance == null);
    }

    [Fact]
    public void DialogInteractableShowsTheBrothersOwnDialogOrTheFallbackLockedUntilClosed()
    {
        StartLevel();
        // The first E opens the dialog, and each later E completes or advances it. Greg's own
        // second line is checked while he stays locked, and Insert closes it.
        Play("RightArrow 84", "E", "1", "E", "1");
        Assert.Equal("I saw a shadow in the garden.", Text("Line"));
        Assert.Equal(PlayerState.Locked, Greg.State);
        Play("Insert");
        Assert.Equal(PlayerState.Controlled, Greg.State);

        // After the switch and walk, Ruben's dialog here is the fallback line instead of a
        // brother's own one.
        Play("Q", "RightArrow 42", "E", "1", "E", "1");
        Assert.Equal("Eh?", Text("Line"));
    }

    [Fact]
    public void ProvidersGiveTheKnifeToGregAndTheHintAndKeyAfterAuntsDialogs()
    {
        StartLevel();
        Play("RightArrow 8");
        Talk();
        // Talking to Dad puts the knife in Greg's inventory, and it is the only item shown.
        Assert.Equal(new[] { "Knife" }, Items());

        Play("LeftArrow 40");
        Talk();
        Assert.Equal("Press [Q] to switch between brothers", Text("Info"));
        Play("Q", "31", "LeftArrow 7");
        Talk();
        // Only the key is listed, though Greg holds the knife. The inventory view follows the
        // controlled brother, here Ruben after Q.
        Assert.Equal(new[] { "Key" }, Items());
    }

    [Fact]
    public void CluesAreLoggedOnceEachAndAllGatheredAtTheCount()
    {
        StartLevel();
        Play("RightArrow 48");
        Talk();
        Talk();
        // Splitting the log on the clue text and dropping the first piece leaves one piece per
        // occurrence. Single therefore means two talks logged the clue once.
        Assert.Single(Log.ToString().Split("got clueL: Dad was out all night").Skip(1));
        Assert.DoesNotContain("all clues gathered", Log.ToString());

        Play("RightArrow 36");
        Talk();
        Assert.Contains("got clueL: A shadow in the garden", Log.ToString());
        // This later clue completes the set, and only then is all clues gathered logged.
        Assert.Contains("all clues gathered", Log.ToString());
    }

    [Fact]
    public void InventoryViewShowsAnAddedItemWithAMessageAndDropsARemovedOne()
    {
        StartLevel();
        var lamp = ScriptableObject.CreateInstance<InventoryItem>();
        lamp.name = "Lamp";
        // Both the object name and the _name field are set, and Items() reads Item.Name from each
        // view.
        Scenes.Set(lamp, "_name", "Lamp");

        Greg.Inventory.Add(lamp);
        Assert.Equal(new[] { "Lamp" }, Items());
        Assert.Equal("Got item: Lamp", Text("Info"));
        // Adding the same item to Ruben, who is not controlled, adds no second view.
        Ruben.Inventory.Add(lamp);
        Assert.Single(Items());

        Greg.Inventory.Remove(lamp);
        // The removed view is checked only after one more step.
        Play("1");
        Assert.Empty(Items());
    }

    [Fact]
    public void LockedDoorOpensWithItsKeyUsedUpUnlocksItsTwinAndLeadsToTheLinkedDoor()
    {
        StartLevel();
        Play("Q", "31", "LeftArrow 7");
        Talk();
        // The door's first E only unlocks it with the key Ruben was given: the key is used up and
        // the room is still Hall.
        Play("LeftArrow 78", "E");
        Assert.Equal("Unlocked door", Text("Info"));
        Assert.Empty(Items());
        Assert.Equal("Hall", Game.Instance.Room.name);

        // The second E goes through to the Garden, which replaces the Hall instance, and the
        // linked HallDoor is unlocked too.
        Play("E");
        Assert.Equal(new[] { "Garden" }, Object.FindObjectsOfType<RoomInstance>().Select(r => r.name));
        Assert.Equal(84f, Greg.transform.position.x);
        Assert.False(Find<LockedDoor>("HallDoor").IsLocked);
    }

    [Fact]
    public void RoomRulesScareABrotherHideAnAbsentOneAndRestoreFollowing()
    {
        StartLevel();
        EnterKitchen();
        // Entering the kitchen scares Greg, puts him at x 41 and sets the animator's IsScared
        // flag, while Ruben takes control.
        Assert.Equal((PlayerState.Scared, 41f), (Greg.State, Greg.transform.position.x));
        Assert.True(Greg.GetComponent<Animator>().GetBool("IsScared"));
        Assert.Equal("Greg is scared of the blood", Text("Info"));
        Assert.Equal(PlayerState.Controlled, Ruben.State);

        // Leaving the kitchen after the wait returns Greg to following, with Ruben still in
        // control.
        Play("31", "E");
        Assert.Equal("Hall", Game.Instance.Room.name);
        Assert.Equal((PlayerState.Following, PlayerState.Controlled), (Greg.State, Ruben.State));

        var atticDoor = Find<RoomTransition>("AtticDoor");
        // The attic door is unlocked with its own key and used by Ruben directly, bypassing input.
        // The absent brother is deactivated, control moves to Greg, and Q is refused because only
        // one brother is in the room.
        atticDoor.GetComponent<LockedDoor>().TryUnlock(atticDoor.GetComponent<LockedDoor>().Key);
        atticDoor.Interact(Ruben);
        Assert.False(Ruben.gameObject.activeSelf);
        Assert.Same(Greg, Game.Instance.ControlledCharacter);
        Play("Q");
        Assert.Equal("Cannot switch: Only one brother in room", Text("Info"));
    }

    [Fact]
    public void PatriciaScaresOnceAndGivesTheKeysWhenEscapeClosesIt()
    {
        StartLevel();
        EnterKitchen();
        // Ruben walks to Patricia. The scare shows BOO! and locks him until Escape closes it and
        // hands over the keys.
        Play("31", "RightArrow 13", "E");
        Assert.Equal("BOO!", Text("Scare"));
        Assert.Equal(PlayerState.Locked, Ruben.State);

        Play("Escape");
        Assert.False(Shown("Scare"));
        Assert.Equal(PlayerState.Controlled, Ruben.State);
        Assert.Equal(new[] { "Keys" }, Items());

        // A second interaction after the wait shows no scare and leaves Ruben controlled, so the
        // scare happens only once.
        Play("31", "E");
        Assert.False(Shown("Scare"));
        Assert.Equal(PlayerState.Controlled, Ruben.State);
    }

    [Fact]
    public void PictureShowsAndLocksEachTimeAndEscapeGivesControlBack()
    {
        StartLevel();
        // Unlike the scare, the picture opens again on every E after the wait and locks Greg each
        // time.
        Play("RightArrow 120", "E");
        Assert.True(Shown("PictureView"));
        Assert.Equal(PlayerState.Locked, Greg.State);

        Play("Escape");
        Assert.False(Shown("PictureView"));
        Assert.Equal(PlayerState.Controlled, Greg.State);
        Play("31", "E");
        Assert.True(Shown("PictureView"));
    }

    [Fact]
    public void StabNeedsTheKnifeAndStabbingRubenShowsTheCorrectEnding()
    {
        StartLevel();
        // Without the knife, F only shows a message.
        Play("LeftArrow 1", "F");
        Assert.Equal("You do not have the knife", Text("Info"));

        Play("RightArrow 8");
        Talk();
        // With the knife and Ruben within reach, F opens the stab prompt and locks Greg, and
        // Escape cancels it.
        Play("LeftArrow 6", "F");
        Assert.Equal("Stab Ruben", Text("StabText"));
        Assert.Equal(PlayerState.Locked, Greg.State);
        Play("Escape");
        Assert.Equal(PlayerState.Controlled, Greg.State);

        // Confirming with Yes sets the time scale to 0, deactivates both brothers and shows only
        // the correct ending.
        Play("F", "click Yes");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Greg.gameObject.activeSelf || Ruben.gameObject.activeSelf);
        Assert.True(Shown("FinalCorrect"));
        Assert.False(Shown("FinalIncorrect"));
    }

    [Fact]
    public void DebugInteractableLogsWhoInteractedWithWhat()
    {
        StartLevel();
        Play("RightArrow 156", "E");

        Assert.Contains("Player Greg interacted with Debug", Log.ToString());
    }

    [Fact]
    public void GizmosDrawRoomLimitsAndSpawnsAndWhenSelectedCameraLimitsScaredPositionAndMarkerAnchor()
    {
        StartLevel();
        // The selection predicate answers false for every object, so only unselected gizmos are
        // drawn. The yellow room limit at x -20 and the red spawn at Ruben's x -2 appear, but no
        // blue line.
        Engine.DrawGizmos(_ => false);
        var unselected = Log.ToString();
        Assert.Contains("gizmo line (-20.00, -5.00, 0.00) (-20.00, 5.00, 0.00) " + Color.yellow, unselected);
        Assert.Contains("gizmo sphere (-2.00, 0.00, 0.00) r 0.2 " + Color.red, unselected);
        Assert.DoesNotContain(Color.blue.ToString(), unselected);

        Play("gizmos");
        // Only the output after the unselected pass is searched. It must hold the blue line at x
        // 22, the white sphere at Greg's start and the yellow wire sphere 1.5 above x 3, the same
        // offset as the marker above Dad.
        var selected = Log.ToString().Substring(unselected.Length);
        Assert.Contains("gizmo line (22.00, -5.00, 0.00) (22.00, 5.00, 0.00) " + Color.blue, selected);
        Assert.Contains("gizmo sphere (0.00, 0.00, 0.00) r 0.2 " + Color.white, selected);
        Assert.Contains("gizmo wire sphere (3.00, 1.50, 0.00) r 0.2 " + Color.yellow, selected);
    }

    /// <summary>
    /// Reads _HighlightStrength from the named object's SpriteRenderer through a fresh property
    /// block. The tests expect 0.1 while it is highlighted and 0 when it is not.
    /// </summary>
    private static float Highlight(string name)
    {
        var block = new MaterialPropertyBlock();
        Find<SpriteRenderer>(name).GetPropertyBlock(block);
        return block.GetFloat(Shader.PropertyToID("_HighlightStrength"));
    }
}
