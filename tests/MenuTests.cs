/*
 * Tests for menu and interface scripts. Buttons are clicked by calling onClick.Invoke, and other
 * scripts are driven through their public methods. Time passes in Frames of 0.1 s unless a test
 * sets another step. MessageBoxes supplies the box template used by the message and premium tests,
 * and Messages reads the texts of the boxes shown. Preferences go through ZPlayerPrefs in each
 * test's own data folder, so a value set in one test does not reach the next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
	[Fact]
	public void SpeedUpButtonStepsTheTimeScale()
	{
		var button = new GameObject("SpeedUp", typeof(Button), typeof(SpeedUpBtn));
		var label = new GameObject("Label", typeof(Text));
		label.transform.parent = button.transform;
		Frames(1);
		var shown = new string[3];
		for (int i = 0; i < 3; i++)
		{
			button.GetComponent<Button>().onClick.Invoke();
			shown[i] = Time.timeScale + " " + label.GetComponent<Text>().text;
		}
		// Each click steps the time scale from 1 to 2 to 4 and back to 1, and the label shows the
		// new scale followed by x.
		Assert.Equal(new[] { "2 2x", "4 4x", "1 1x" }, shown);
	}

	static MenuScroller Scroller(string prefName)
	{
		var menu = Make("Menu", 0, 0, typeof(MenuScroller), typeof(BackgroundSwitcher)).GetComponent<MenuScroller>();
		menu.PlayerPrefsValueName = prefName;
		// Steps are bounded by 0..2. In these tests each step moves the menu 10 to the left: step
		// 1 is at x -10 and step 2 at -20.
		menu.Range = new[] { 0, 2 };
		menu.ScrollingSpeed = 5;
		menu.ScrollRects = new[] { Make("A", 0, 0).transform, Make("B", 10, 0).transform };
		menu.ScrollButtons = new[] { Make("Next", 0, 0, typeof(Button)).GetComponent<Button>() };
		var background = menu.GetComponent<BackgroundSwitcher>();
		background.Background = menu.gameObject.AddComponent<SpriteRenderer>();
		background.Sprites = new[] { new Sprite { name = "0" }, new Sprite { name = "1" }, new Sprite { name = "2" } };
		return menu;
	}

	[Fact]
	public void MenuScrollsOneStepAtATimeWithinItsRange()
	{
		var menu = Scroller("");
		Frames(1);
		// Scroll(1) steps back, which does nothing at step 0, the bottom of the range. Scroll(0)
		// steps forward.
		menu.Scroll(1);
		Assert.True(menu.ScrollButtons[0].interactable);
		menu.Scroll(0);
		Frames(1);
		// While the menu moves, its buttons are not interactable and the background already shows
		// sprite 1. Five frames later it has arrived and the buttons work again.
		Assert.False(menu.ScrollButtons[0].interactable);
		Assert.Equal("1", menu.GetComponent<SpriteRenderer>().sprite.name);
		Frames(5);
		Assert.True(menu.ScrollButtons[0].interactable);
		Assert.Equal(-10, menu.transform.position.x);
		menu.Scroll(1);
		Frames(6);
		Assert.Equal(0, menu.transform.position.x);
		Assert.Equal("0", menu.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, menu.CurrentStep);

		// A stored WorldsStep of 2 starts the menu at step 2, where Scroll(0) cannot go past the
		// top of the range.
		ZPlayerPrefs.SetInt("WorldsStep", 2);
		menu = Scroller("WorldsStep");
		Frames(6);
		Assert.Equal(2, menu.CurrentStep);
		Assert.Equal(-20, menu.transform.position.x);
		menu.Scroll(0);
		Assert.Equal(2, menu.CurrentStep);
	}

	[Fact]
	public void TwentyFifthMenuTntClickLoadsTheBonusLevel()
	{
		SceneManager.LoadScene("Menu");
		MainCamera();
		Make("Selector", 0, 0, typeof(LevelSelector));
		Make("Tnt1", 20, 20, typeof(BoxCollider2D), typeof(MenuTnt));
		Make("Tnt2", 60, 20, typeof(BoxCollider2D), typeof(MenuTnt));
		for (int i = 0; i < 24; i++)
			Click(i % 2 == 0 ? 20 : 60, 20);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Click(60, 20);
		Assert.Equal("BonusLevel", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Box buttons come from the template's child named Button, and the last one found is taken as
	/// the newest box.
	/// </summary>
	static void ClickNewestBox() { GameObject.FindObjectsOfType<Button>().Last(b => b.name == "Button").onClick.Invoke(); }

	[Fact]
	public void MessageBoxesWithButtonsAreShownOneAtATime()
	{
		MessageBoxes();
		var copy = MessageBox.Instance.Show("Hello");
		Assert.Same(GameObject.Find("Canvas").transform, copy.transform.parent);
		var answers = 0;
		// A custom box opened while another waits is not shown yet: only Hello and Sure? are on
		// screen, and the newest label reads Yes.
		MessageBox.Instance.ShowCustom("Sure?", "Yes", () => answers++);
		MessageBox.Instance.ShowCustom("Again?", "No", () => answers += 10);
		Assert.Equal(new[] { "Hello", "Sure?" }, Messages());
		Assert.Equal("Yes", GameObject.FindObjectsOfType<Text>().Last(t => t.name == "Label").text);
		ClickNewestBox();
		Assert.Equal(1, answers);
		MessageBox.Instance.ShowCustom("Again?", "No", () => answers += 10);
		ClickNewestBox();
		// Yes adds 1 and each No adds 10, so 11 means the Yes callback and exactly one No callback
		// ran.
		Assert.Equal(11, answers);
	}

	[Fact]
	public void PremiumFeaturesUnlockOnlyAfterAPurchase()
	{
		MessageBoxes();
		Make("IAP", 0, 0, typeof(IAPManager), typeof(ReceiptValidationCheck));
		var feature = Make("Feature", 0, 0, typeof(Button), typeof(GameVersionChecker));
		var used = 0;
		feature.GetComponent<GameVersionChecker>().EventIfPremium.AddListener(() => used++);
		var buy = Make("Buy", 0, 0, typeof(Button), typeof(GameVersionChecker));
		buy.GetComponent<GameVersionChecker>().Type = NeedsPremiumType.BUY_BUTTON;
		Frames(1);
		feature.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("You need premium to use this feature!", Messages().Last());
		Assert.Equal("Buy premium for " + StandInStore.Price, GameObject.FindObjectsOfType<Text>().Last(t => t.name == "Label").text);
		ClickNewestBox();
		Frames(1);
		// With StandInStore.Sells false the buy fails, so premium is not owned and the buy button
		// stays visible.
		Assert.False(IAPManager.Instance.IsPurchased("premium_version"));
		Assert.True(buy.activeSelf);

		StandInStore.Sells = true;
		feature.GetComponent<Button>().onClick.Invoke();
		// Although the receipt check logs Invalid receipt, a frame later the purchase counts: the
		// buy button hides and the feature runs without opening a third box.
		Assert.Contains("Invalid receipt", Log(ClickNewestBox));
		StandInStore.Sells = false;
		Frames(1);
		Assert.False(buy.activeSelf);
		feature.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(1, used);
		Assert.Equal(2, Messages().Length);
	}

	[Fact]
	public void SettingsTogglesKeepTheirValueAndColour()
	{
		ZPlayerPrefs.SetString("Sound", "off");
		var setting = Make("Sound", 0, 0, typeof(Image), typeof(GraphicToggle), typeof(PrefSetter));
		setting.GetComponent<GraphicToggle>().Sprites = new[] { new Sprite(), new Sprite() };
		var prefs = setting.GetComponent<PrefSetter>();
		prefs.PrefName = "Sound";
		prefs.values = "on|off";
		Frames(1);
		// Stored off is the second of the |-separated values, so the second sprite is shown. Each
		// Change moves to the next value and wraps from off back to on.
		Assert.Same(setting.GetComponent<GraphicToggle>().Sprites[1], setting.GetComponent<Image>().sprite);
		prefs.Set("on");
		prefs.Change();
		Assert.Equal("off", ZPlayerPrefs.GetString("Sound"));
		prefs.Change();
		Assert.Equal("on", ZPlayerPrefs.GetString("Sound"));

		var group = Make("Group", 0, 0);
		var buttons = Enumerable.Range(0, 3).Select(i => Make("B" + i, 0, 0, typeof(Button), typeof(ToggleButton))).ToArray();
		foreach (var b in buttons)
		{
			b.transform.parent = group.transform;
			b.GetComponent<ToggleButton>().PressedCol = Color.red;
		}
		// The pressed button gets PressedCol as its pressed and normal colours, and its siblings'
		// pressed colours go back to white.
		buttons[0].GetComponent<ToggleButton>().OnClick();
		buttons[1].GetComponent<ToggleButton>().OnClick();
		Assert.Equal(new[] { Color.white, Color.red, Color.white }, buttons.Select(b => b.GetComponent<Button>().colors.pressedColor));
		Assert.Equal(Color.red, buttons[1].GetComponent<Button>().colors.normalColor);
	}

	[Fact]
	public void ScoreCountsUpAndLandsExactlyOnTheScore()
	{
		var label = Make("Score", 0, 0, typeof(Text), typeof(ScoreSetter));
		label.GetComponent<Text>().text = "Score: ";
		Frames(1);
		label.GetComponent<ScoreSetter>().Set(120, 0);
		Frames(1);
		// The score counts up over frames and ends exactly on the target, both from 0 to 120 and
		// from 120 to 125.
		Assert.Equal("Score: 50", label.GetComponent<Text>().text);
		Frames(40);
		Assert.Equal("Score: 120", label.GetComponent<Text>().text);
		label.GetComponent<ScoreSetter>().Set(125, 120);
		Frames(5);
		Assert.Equal("Score: 125", label.GetComponent<Text>().text);
	}

	[Fact]
	public void TimerRunsItsEventOnceAfterTheInterval()
	{
		var timer = Make("Timer", 0, 0, typeof(Timer)).GetComponent<Timer>();
		timer.Interval = 1;
		var runs = 0;
		timer.TimeElapsed.AddListener(() => runs++);
		// With 0.4 s frames, 0.8 s pass with no run. By 2.8 s the event has run once, where a
		// repeating timer would have run twice.
		Frames(2, 0.4f);
		Assert.Equal(0, runs);
		Frames(5, 0.4f);
		Assert.Equal(1, runs);
	}

	[Fact]
	public void HiddenFrameGoesInactiveAfterItsFirstClip()
	{
		var frame = Make("Frame", 0, 0, typeof(Animator), typeof(UIFrame));
		frame.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { length = 1 }, new AnimationClip { length = 5 } } };
		var ui = frame.GetComponent<UIFrame>();
		ui.StartCoroutine(ui.Hide());
		// Hide waits the first clip's 1 s, not the second clip's 5 s: at 0.6 s the frame is still
		// active, and at 1.2 s it is not.
		Frames(1, 0.6f);
		Assert.True(frame.activeSelf);
		Frames(1, 0.6f);
		Assert.False(frame.activeSelf);
	}

	[Fact]
	public void RunPageOpensTheAddress()
	{
		Make("Page", 0, 0, typeof(RunPage)).GetComponent<RunPage>().OpenURL("https://example.org/more");
		Assert.Equal("https://example.org/more", Application.openedURL);
	}
}
