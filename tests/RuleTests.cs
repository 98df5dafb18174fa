/*
 * Exercises the game's rules through xUnit facts. Most facts start a level, drive it with scripted
 * input through Play, and then read back state, text and shown objects. Scene objects are reached
 * by name with Find, so these facts depend on the level's object names, such as AtticDoor or
 * Grandpa. A few facts build RoomBox, ClueManager or speaker names directly and need no scene.
 * Assert.Throws<Exception> in xUnit matches only the exact Exception type, so the code under test
 * must throw that type and not a subclass.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void EnteringARoomThatIsNotInTheSceneThrowsAndLeavesEveryRoomInactive()
    {
        StartLevel();
        var stranger = ScriptableObject.CreateInstance<Room>();

        Assert.Throws<Exception>(() => Game.Instance.EnterRoom(stranger));
        // FindObjectsOfType skips inactive objects, so an empty result means the failed call left
        // no room instance active.
        Assert.Empty(Object.FindObjectsOfType<RoomInstance>());
        // The overload that takes the two brothers' transforms must fail the same way.
        Assert.Throws<Exception>(() => Game.Instance.EnterRoom(stranger, Greg.transform, Ruben.transform));
    }

    [Fact]
    public void InteractablesThrowWhenOffTheirLayerOrWithoutAProvider()
    {
        StartLevel();
        // This interactable is created outside any layer and has no provider, and Play("1") is
        // expected to throw once it reaches it.
        new GameObject("Stranger").AddComponent<DialogInteractable>();

        Assert.Throws<Exception>(() => Play("1"));
        // The external variant already throws while it is being added.
        Assert.Throws<Exception>(() => new GameObject("Stranger").AddComponent<ExternalDialogInteractable>());
    }

    [Fact]
    public void SwitchingIsRefusedWhileABrotherIsLockedAndKey1WinsOverKey2()
    {
        StartLevel();
        Play("RightArrow 8", "E", "Q");
        // Greg is locked after E, so Q must not hand control to Ruben.
        Assert.Equal((PlayerState.Locked, PlayerState.Following), (Greg.State, Ruben.State));

        // With Alpha2 and Alpha1 in one step, Greg ends up controlled, so key 1 takes precedence.
        Play("Insert", "Q", "Alpha2 Alpha1");
        Assert.Same(Greg, Game.Instance.ControlledCharacter);
    }

    [Fact]
    public void DoorsSayLockedKeepAPersistentKeyAndIgnoreTheKeyWhenLockedFromInside()
    {
        StartLevel();
        var atticDoor = Find<RoomTransition>("AtticDoor");
        var keys = atticDoor.GetComponent<LockedDoor>().Key;
        atticDoor.Interact(Greg);
        Assert.Equal("Locked", Text("Info"));

        // Holding the attic key does not open the bathroom door, which reports being locked from
        // inside and stays locked.
        Greg.Inventory.Add(keys);
        Find<RoomTransition>("BathroomDoor").Interact(Greg);
        Assert.Equal("Locked from inside", Text("Info"));
        Assert.True(Find<LockedDoor>("BathroomDoor").IsLocked);

        // The key now opens the attic door, stays in the inventory, and the interaction leaves
        // Greg in the Hall.
        atticDoor.Interact(Greg);
        Assert.Equal("Unlocked door", Text("Info"));
        Assert.True(Greg.Inventory.Contains(keys));
        Assert.Equal("Hall", Game.Instance.Room.name);
    }

    [Fact]
    public void TryUnlockOpensOnlyItsOwnDoorAndOnlyWithItsKey()
    {
        StartLevel();
        var door = Find<LockedDoor>("GardenDoor");
        var twin = Find<LockedDoor>("HallDoor");

        // Null and a fresh item both fail; only the door's own Key succeeds, and the twin HallDoor
        // stays locked.
        Assert.False(door.TryUnlock(null));
        Assert.False(door.TryUnlock(ScriptableObject.CreateInstance<InventoryItem>()));
        Assert.True(door.TryUnlock(door.Key));
        Assert.False(door.IsLocked);
        Assert.True(twin.IsLocked);
    }

    [Fact]
    public void CameraClampsAtBothEndsOfTheRoomsCameraBox()
    {
        StartLevel();
        // 5 * 16 / 9 ≈ 8.889, so the clamped camera x is -22 + 8.889 ≈ -13.111 at the left end and
        // 13.111 at the right, compared to three decimal places.
        var halfWidth = 5 * 16f / 9;

        Play("LeftArrow 300", "200");
        Assert.Equal(-22 + halfWidth, CameraX, 3);
        Play("RightArrow 600", "200");
        Assert.Equal(22 - halfWidth, CameraX, 3);
    }

    [Fact]
    public void APositionExactlyOnARoomLimitIsWithinIt()
    {
        // Boundaries are inclusive: ±20 is inside and ±20.01 is outside.
        var box = new RoomBox { _boundaries = new Vector2(-20, 20) };

        Assert.True(box.IsWithin(new Vector3(-20, 0, 0)) && box.IsWithin(new Vector3(20, 0, 0)));
        Assert.False(box.IsWithin(new Vector3(-20.01f, 0, 0)) || box.IsWithin(new Vector3(20.01f, 0, 0)));
    }

    [Fact]
    public void ClueManagerRegistersAClueOnceAndRaisesAllGatheredAtTheCount()
    {
        var manager = new ClueManager(2);
        int registered = 0, gathered = 0;
        manager.ClueRegistered += _ => registered++;
        manager.AllCluesGathered += () => gathered++;
        var clue = ScriptableObject.CreateInstance<Clue>();

        // A repeated clue raises ClueRegistered once; the second distinct clue reaches the count
        // of 2 and raises AllCluesGathered exactly once.
        manager.Register(clue);
        manager.Register(clue);
        Assert.Equal((1, 0), (registered, gathered));
        manager.Register(ScriptableObject.CreateInstance<Clue>());
        Assert.Equal((2, 1), (registered, gathered));
    }

    [Fact]
    public void SpeakerNamesMapEachSpeakerAndAnUnknownOneThrows()
    {
        // Enum.GetValues returns members in value order, so the expected array pairs the first
        // member with the empty name.
        var names = Enum.GetValues<LineSpeaker>().Select(InterloperFacts.GetSpeakerName);

        Assert.Equal(new[] { "", "Greg", "Ruben", "Mum", "Dad", "Grandpa", "Bella", "Eric", "Purejoy", "Aunt" }, names);
        Assert.Throws<Exception>(() => InterloperFacts.GetSpeakerName((LineSpeaker)99));
    }

    [Fact]
    public void ANewDialogClosesTheOpenOneWithItsHandlers()
    {
        Host.Load("main");
        Play("1", "1");

        // Opening Grandpa's dialog while another is open must leave one window, show Grandpa as
        // the speaker and keep Greg locked with Ruben following.
        Find<DialogInteractable>("Grandpa").Interact(Greg);
        Play("E", "1");
        Assert.Single(Object.FindObjectsOfType<DialogWindow>());
        Assert.Equal("Grandpa", Text("Speaker"));
        Assert.Equal((PlayerState.Locked, PlayerState.Following), (Greg.State, Ruben.State));
    }

    [Fact]
    public void ProvidersShowEachBrothersOwnDialogOnceThenTheFallback()
    {
        StartLevel();
        var providers = new IDialogProvider[]
        {
            Find<MumDialogProvider>("Mum"), Find<DadDialogProvider>("Dad"), Find<AuntDialogProvider>("Aunt"), Find<SisterBoyfriendDialogProvider>("Boyfriend")
        };

        foreach (var provider in providers)
        {
            // For each provider, Greg's dialog changes once it is closed while Ruben's stays until
            // it is closed; after that, both brothers get the same fallback object.
            var gregs = provider.GetDialog(Greg);
            var rubens = provider.GetDialog(Ruben);
            provider.NotifyClosed(gregs);
            Assert.NotSame(gregs, provider.GetDialog(Greg));
            Assert.Same(rubens, provider.GetDialog(Ruben));
            provider.NotifyClosed(rubens);
            Assert.Same(provider.GetDialog(Greg), provider.GetDialog(Ruben));
        }

        // Emo gives both brothers one shared dialog, which is replaced after it is closed.
        var emo = Find<EmoDialogProvider>("Emo");
        var shared = emo.GetDialog(Ruben);
        Assert.Same(shared, emo.GetDialog(Greg));
        emo.NotifyClosed(shared);
        Assert.NotSame(shared, emo.GetDialog(Greg));
    }

    [Fact]
    public void StabCanBeCancelledAndStabbingAnyoneButRubenShowsTheIncorrectEnding()
    {
        StartLevel();
        Play("RightArrow 8");
        Talk();
        Play("F");
        Assert.Equal("Stab Dad", Text("StabText"));

        // Answering No hides the stab prompt and returns control to Greg; Yes against Dad shows
        // only the incorrect ending.
        Play("click No");
        Assert.False(Shown("StabRoot"));
        Assert.Equal(PlayerState.Controlled, Greg.State);
        Play("F", "click Yes");
        Assert.True(Shown("FinalIncorrect"));
        Assert.False(Shown("FinalCorrect"));
    }
}
