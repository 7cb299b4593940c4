using UnityEngine;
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
		Assert.Equal(new[] { "2 2x", "4 4x", "1 1x" }, shown);
	}
}
