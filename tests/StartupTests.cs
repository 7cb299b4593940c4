/*
 * Tests startup and tutorial components by building objects with Make, advancing play with Frames,
 * and checking saved preferences, sprites, texts, positions and active flags. Preferences go
 * through ZPlayerPrefs, so a value written before a component is created becomes that component's
 * input. In the movement tests, the number of frames is what the expected positions and sprite
 * sequences depend on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartupTests : EngineTest
{
	[Fact]
	public void FirstStartSetsDefaultsAndLaterStartsKeepThem()
	{
		// Creating the component runs the first-start setup. The save file must appear in Folder,
		// each listed key must hold its default, and CurrentProgress must match LvlReached.
		var first = Make("Prefs", 0, 0, typeof(PlayerPrefsDefault)).GetComponent<PlayerPrefsDefault>();
		Assert.True(File.Exists(Path.Combine(Folder, "slt.sd")));
		Assert.Equal(new[] { "1", "0", "Sprites/player5", "Sprites/Helmet", "1", "1", "1" },
			new[] { "Skin0", "Language", "SelectedSkin", "SelectedHat", "LvlReached", "LvlReached_Hardcore", "Sessions" }.Select(ZPlayerPrefs.GetString));
		Assert.NotEqual("", ZPlayerPrefs.GetString("NextRewardDate"));
		Assert.Equal(1, first.CurrentProgress);

		// These writes mimic progress from an earlier run. The second component must keep the
		// level and skin, raise Sessions from 1 to 2, and reset GameMode to NORMAL.
		ZPlayerPrefs.SetInt("LvlReached", 4);
		ZPlayerPrefs.SetString("GameMode", "HARDCORE");
		ZPlayerPrefs.SetString("SelectedSkin", "Sprites/player2");
		var later = Make("Prefs", 0, 0, typeof(PlayerPrefsDefault)).GetComponent<PlayerPrefsDefault>();
		Assert.Equal(4, later.CurrentProgress);
		Assert.Equal(2, ZPlayerPrefs.GetInt("Sessions"));
		Assert.Equal("NORMAL", ZPlayerPrefs.GetString("GameMode"));
		Assert.Equal("Sprites/player2", ZPlayerPrefs.GetString("SelectedSkin"));
	}

	[Fact]
	public void PlayerWearsTheSavedSkinAndHat()
	{
		ZPlayerPrefs.SetString("SelectedSkin", "Sprites/player5");
		ZPlayerPrefs.SetString("SelectedHat", "Sprites/Helmet");
		var player = new GameObject("Player", typeof(SpriteRenderer));
		new GameObject("Hat", typeof(SpriteRenderer)).transform.parent = player.transform;
		player.AddComponent<PlayerSkinChanger>();
		// The player's own renderer comes before the child Hat, so names are checked body first.
		// Each expected name is the last path segment of the saved value.
		Assert.Equal(new[] { "player5", "Helmet" }, player.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name));
	}

	[Fact]
	public void LocalizedTextsShowTheirKeysValue()
	{
		new GameObject("Localization", typeof(LocalizationManager));
		var text = Make("Play", 0, 0, typeof(Text), typeof(LocalizedText));
		text.GetComponent<LocalizedText>().key = "play";
		var mesh = Make("Hint", 0, 0, typeof(TextMesh), typeof(MeshRenderer), typeof(LocalizedText));
		mesh.GetComponent<LocalizedText>().key = "tutorial_drag";
		var unknown = Make("Unknown", 0, 0, typeof(Text), typeof(LocalizedText));
		unknown.GetComponent<LocalizedText>().key = "no_such_key";
		// One frame lets each LocalizedText look up its key once the manager exists.
		Frames(1);
		Assert.Equal("Play", text.GetComponent<Text>().text);
		Assert.Equal("JazzCreateBubble", text.GetComponent<Text>().font.name);
		Assert.Equal("Drag the box" + Environment.NewLine + "onto the board", mesh.GetComponent<TextMesh>().text);
		// For a TextMesh, the renderer must use the same material object as the font.
		Assert.Same(mesh.GetComponent<TextMesh>().font.material, mesh.GetComponent<MeshRenderer>().sharedMaterial);
		// An unknown key produces this fixed fallback text.
		Assert.Equal("Localized text not found", unknown.GetComponent<Text>().text);
	}

	[Fact]
	public void Tut1PlaysTheNextEntrysActionsAtEachStop()
	{
		var pointer = Make("Pointer", 0, 0, typeof(Animator), typeof(Tut1));
		var tut = pointer.GetComponent<Tut1>();
		tut.points = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0) };
		tut.actions = new[] { "Tap", "Press|Release" };
		tut.MoveSpeed = 100;
		var animator = pointer.GetComponent<Animator>();
		// At the first stop the pointer plays the next entry, index 1. Its parts, split on '|',
		// play in turn, Press then Release, while the pointer stays at the origin. After reaching
		// point 1 it wraps to entry 0 and plays Tap.
		Frames(1, 0.1f);
		Assert.Equal("Press", animator.playedState);
		Frames(5, 0.1f);
		Assert.Equal("Release", animator.playedState);
		Assert.Equal(Vector3.zero, pointer.transform.position);
		Frames(6, 0.1f);
		Assert.Equal(new Vector3(10, 0, 0), pointer.transform.position);
		Assert.Equal("Tap", animator.playedState);
	}

	[Fact]
	public void Tutorial1MovesBetweenTheScreensCorners()
	{
		MainCamera();
		var sprites = new[] { new Sprite(), new Sprite() };
		var hand = Make("Hand", 50, 50, typeof(Image), typeof(Tutorial1));
		hand.transform.parent = Make("Canvas", 20, 10, typeof(Canvas)).transform;
		hand.GetComponent<Tutorial1>().Sprites = sprites;
		hand.GetComponent<Tutorial1>().Speed = 100;
		Frames(1);
		// Starting at (50, 50) under the canvas, one frame moves the hand to (100, 100) with the
		// second sprite, and the next frame returns it to the origin.
		Assert.Equal(new Vector3(100, 100, 0), hand.transform.position);
		Assert.Same(sprites[1], hand.GetComponent<Image>().sprite);
		Frames(1);
		Assert.Equal(Vector3.zero, hand.transform.position);
	}

	[Fact]
	public void FingersChangeSpriteAtEachTargetAndWaitThere()
	{
		MainCamera();
		var sprites = new[] { new Sprite { name = "0" }, new Sprite { name = "1" }, new Sprite { name = "2" } };
		var finger = Make("Finger", 50, 50, typeof(SpriteRenderer), typeof(Tutorial1_new)).GetComponent<Tutorial1_new>();
		finger.Sprites = sprites;
		finger.targets = new[] { new Vector2(0, 0), new Vector2(1, 1) };
		finger.Speed = 100;
		var other = Make("Finger2", 0, 0, typeof(SpriteRenderer), typeof(FingerMovement)).GetComponent<FingerMovement>();
		other.Sprites = sprites;
		other.target = new Vector2(1, 0);
		other.Target2 = Make("Start", 20, 30).transform;
		other.Speed = 100;
		var seen = "";
		for (int i = 0; i < 18; i++)
		{
			Frames(1, 0.1f);
			seen += finger.GetComponent<SpriteRenderer>().sprite.name + other.GetComponent<SpriteRenderer>().sprite.name + " ";
		}
		// Each pair is this finger's sprite, then the other finger's. Both show sprite 1 for six
		// frames, then 2, then 0, so each change happens on arrival and each wait lasts six
		// frames.
		Assert.Equal("11 11 11 11 11 11 22 22 22 22 22 22 00 00 00 00 00 00 ", seen);
		// For its target of (1, 0), the second finger ends at (100, 0, 0).
		Assert.Equal(new Vector3(100, 0, 0), other.transform.position);
	}

	[Fact]
	public void TutorialZoneWaitsForItsObject()
	{
		var zone = Make("Zone", 5, 5, typeof(TutorialDisabler)).GetComponent<TutorialDisabler>();
		var hint = Make("Hint", 0, 0);
		var next = Make("Next", 0, 0);
		next.SetActive(false);
		zone.WaitingFor = EngineHost.Prefab(new GameObject("Box"));
		zone.ObjectsToDisable = new[] { hint };
		zone.ObjectsToEnable = new[] { next };
		var ball = Make("Ball", 1, 1, typeof(BoxCollider2D));
		// A collider whose object is not a clone of WaitingFor must leave the hint active.
		zone.gameObject.SendMessage("OnTriggerEnter2D", ball.GetComponent<BoxCollider2D>());
		Assert.True(hint.activeSelf);
		var root = Make("Tower", 1, 2);
		root.transform.localPosition = new Vector3(1, 2, 3);
		var box = Make("Box(Clone)", 2, 2, typeof(BoxCollider2D));
		box.transform.parent = root.transform;
		// The box's parent Tower is moved to the zone's x and y but keeps its z of 3. The hints
		// then swap and the zone deactivates itself.
		zone.gameObject.SendMessage("OnTriggerEnter2D", box.GetComponent<BoxCollider2D>());
		Assert.Equal(new Vector3(5, 5, 3), root.transform.position);
		Assert.False(hint.activeSelf);
		Assert.True(next.activeSelf);
		Assert.False(zone.gameObject.activeSelf);
	}

	[Fact]
	public void OnlyTheFirstKeptObjectSurvivesSceneLoads()
	{
		var music = Make("Music", 0, 0, typeof(Music));
		var singleton = Make("Singleton", 0, 0, typeof(Singleton));
		var kept = Make("Kept", 0, 0, typeof(DontDestroyOnLoad));
		var other = Make("Other", 0, 0);
		Frames(1);
		// After the load, only the objects with Music, Singleton or DontDestroyOnLoad remain.
		SceneManager.LoadScene("Next");
		Assert.True(music && singleton && kept);
		Assert.False(other);
		// Second copies made in the new scene are destroyed within a frame, and the originals
		// stay.
		var music2 = Make("Music", 0, 0, typeof(Music));
		var singleton2 = Make("Singleton", 0, 0, typeof(Singleton));
		Frames(1);
		Assert.False(music2 || singleton2);
		Assert.True(music && singleton);
	}
}
