using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndProgressTests : SceneTest
{
	[Fact]
	public void MainMenuLoadsProgressAndItsScaledButtonStartsTheGame()
	{
		// The cash is saved and then zeroed, so only the menu's load can bring back 900.
		GameInfo.cash = 900;
		GameInfo.SaveInformation();
		GameInfo.cash = 0;
		Screen.width = 1600;
		Screen.height = 960;
		Example.Load("mainmenu");
		Run(1);
		Assert.Equal(900, GameInfo.cash);
		// At double size, (300, 200) lies outside the start button, so nothing is requested. (600,
		// 400) lies inside it.
		Click(300, 200);
		Assert.Null(Application.levelToLoad);
		Click(600, 400);
		Assert.Equal("selectcar", Application.levelToLoad);
	}

	[Fact]
	public void EscapeQuitsTheMainMenu()
	{
		Example.Load("mainmenu");
		Hold(KeyCode.Escape, 1);
		Assert.True(Application.quit);
	}

	[Fact]
	public void ProgressIsSavedAndReadBackButNotTheScore()
	{
		GameInfo.bestScore = 70;
		GameInfo.cash = 450;
		GameInfo.score = 30;
		GameInfo.car1Unlocked = false;
		GameInfo.car3Unlocked = true;
		GameInfo.car7Unlocked = true;
		GameInfo.SaveInformation();
		GameInfo.bestScore = GameInfo.cash = 0;
		GameInfo.car1Unlocked = true;
		GameInfo.car3Unlocked = GameInfo.car7Unlocked = false;
		GameInfo.LoadInformation();
		Assert.Equal(new object[] { 70, 450, false, true, true }, new object[] { GameInfo.bestScore, GameInfo.cash, GameInfo.car1Unlocked, GameInfo.car3Unlocked, GameInfo.car7Unlocked });
		// The score is never saved, so GetInt falls back to its default of -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("score", -1));
	}

	[Fact]
	public void WithNothingSavedCashAndCar1KeepTheirValuesAndTheOthersAreLocked()
	{
		GameInfo.bestScore = 9;
		GameInfo.cash = 333;
		GameInfo.car1Unlocked = false;
		GameInfo.car2Unlocked = true;
		GameInfo.LoadInformation();
		Assert.Equal(new object[] { 0, 333, false, false }, new object[] { GameInfo.bestScore, GameInfo.cash, GameInfo.car1Unlocked, GameInfo.car2Unlocked });
	}

	[Fact]
	public void ScaledRectStretchesTheLayoutToTheScreen()
	{
		Screen.width = 1600;
		Screen.height = 960;
		// Each axis scales on its own from 800x480. At 1600x960 both factors are 2, giving (500,
		// 380, 600, 200). At width 400 only x halves, giving 125 and 150, while y stays 380 and
		// 200.
		Assert.Equal(new Rect(500, 380, 600, 200), ScaledRect.Get(250, 190, 300, 100));
		Screen.width = 400;
		Assert.Equal(new Rect(125, 380, 150, 200), ScaledRect.Get(250, 190, 300, 100));
	}
}

public class DriveTests : SceneTest
{
	Transform car;

	public DriveTests()
	{
		GameInfo.currentCar = CARS.CAR1SALYUT;
		Example.Load("drive");
		Run(1);
		car = Find("car").transform;
	}

	// How far the car goes in one frame at its present speed.
	float Step()
	{
		Vector3 from = car.position;
		Run(1);
		return Vector3.Distance(from, car.position);
	}

	double Heading()
	{
		// The car turns only about y, so the rotation's y component is sin(heading / 2), and this
		// inverts that.
		return 2 * Math.Asin(car.rotation.y) * 180 / Math.PI;
	}

	[Fact]
	public void KeysChangeTheSpeedByOneAFrameWithin10To80()
	{
		// Step is speed times 0.02. The start speed 10 gives 0.2. Five frames held up give 15, so
		// 0.3. The top speed 80 gives 1.6, and holding down goes back to 10.
		Assert.Equal(0.2f, Step(), 3);
		Hold(KeyCode.UpArrow, 5);
		Assert.Equal(0.3f, Step(), 3);
		Hold(KeyCode.UpArrow, 100);
		Assert.Equal(1.6f, Step(), 3);
		Hold(KeyCode.DownArrow, 100);
		Assert.Equal(0.2f, Step(), 3);
	}

	[Fact]
	public void ArrowKeysTurnTheCarAt40DegreesASecond()
	{
		Hold(KeyCode.RightArrow, 50);
		// Fifty frames are one second, so at 40 degrees a second the heading reaches 40.
		// Twenty-five frames left take back 20.
		Assert.Equal(40, Heading(), 1);
		Hold(KeyCode.LeftArrow, 25);
		Assert.Equal(20, Heading(), 1);
	}

	[Fact]
	public void RoadEdgesHeightAndLoopHoldTheCar()
	{
		Hold(KeyCode.RightArrow, 10);
		// Placed off the road, too high and past the end of the loop, one frame brings the car
		// back to x 209, height 1 and z 30, pointing straight (w = 1). The camera follows to just
		// behind it.
		car.position = new Vector3(215, 5, 3301);
		Run(1);
		Assert.Equal("(209.0, 1.0, 30.0)", car.position.ToString());
		Assert.Equal(1, car.rotation.w);
		Assert.InRange(Camera.main.transform.position.z, 20, 30);
		Hold(KeyCode.LeftArrow, 10);
		car.position = new Vector3(185, 0, 100);
		Run(1);
		Assert.Equal(191, car.position.x);
		Assert.Equal(1, car.rotation.w);
	}

