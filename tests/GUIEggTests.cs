/*
 * Tests of the GUIEgg widget tree that Example.Load("guiegg") builds, driven through the inherited
 * helpers Run, Click, Find and Lines. Each test gets a freshly loaded scene from the constructor.
 * The tests check widget rects after anchoring and rescaling, the timing of the open and close
 * animations, and what a click prints.
 */
using UnityEngine;
using Xunit;

public class GUIEggTests : SceneTest
{
	public GUIEggTests()
	{
		Example.Load("guiegg");
	}

	GUIEggButton Button(string action)
	{
		return Find(action).GetComponent<GUIEggButton>();
	}

	[Fact]
	public void WidgetsSitFromTheirAnchorAndRescaleButNotBelowAPieMenu()
	{
		Button("root").properties.style.fontSize = 20;
		Run(1);
		// The GUIEggButton children start folded and are not drawn, so one frame shows only the
		// two roots: the root at (10, 10) and the pie anchored bottom right.
		Assert.Equal(new[] { "[10,10,100,50]", "[690,420,100,50]" }, GUI.drawn);
		Click(700, 430);
		Run(30);
		Screen.width = 1600;
		Screen.height = 960;
		Run(2);
		// The screen is doubled, so the scale is 2 and every rect doubles. The pie sits at 1600 -
		// 20 - 200 = 1390. Its slice sits only 110 to the left, at 1280, not 220, because a widget
		// below a pie menu keeps its unscaled offset.
		Assert.Equal(new[] { "[20,20,200,100]", "[1390,850,200,100]", "[1280,850,200,100]" }, GUI.drawn);
		Assert.Equal(40, Button("root").properties.style.fontSize);
	}

	[Fact]
	public void ClicksOpenChildrenLevelByLevelAndCloseThemDeepestFirst()
	{
		Run(1);
		Click(20, 20);
		Run(5);
		Assert.Equal(2, GUI.drawn.Count);
		Run(30);
		Assert.Equal(new[] { "[10,10,100,50]", "[10,80,100,50]", "[10,150,100,50]", "[690,420,100,50]" }, GUI.drawn);
		Click(20, 90);
		Run(30);
		Assert.Contains("[120,80,100,50]", GUI.drawn);
		Click(20, 20);
		Run(12);
		Assert.Equal(4, GUI.drawn.Count);
		Run(20);
		Assert.Equal(2, GUI.drawn.Count);
		Click(20, 20);
		Run(15);
		Assert.Equal(4, GUI.drawn.Count);
		Run(30);
		Assert.Equal(5, GUI.drawn.Count);
	}

	[Fact]
	public void AClickVibratesSoundsAndSendsTheAction()
	{
		Run(1);
		Click(20, 20);
		Assert.Equal(new[] { "Vibrate", "Sound click", "action root" }, Lines());
	}

	[Fact]
	public void WithoutActionOrListenerNothingIsSent()
	{
		GUIEggProperties properties = Button("root").properties;
		properties.vibrate.vibrateOnClick = false;
		properties.sound.soundClick = null;
		properties.events.eventListener = null;
		Run(1);
		Click(20, 20);
		Run(30);
		Assert.Empty(Lines());
		// (20, 160) falls inside the button at (10, 150), whose action is empty. It still vibrates
		// and sounds with its own properties, but it sends no action.
		Click(20, 160);
		Assert.Equal(new[] { "Vibrate", "Sound click" }, Lines());
	}
}
