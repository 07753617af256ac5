/*
 * Tests single engine scripts built on their own with Make and driven frame by frame through
 * Player. Each test sets a script's fields, sends it the messages or calls a click would send,
 * then runs frames or seconds and checks its children, sprites, labels, positions or camera.
 */
using UnityEngine;
using Xunit;

/// <summary>The engine scripts of the first build on the engine stand-in.</summary>
public class EngineScriptTests : PlayerTest
{
	[Fact]
	public void WaitSpinStartsItsEffectOnceAndStopsIt()
	{
		var wait = Make<WaitSpin_pre>();
		wait.F_StartPlay();
		// The second F_StartPlay must add no second effect. The one extra child alongside the
		// existing child gives the count of 2.
		wait.F_StartPlay();
		Player.Frame();
		Assert.Equal(2, wait.transform.childCount);
		Transform effect = wait.transform.GetChild(1);
		Assert.Equal("SpinEff", effect.name);
		Assert.Equal(new Vector3(7, 0, 0), effect.localPosition);
		wait.F_StopPlay();
		// The frame lets the removal of the effect take effect before the child count drops back
		// to 1.
		Player.Frame();
		Assert.Equal(1, wait.transform.childCount);
	}

	[Fact]
	public void ScattarExtraShowsItsSpriteAndPlusCount()
	{
		var extra = Make<ScattarExtra_pre>();
		extra.InitScatarExtra("icon_7", "5");
		Assert.Equal("icon_7", extra.ExtraSprite.spriteName);
		Assert.Equal("+5", extra.ExtraLab.text);
	}

	[Fact]
	public void ShowInfoHidesItselfAfterSixSeconds()
	{
		var info = Make<ShowInfo_pre>();
		// The tween starts disabled and reports MoveEnd to its own object when it finishes.
		// OnClickFirst is what sets it going, toward (0, 100, 0).
		info.SecondTween.enabled = false;
		info.SecondTween.eventReceiver = info.gameObject;
		info.SecondTween.callWhenFinished = "MoveEnd";
		info.SecondTween.to = new Vector3(0, 100, 0);
		info.gameObject.SendMessage("OnClickFirst");
		Assert.False(info.FirstObj.activeSelf);
		Assert.False(info.RaceBox.enabled);
		Player.RunSeconds(2);
		Assert.Equal(new Vector3(0, 100, 0), info.SecondTween.transform.localPosition);
		Assert.False(info.FirstObj.activeSelf);
		// At 5.5 seconds the box is still up. At 7.2 seconds it is back at zero, with FirstObj and
		// RaceBox restored.
		Player.RunSeconds(3.5f);
		Assert.Equal(new Vector3(0, 100, 0), info.SecondTween.transform.localPosition);
		Player.RunSeconds(1.7f);
		Assert.Equal(Vector3.zero, info.SecondTween.transform.localPosition);
		Assert.True(info.FirstObj.activeSelf);
		Assert.True(info.RaceBox.enabled);
	}

	[Fact]
	public void HoverImageShowsOnlyWhilePressed()
	{
		var button = Make<Btn_HoveImg>();
		button.obj_img.enabled = false;
		button.gameObject.SendMessage("OnPress", true);
		Assert.True(button.obj_img.enabled);
		button.gameObject.SendMessage("OnPress", false);
		Assert.False(button.obj_img.enabled);
	}

	[Fact]
	public void ViewportFitsItsCameraToItsCorners()
	{
		var viewport = Make<UIViewport>();
		viewport.topLeft.position = new Vector3(-1, 0.5f, 0);
		viewport.bottomRight.position = new Vector3(1, -0.5f, 0);
		// The corners span 2 by 1 world units with a fullSize of 2. The expected rect is given as
		// fractions of 1280 by 720: 280 from the left, 180 from the bottom, 720 wide and 360 high.
		// The orthographic size comes out as 1.
		viewport.fullSize = 2;
		Player.Frame();
		Camera cam = viewport.GetComponent<Camera>();
		Assert.Equal(new Rect(280f / 1280, 180f / 720, 720f / 1280, 0.5f), cam.rect);
		Assert.Equal(1, cam.orthographicSize);
	}

	[Fact]
	public void TestMoveFliesThroughItsWaypointToItsEndAndAgain()
	{
		var mover = new GameObject("bird").AddComponent<TestMove_pre>();
		mover.IndexList = new[] { 3 };
		mover.m_end = new Vector3(100, -100, 0);
		Player.Frame();
		// m_time is only set after the first frame, which is why it is read here and not before.
		float time = mover.m_time;
		Assert.InRange(time, 4, 5);
		// Stopping one frame short of the halfway time leaves the bird near (-300, 250) with its
		// index still 0.
		Player.RunSeconds(time / 2 - Time.deltaTime);
		Assert.True((mover.transform.localPosition - new Vector3(-300, 250, 0)).magnitude < 10);
		Assert.Equal(0, mover.index);
		// The rest of the time plus 0.05 s moves index to 1, with the bird within 60 units of
		// (600, 300).
		Player.RunSeconds(time / 2 + 0.05f);
		Assert.Equal(1, mover.index);
		Assert.True((mover.transform.localPosition - new Vector3(600, 300, 0)).magnitude < 60);
	}
}