	[Theory]
	[InlineData(CARS.CAR6WOLFEYE, 0.03f, 0.022f)]
	[InlineData(CARS.CAR7STEELFURY, 0.03f, 0.022f)]
	[InlineData(CARS.CAR1SALYUT, 3f, 2.2f)]
	public void TheCameraFollowsAtTheCarsDistance(CARS chosen, float distance, float height)
	{
		GameInfo.currentCar = chosen;
		Example.Load("drive");
		Run(1);
		SmoothFollow2 follow = Camera.main.GetComponent<SmoothFollow2>();
		Assert.Equal(new[] { distance, height }, new[] { follow.distance, follow.height });
	}

	[Fact]
	public void TouchArrowsAreDrawnScaledAndSteerWithin15To55()
	{
		Screen.width = 1600;
		Screen.height = 960;
		Run(1);
		// Skip(4) passes the four score labels, as seen at Take(4) in a later test. The touch
		// arrows are 160-square rects doubled to 320.
		Assert.Equal(new[] { "[320,640,320,320]", "[0,640,320,320]", "[1280,320,320,320]", "[1280,640,320,320]" }, GUI.drawn.Skip(4));
		// Touch speed is held within 15 to 55: a step of 0.3 is 15 × 0.02 and a step of 1.1 is 55
		// × 0.02.
		Press(1400, 560, 10);
		Assert.Equal(0.3f, Step(), 3);
		Press(1400, 560, 200);
		Assert.Equal(1.1f, Step(), 3);
		Press(1400, 240, 200);
		Assert.Equal(0.3f, Step(), 3);
		Press(400, 160, 50);
		Assert.Equal(8.5, Heading(), 1);
		Press(800, 800, 50);
		Assert.Equal(8.5, Heading(), 1);
		Assert.Equal(0.3f, Step(), 3);
	}

	[Fact]
	public void HittingTrafficStopsTheCarAndTheGameOverButtonSavesTheBestScore()
	{
		GameInfo.score = 120;
		GameInfo.bestScore = 100;
		GameInfo.cash = 250;
		Run(1);
		Assert.Equal(new[] { "Xal:", "120", "AZN:", "250" }, GUI.drawn.Take(4));
		// The car ends 2 behind the traffic car, closer than their summed radii of 4, so they
		// collide.
		car.position = new Vector3(194, 0, 398);
		Run(1);
		Assert.Equal(0, Step());
		// After the crash, the full-screen box and the button at (250, 190, 300, 100) are drawn,
		// and the click at (400, 240) falls inside that button.
		Assert.Equal(new[] { "[0,0,800,480]", "[250,190,300,100]" }, GUI.drawn.Skip(4));
		Click(400, 240);
		Assert.Equal("selectcar", Application.levelToLoad);
		Assert.Contains("bestscore=120", File.ReadAllLines(PlayerPrefs.path));
	}

	[Fact]
	public void EscapeKeepsTheHigherBestScoreAndLeaves()
	{
		GameInfo.score = 50;
		GameInfo.bestScore = 100;
		Hold(KeyCode.Escape, 1);
		Assert.Equal("selectcar", Application.levelToLoad);
		Assert.Contains("bestscore=100", File.ReadAllLines(PlayerPrefs.path));
	}

	GameObject[] Coins()
	{
		return Engine.objects.Where(o => o.name == "coin").ToArray();
	}

	[Fact]
	public void CoinsComeEveryFiveSecondsPayFiftyAndGo()
	{
		GameInfo.cash = 200;
		// Coins appear in one of the three lanes, 80 ahead of the car. Running 249 and then 1
		// frames makes 250 frames, that is 5 s, before the second coin.
		car.position = new Vector3(200, 0, 221);
		Run(1);
		GameObject first = Coins().Single();
		Assert.Contains(first.transform.position.x, new[] { 194f, 200f, 206f });
		Assert.Equal(car.position.z + 80, first.transform.position.z, 3);
		Run(249);
		Assert.Single(Coins());
		Run(1);
		GameObject second = Coins()[1];
		Run(30);
		Assert.Equal(Math.Sin(Math.PI / 4), second.transform.rotation.z, 3);
		// The car is placed 2.3 below the coin, closer than their summed radii of 3, so it picks
		// the coin up and adds 50 cash.
		car.position = second.transform.position - new Vector3(0, 2.3f, 0);
		Run(1);
		Assert.Equal(250, GameInfo.cash);
		Assert.Contains("Sound money", Lines());
		Run(50);
		Assert.Equal(new[] { first }, Coins());
		Run(20);
		Assert.Empty(Coins());
	}

	[Fact]
	public void TheDriveResetsTheScoreAndPlaysTheEngineEvery7AndAHalfSeconds()
	{
		GameInfo.score = 40;
		Example.Load("drive");
		// Clearing the captured output here means only lines printed after this load are counted.
		printed.GetStringBuilder().Clear();
		Run(1);
		Assert.Equal(0, GameInfo.score);
		Run(374);
		// Engine.frame is not reset on load, so the count is taken relative to the load. The 375
		// frames since loading make 7.5 s, so the second engine sound comes on the next frame.
		Assert.Single(Lines(), "Sound engine");
		Run(1);
		Assert.Equal(2, Lines().Count(l => l == "Sound engine"));
	}
}
