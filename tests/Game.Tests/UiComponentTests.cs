/*
 * Builds single UI components on fresh objects and checks their timing, movement, clamping,
 * destruction, colour and click behaviour frame by frame, plus the scene's filter and review
 * dialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiComponentTests : World
{
	/// <summary>
	/// Make creates an object with a RectTransform, adds T and sets its fields from name and value
	/// pairs through Scene.Set.
	/// </summary>
	static T Make<T>(params object[] f) where T : Component
	{
		return Scene.Set(new GameObject(typeof(T).Name, typeof(RectTransform)).AddComponent<T>(), f);
	}

	static Vector3 At(Component c) { return c.transform.localPosition; }

	/// <summary>
	/// Kids returns the direct children that carry T, in child order.
	/// </summary>
	static T[] Kids<T>(Component c) { return Enumerable.Range(0, c.transform.childCount).Select(i => c.transform.GetChild(i).GetComponent<T>()).Where(k => k != null).ToArray(); }

	[Fact]
	public void FilterAndTheTenthResultsReviewDialogWithItsButtons()
	{
		GameObject root = Field<GameObject>(Filter.Instance, "root");
		Filter.On();
		Assert.True(root.activeSelf);
		Filter.Off();
		Assert.False(root.activeSelf);

		// appRateSave 9 makes the next result the tenth, so the review dialog opens.
		PlayerPrefs.SetInt("appRateSave", 9);
		Bururun.SecondFlg = true;
		Host.LoadLevel();
		Host.Frame();
		Assert.True(S.reviewRoot.activeSelf);
		Assert.Contains("[OpenURL] http://store.example/app", Printed(Kids<OpenUrl>(S.reviewRoot.transform)[0].Open));
		Kids<ObjectSetActive>(S.reviewRoot.transform)[0].OnClick();
		Assert.False(S.reviewRoot.activeSelf);
	}

	[Fact]
	public void ImageCycleShowsEachSpriteForItsCoolTimeAndWraps()
	{
		var s = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
		var cycle = Make<ImageChangeCustomB>("motionList", s);
		Image image = cycle.gameObject.AddComponent<Image>();
		Scene.Set(cycle, "image", image);
		var shown = new List<Sprite>();
		for (int i = 0; i < 4; i++)
		{
			// Frames are 0.06 seconds each: the first sample comes after one frame, the rest every
			// two, and the sprites run 0, 1, 2 and wrap back to 0.
			Host.Frames(i == 0 ? 1 : 2, 0.06f);
			shown.Add(image.sprite);
		}
		Assert.Equal(new[] { s[0], s[1], s[2], s[0] }, shown);
	}

	[Fact]
	public void AnimationStartedMidwayHidesItsObjectWhenTheClipEnds()
	{
		var anim = Make<Animator>();
		anim.runtimeAnimatorController = new RuntimeAnimatorController();
		// Started halfway through its clip, the object is still shown at 0.45 seconds and hidden
		// by 0.55.
		Scene.Set(anim.gameObject.AddComponent<AnimationPlaySelect>(), "animator", anim, "notRandom", true, "startTime", 0.5f);
		anim.gameObject.AddComponent<AnimationActiveFalseToObject>().anim = anim;
		Host.Seconds(0.45f);
		Assert.True(anim.gameObject.activeSelf);
		Host.Seconds(0.1f);
		Assert.False(anim.gameObject.activeSelf);
	}

	[Fact]
	public void RotateStopsAfterEachQuarterTurnAndTurnsRightWhenSet()
	{
		var r = Make<Rotate>("stop", true);
		var right = Make<Rotate>("rightRotate", true);
		// After 22 frames the stopping rotator is just past 90 degrees and the right-turning one
		// at 268 to 270; the first then holds for 17 frames and moves again within two more.
		Host.Frames(22);
		float z = r.transform.eulerAngles.z;
		Assert.InRange(z, 90, 92);
		Assert.InRange(right.transform.eulerAngles.z, 268, 270);
		Host.Frames(17);
		Assert.Equal(z, r.transform.eulerAngles.z);
		Host.Frames(2);
		Assert.True(r.transform.eulerAngles.z > z);
	}

	[Fact]
	public void EyeFollowsAnActiveTargetClampedAndSlideReachesItsTarget()
	{
		var target = new GameObject("target");
		target.transform.position = new Vector3(1000, -1000, 0);
		target.SetActive(false);
		// While the target is inactive the eye stays at zero; once active, the eye's offset toward
		// the far target is clamped to (13, -13). The slide is about halfway at 0.25 seconds and
		// at its target after 1.25.
		var eye = Make<Eye>("target", target);
		eye.transform.SetParent(new GameObject("face").transform, false);
		eye.transform.parent.position = new Vector3(100, 100, 0);
		var slide = Make<SlideObject>("start", new Vector3(0, 0, 0), "target", new Vector3(100, 50, 0));
		Host.Seconds(0.25f);
		Assert.Equal(Vector3.zero, At(eye));
		Assert.InRange(At(slide).x, 49, 51);
		target.SetActive(true);
		Host.Seconds(1);
		Assert.Equal((new Vector3(13, -13, 0), new Vector3(100, 50, 0)), (At(eye), At(slide)));
	}

	[Fact]
	public void FragmentFliesAtItsAngleAndGoesOutsideTheArea()
	{
		var f = Make<Fragment>();
		f.transform.localPosition = new Vector3(260, 0, 0);
		// Angle 180 from x 260 moves it left about one unit a frame, near 255 after 5 frames; at
		// angle 0 it leaves the area and is destroyed within 16 frames, so f compares equal to
		// null.
		f.Initialize(180, 1, 1, 60, 60);
		Host.Frames(5);
		Assert.InRange(At(f).x, 254.9f, 255.1f);
		f.Initialize(0, 1, 1, 60, 60);
		Host.Frames(16);
		Assert.True(f == null);
	}

	[Fact]
	public void BestResultLeavesFallSpinAndGoWhenARoundStarts()
	{
		Bururun.SecondFlg = Bururun.HighScoreFlg = true;
		Host.LoadLevel();
		Host.Seconds(1.5f);
		// The newest leaf falls below 480 and turns within 5 frames; starting a round leaves one
		// Leaf child.
		Leaf leaf = Kids<Leaf>(S.bururun).Last();
		Quaternion turn = leaf.transform.rotation;
		Host.Frames(5);
		Assert.True(At(leaf).y < 480 && leaf.transform.rotation.z != turn.z);
		S.bururun.GameStart();
		Host.Frame();
		Assert.Single(Kids<Leaf>(S.bururun));
	}

	[Fact]
	public void BlocksShatterIntoFragmentsOnTheBallOrEachOther()
	{
		S.bururun.GameStart();
		Program.Hit();
		// A hit leaves 100 more than one Fragment child under the line manager.
		Assert.Equal(100, Kids<Fragment>(S.lineManager).Length - 1);

		var t = Make<Fragment>();
		t.gameObject.SetActive(false);
		t.transform.SetParent(new GameObject("p").transform);
		var blocks = new[] { true, true }.Select(b => Make<GameOverObject>("fragment", t, "fragmentFlg", b)).ToList();
		blocks.ForEach(b => b.gameObject.AddComponent<Collider>());
		Host.Frame();
		// Two touching blocks each shatter into 100 fragments under the template's parent, the
		// minus one being the template itself, and both blocks are destroyed.
		Assert.Equal((200, false, false), (Kids<Fragment>(t.transform.parent).Length - 1, (bool)blocks[0], (bool)blocks[1]));
	}

	[Fact]
	public void DestroyObjectWaitsItsTimeDontDestroyObjectOutlivesALoadAndParticlesSortDefault()
	{
		var d = Make<DestroyObject>("destroyTime", 0.5f);
		var keep = Make<DontDestroyObject>();
		var ps = Make<ParticleSystem>();
		ps.gameObject.AddComponent<Renderer>().sortingLayerName = "UI";
		Scene.Set(ps.gameObject.AddComponent<ParticleSortingLayer>(), "particleSystem", ps);
		Host.Seconds(0.45f);
		// At 0.45 seconds the object still exists and the particle renderer's layer has been set
		// from UI to Default; after its time and a level load only keep survives.
		Assert.Equal((true, "Default"), ((bool)d, ps.GetComponent<Renderer>().sortingLayerName));
		Host.Seconds(0.1f);
		Host.LoadLevel();
		Assert.Equal((false, true, false), ((bool)d, (bool)keep, (bool)ps));
	}

	[Fact]
	public void LookAt2DTurnsTheForwardAxisToTheTargetAndColorListTruncates()
	{
		Transform t = new GameObject("a").transform;
		var z = new[] { Vector2.up, Vector2.right, new Vector2(0, -1) }.Select(f => { t.LookAt2D(new Vector3(10, 10, 0), f); return t.eulerAngles.z; });
		// The target is up and right; turning the up, right and down axes toward it gives 315, 45
		// and 45 degrees, rounded to three places.
		Assert.Equal(new[] { 315f, 45f, 45f }, z.Select(a => (float)System.Math.Round(a, 3)));

		// ToRoundDown cuts toward zero: 0.678 and -0.678 become 0.67 and -0.67.
		Assert.Equal((0.67f, -0.67f), (ImageColorListSet.ToRoundDown(0.678f, 2), ImageColorListSet.ToRoundDown(-0.678f, 2)));
		var c = Make<ImageColorListSet>("set", true);
		c.gameObject.AddComponent<Image>().color = new Color(0.456f, 0.789f, 0.123f, 0.5f);
		c.SendMessage("OnValidate", null);
		c.SendMessage("OnValidate", null);
		// Two OnValidate calls still leave one colour, each channel cut to two places and alpha
		// set to 1.
		Assert.Equal(new[] { new Color(0.45f, 0.78f, 0.12f, 1) }, c.ColorList);
	}

	/// <summary>
	/// Exposes the protected OnClick and logs each override so the order of calls can be checked.
	/// </summary>
	class Switch : SwitchButton
	{
		public List<string> log = new List<string>();
		public void Click() { OnClick(); }
		protected override void On() { log.Add("On"); }
		protected override void Off() { log.Add("Off"); }
		protected override void OnAsync() { log.Add("OnAsync"); }
		protected override void OffAsync() { log.Add("OffAsync"); }
	}

	[Fact]
	public void SwitchButtonFlipsThenCallsEventOnOffAndAsyncInOrder()
	{
		var s = Make<Switch>();
		s.SetOnClickEvent(b => s.log.Add("event " + b));
		s.SetOnClickEventAsync((b, on, off) => { s.log.Add("async " + b); (b ? on : off)(); });
		s.Click();
		s.Click();
		// Each click flips the state, then calls the event, On or Off, and the async handler,
		// whose call to on or off runs OnAsync or OffAsync.
		Assert.Equal(new[] { "event True", "On", "async True", "OnAsync", "event False", "Off", "async False", "OffAsync" }, s.log);
	}
}
