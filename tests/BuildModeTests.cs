/*
 * Tests for building mode and the level pieces, each driving the engine host frame by frame and
 * checking what the scripts leave behind. BuildScene sets up one selectable inventory item whose
 * LinkedObj is a 10x10 Removable box prefab. Drag plays one press, move and release gesture and
 * hands the held copy to a check before the release. Copies are found by the Removable tag, so any
 * other object with that tag changes the counts. Whether an object still exists is checked through
 * its bool conversion in Assert.True and Assert.False.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildModeTests : EngineTest
{
	GameObject prefab;
	BuildingManager manager;

	// Camera, building manager with a Cancel area at (90, 10), and one inventory item at (10, 90) for a box prefab.
	GameObject BuildScene()
	{
		MainCamera();
		// The prefab is named #0 because a placed copy is later expected to carry that name,
		// without a (Clone) suffix.
		prefab = EngineHost.Prefab(new GameObject("#0"));
		prefab.tag = "Removable";
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<BoxCollider2D>().size = new Vector2(10, 10);
		prefab.AddComponent<Rigidbody2D>().simulated = false;
		// Screen and world coordinates match, so Cancel covers 85..95 by 5..15 and the item covers
		// 5..15 by 85..95.
		var cancel = Make("Cancel", 90, 10, typeof(SpriteRenderer), typeof(BoxCollider2D));
		cancel.GetComponent<BoxCollider2D>().size = new Vector2(10, 10);
		manager = Make("BuildingManager", 0, 0, typeof(BuildingManager)).GetComponent<BuildingManager>();
		manager.CancelBtn = cancel.GetComponent<SpriteRenderer>();
		manager.CancelBtnHighlight = Color.red;
		var item = Make("Item", 10, 90, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SelectObjBtn));
		item.tag = "InventoryItem";
		item.GetComponent<BoxCollider2D>().size = new Vector2(10, 10);
		item.GetComponent<SelectObjBtn>().LinkedObj = prefab;
		// One frame lets the scripts run their start-up before any input arrives.
		Frames(1);
		return item;
	}

	// Presses at one place, moves to another, checks the held copy there, lets go and returns the copy.
	GameObject Drag(float fromX, float fromY, float toX, float toY, System.Action<GameObject> whileHeld = null)
	{
		EngineHost.MouseAt(fromX, fromY);
		EngineHost.Press();
		Frames(1);
		EngineHost.MouseAt(toX, toY);
		Frames(2);
		var held = Removables().LastOrDefault();
		whileHeld?.Invoke(held);
		EngineHost.Release();
		Frames(1);
		return held;
	}

	static GameObject[] Removables() { return GameObject.FindGameObjectsWithTag("Removable"); }

	[Fact]
	public void BuildModePlacesCopiesOnlyOnFreeSpace()
	{
		var item = BuildScene();
		// A second inventory item starts red, so the test can see that selecting the first item
		// resets every other item to white.
		var other = Make("Other", 30, 90, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SelectObjBtn));
		other.tag = "InventoryItem";
		other.GetComponent<SpriteRenderer>().color = Color.red;
		Click(10, 90);
		Assert.Same(prefab, manager.SelectedObject);
		Assert.Equal(new Color(113 / 255f, 119 / 255f, 1f, 1f), item.GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.white, other.GetComponent<SpriteRenderer>().color);

		// The press lands on free space. While held, the copy sits at the mouse in white at half
		// alpha. After release it is opaque and is the only Removable.
		var placed = Drag(40, 40, 45, 50, held =>
		{
			Assert.Equal(new Vector3(45, 50, 0), held.transform.position);
			Assert.Equal(new Color(1, 1, 1, 0.5f), held.GetComponent<SpriteRenderer>().color);
		});
		Assert.Equal(1f, Removables().Single().GetComponent<SpriteRenderer>().color.a);
		Assert.Equal("#0", placed.name);

		// (46, 51) overlaps the box at (45, 50), since both are 10 wide. The held copy turns red
		// at half alpha and no longer exists after release.
		Assert.False(Drag(70, 40, 46, 51, held => Assert.Equal(new Color(1, 0, 0, 0.5f), held.GetComponent<SpriteRenderer>().color)));

		// Releasing over Cancel discards the copy. Cancel shows CancelBtnHighlight while hovered,
		// and one frame later only the first box remains and Cancel is white again.
		Drag(70, 40, 90, 10, held => Assert.Equal(Color.red, manager.CancelBtn.color));
		Frames(1);
		Assert.Single(Removables());
		Assert.Equal(Color.white, manager.CancelBtn.color);
	}

	[Fact]
	public void UndoRemovesPlacedCopiesNewestFirst()
	{
		BuildScene();
		Click(10, 90);
		// Presses at (30, 30) and (60, 60) are 30 apart, so the two 10x10 boxes do not overlap.
		var first = Drag(30, 30, 30, 30);
		var second = Drag(60, 60, 60, 60);
		// The newest box goes first. The third call, with nothing left, is expected to finish
		// without an exception.
		manager.DestroyLastObj();
		Assert.False(second);
		Assert.True(first);
		manager.DestroyLastObj();
		manager.DestroyLastObj();
		Assert.Empty(Removables());
	}

	[Fact]
	public void StartButtonEndsBuildModeAndSetsBodiesGoing()
	{
		BuildScene();
		Make("GameManager", 0, 0, typeof(GameManager));
		var body = Make("Ball", 70, 70, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
		body.simulated = false;
		Make("Start", 90, 90, typeof(BoxCollider2D), typeof(StartBtn)).GetComponent<BoxCollider2D>().size = new Vector2(10, 10);
		Click(10, 90);
		// Start covers 85..95 on both axes. Clicking it disables the manager and sets the frozen
		// ball simulating, so the later drag places nothing.
		Click(90, 90);
		Assert.False(manager.enabled);
		Assert.True(body.simulated);
		Drag(30, 30, 30, 30);
		Assert.Empty(Removables());
	}

	[Fact]
	public void PlayerOutsideThePlayAreaRestartsUnlessTheExitIsReached()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Level1");
		// With the points 0, 100, 0, 100, the player at (50, 50) is inside the area and at (120,
		// 50) is outside it.
		MainCamera().gameObject.AddComponent<CameraMovementArea>().points = new float[] { 0, 100, 0, 100 };
		Make("GameManager", 0, 0, typeof(GameManager));
		var exit = Make("Exit", 90, 90, typeof(Exit)).GetComponent<Exit>();
		var player = Make("Player", 50, 50, typeof(BoxCollider2D), typeof(Player));
		player.tag = "Player";
		Frames(1);
		Assert.True(player);
		player.transform.position = new Vector3(120, 50, 0);
		// While the exit reports the player as arrived, being outside does not remove the player.
		// Once ExitReached is cleared, the next frame destroys the player and Level1 is active
		// again.
		exit.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
		Frames(1);
		Assert.True(player);
		exit.ExitReached = false;
		Frames(1);
		Assert.False(player);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void StarPickupCountsOnlyThePlayer()
	{
		var manager = Make("GameManager", 0, 0, typeof(GameManager)).GetComponent<GameManager>();
		var star = Make("Star", 0, 0, typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(StarPickup), typeof(StarRotation));
		star.GetComponent<StarRotation>().RotationSpeed = 1;
		var box = Make("Box", 0, 0, typeof(BoxCollider2D));
		var player = Make("Player", 0, 0, typeof(BoxCollider2D));
		player.tag = "Player";
		// Only a collider on an object tagged Player counts, so the untagged box leaves
		// StarsCollected at 0.
		star.SendMessage("OnTriggerEnter2D", box.GetComponent<BoxCollider2D>());
		Assert.Equal(0, manager.StarsCollected);
		star.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
		Assert.Equal(1, manager.StarsCollected);
		// After the pickup the star plays Disappear and its sound, and its collider is off.
		// StarRotation with speed 1 turns it within one frame.
		Assert.Equal("Disappear", star.GetComponent<Animator>().playedState);
		Assert.True(star.GetComponent<AudioSource>().isPlaying);
		Assert.False(star.GetComponent<BoxCollider2D>().enabled);
		Frames(1);
		Assert.NotEqual(Quaternion.identity, star.transform.rotation);
	}

	[Fact]
	public void SpringPushesAlongItsUpOnlyWhenEnabled()
	{
		var spring = Make("Spring", 0, 0, typeof(Animator), typeof(AudioSource), typeof(Spring));
		spring.GetComponent<Spring>().SpringForce = 10;
		// Turning 90 degrees about z points the spring's up axis along -x, so SpringForce 10 gives
		// the ball (-10, 0).
		spring.transform.Rotate(new Vector3(0, 0, 90));
		var body = Make("Ball", 0, 1, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
		spring.GetComponent<Spring>().enabled = false;
		// A disabled spring must not push even though the collision message still reaches it.
		spring.SendMessage("OnCollisionEnter2D", new Collision2D(body.gameObject));
		Assert.Equal(Vector2.zero, body.velocity);
		spring.GetComponent<Spring>().enabled = true;
		spring.SendMessage("OnCollisionEnter2D", new Collision2D(body.gameObject));
		Assert.Equal(-10, body.velocity.x, 3);
		Assert.Equal(0, body.velocity.y, 3);
		Assert.Equal("Spring", spring.GetComponent<Animator>().playedState);
		Assert.True(spring.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void MagnetPullsMetallicObjectsWhileInsideItsTrigger()
	{
		// Pos at (10, 0) lies straight below the metal at (10, 10), so the pull points along -y.
		var pos = Make("Pos", 10, 0);
		var magnet = Make("Magnet", 0, 0, typeof(Magnet));
		magnet.GetComponent<Magnet>().MagnetForce = 10;
		magnet.GetComponent<Magnet>().Pos = pos.transform;
		var metal = Make("Metal", 10, 10, typeof(BoxCollider2D), typeof(Rigidbody2D));
		metal.tag = "Metallic";
		var wood = Make("Wood", 10, 10, typeof(BoxCollider2D), typeof(Rigidbody2D));
		magnet.SendMessage("OnTriggerEnter2D", metal.GetComponent<BoxCollider2D>());
		magnet.SendMessage("OnTriggerEnter2D", wood.GetComponent<BoxCollider2D>());
		Frames(1);
		var pulled = metal.GetComponent<Rigidbody2D>().velocity;
		// -1 fits the unit direction (0, -1) times force 10 times the 0.1 s frame.
		Assert.Equal(-1, pulled.y, 3);
		Assert.Equal(0, pulled.x, 3);
		Assert.Equal(Vector2.zero, wood.GetComponent<Rigidbody2D>().velocity);
		Assert.NotEqual(Quaternion.identity, magnet.transform.rotation);
		magnet.SendMessage("OnTriggerExit2D", metal.GetComponent<BoxCollider2D>());
		Frames(1);
		// After OnTriggerExit2D the magnet no longer acts, so another frame leaves the velocity
		// unchanged.
		Assert.Equal(pulled, metal.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void ClickedTntLeavesAScaledExplosion()
	{
		MainCamera();
		var explosion = EngineHost.Prefab(new GameObject("Explosion"));
		explosion.transform.localScale = new Vector3(2, 2, 1);
		var tnt = Make("Tnt", 40, 40, typeof(BoxCollider2D), typeof(Tnt));
		tnt.transform.localScale = new Vector3(3, 0.5f, 1);
		tnt.GetComponent<Tnt>().Explosion = explosion;
		Frames(1);
		Click(40, 40);
		var copy = GameObject.Find("Explosion(Clone)");
		Assert.Equal(new Vector3(40, 40, 0), copy.transform.position);
		// The scale is the prefab's (2, 2, 1) times the TNT's (3, 0.5, 1) on each axis, which
		// gives (6, 1, 1).
		Assert.Equal(new Vector3(6, 1, 1), copy.transform.localScale);
		Assert.False(tnt.activeSelf);
	}

	[Fact]
	public void RopeIsThrownOnceAndHingedWhenItsLastBitLeavesTheStopper()
	{
		MainCamera();
		var rope = Make("Rope", 20, 20, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
		var thrower = Make("Thrower", 50, 50, typeof(BoxCollider2D), typeof(ThrowRope));
		thrower.GetComponent<ThrowRope>().Rope = rope;
		thrower.GetComponent<ThrowRope>().Speed = 5;
		Frames(1);
		Click(50, 50);
		// The second click must not throw again: the velocity is Speed 5 along x, not doubled.
		Click(50, 50);
		Assert.Equal(new Vector2(5, 0), rope.velocity);

		var end = Make("End", 0, 0, typeof(Rigidbody2D));
		var temp = Make("TempCol", 0, 0);
		var stopper = Make("Stopper", 0, 0, typeof(RopeStopper)).GetComponent<RopeStopper>();
		stopper.LastRopeBit = rope.gameObject;
		stopper.End = end;
		stopper.TempCol = temp;
		// A collider that does not belong to LastRopeBit leaves the stopper without effect, so
		// TempCol survives.
		stopper.gameObject.SendMessage("OnTriggerExit2D", thrower.GetComponent<BoxCollider2D>());
		Assert.True(temp);
		// When the last rope bit leaves, its new hinge connects to End's body and TempCol is
		// destroyed.
		stopper.gameObject.SendMessage("OnTriggerExit2D", rope.gameObject.AddComponent<BoxCollider2D>());
		Assert.Same(end.GetComponent<Rigidbody2D>(), rope.GetComponent<HingeJoint2D>().connectedBody);
		Assert.False(temp);
	}

	[Fact]
	public void SpawnerDropsACopyEveryOneAndAHalfSecondsWithinTheThreshold()
	{
		var ball = EngineHost.Prefab(new GameObject("Ball"));
		var spawner = Make("Spawner", 0, 0, typeof(Spawner)).GetComponent<Spawner>();
		spawner.SpawnObject = ball;
		spawner.Position = new Vector2(10, 20);
		spawner.Treshold = new Vector2(2, 1);
		// The first 0.5 s frame drops one copy. Three more frames bring the total to 2 s, by which
		// time only one more copy is due at the 1.5 s interval.
		Frames(1, 0.5f);
		Assert.Single(GameObject.FindObjectsOfType<Transform>(), t => t.name == "Ball(Clone)");
		Frames(3, 0.5f);
		var copies = GameObject.FindObjectsOfType<Transform>().Where(t => t.name == "Ball(Clone)").ToList();
		Assert.Equal(2, copies.Count);
		// Copies land at Position (10, 20) plus or minus Treshold (2, 1), so x lies in 8..12 and y
		// in 19..21.
		Assert.All(copies, t => Assert.InRange(t.position.x, 8, 12));
		Assert.All(copies, t => Assert.InRange(t.position.y, 19, 21));
	}

	[Fact]
	public void ScrollWheelStepsTheZoomWithinItsLimits()
	{
		var camera = MainCamera();
		var zoom = camera.gameObject.AddComponent<CameraZoom>();
		zoom.cameraCurrentZoom = 5;
		zoom.cameraZoomMin = 4;
		zoom.cameraZoomMax = 6;
		zoom.ZoomSpeed = 1;
		Frames(1);
		for (int i = 0; i < 3; i++)
		{
			// Each downward step raises cameraCurrentZoom by ZoomSpeed: 5 becomes 6, and the third
			// step is held at cameraZoomMax.
			EngineHost.Scroll(-1);
			Frames(1);
		}
		Assert.Equal(6, zoom.cameraCurrentZoom);
		// The size is still between 5 and 6 after these frames, so the camera eases towards the
		// zoom rather than jumping.
		Assert.InRange(camera.orthographicSize, 5.01f, 5.99f);
		for (int i = 0; i < 3; i++)
		{
			// Scrolling up lowers the zoom from 6 to 5 to 4 and stops at cameraZoomMin.
			EngineHost.Scroll(1);
			Frames(1);
		}
		Assert.Equal(4, zoom.cameraCurrentZoom);
	}
}
