/*
 * Tests each button kind by building it on its own object with a Button, invoking its click
 * directly and checking the scene afterwards. Player.Frame is called only where a test needs the
 * end of a frame to pass.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ButtonTests : GameTest
{
	[Fact]
	public void CloseClosesAtTheEndOfTheFrame()
	{
		GameObject window = new GameObject("Window");
		DCButtonToClose close = AddButton<DCButtonToClose>("Close");
		close.parentObj = window;
		Click(close);
		// Until a frame runs the window stays active; after it the window is inactive yet still in
		// the scene, so this close deactivates rather than destroys.
		Assert.True(window.activeSelf);
		Player.Frame();
		Assert.False(window.activeSelf);
		Assert.Contains(window, Player.Scene);
	}

	[Fact]
	public void CloseClosesAtOnceWhenToldOrInactive()
	{
		GameObject window = new GameObject("Window");
		DCButtonToClose close = AddButton<DCButtonToClose>("Close");
		close.parentObj = window;
		close.closeAndDestroy = true;
		close.ignoreWaitEndOfFrame = true;
		Click(close);
		// With both flags set, the window leaves the scene at the click, with no frame run.
		Assert.DoesNotContain(window, Player.Scene);

		GameObject other = new GameObject("Other");
		close.parentObj = other;
		close.closeAndDestroy = false;
		close.ignoreWaitEndOfFrame = false;
		// With the button's own object inactive, the close is expected at the click itself,
		// without a frame.
		close.gameObject.SetActive(false);
		Click(close);
		Assert.False(other.activeSelf);
	}

	[Fact]
	public void EventReachesTheNamedAndTheGivenMachine()
	{
		PlayMakerFSM named = Add<PlayMakerFSM>("Window");
		PlayMakerFSM given = Add<PlayMakerFSM>("Other");
		DCButtonToEvent button = AddButton<DCButtonToEvent>("Event");
		button.fsmObjName = "Window";
		// Both fsmObjName and fsmObj are set, so the event must reach the machine found by name
		// and the one given directly.
		button.fsmObj = given;
		button.eventName = "OPEN";
		Click(button);
		Assert.Equal("OPEN", named.lastEvent);
		Assert.Equal("OPEN", given.lastEvent);
	}

	[Fact]
	public void InstanceMakesBothPrefabsUnderTheTaggedParent()
	{
		GameObject root = new GameObject("Window");
		root.tag = "UIRoot";
		GameObject popup = new GameObject("Popup");
		popup.AddComponent<PlayMakerFSM>();
		// Out of the scene, the prefab is found neither by GameObject.Find nor by Player.Frame and
		// serves only as a source for clones.
		Player.Scene.Remove(popup);
		Add<PrefabProvider>("Prefabs").prefabs.Add(popup);
		DCButtonToInstance button = AddButton<DCButtonToInstance>("Instance");
		button.prefabObj = popup;
		button.prefabName = "Popup";
		button.arg = "SHOW";
		button.parentTag = "UIRoot";
		Click(button);
		List<GameObject> made = Player.Scene.FindAll(o => o.name == "Popup(Clone)");
		// Setting both prefabObj and prefabName is expected to yield two clones.
		Assert.Equal(2, made.Count);
		Assert.All(made, o => Assert.Same(root.transform, o.transform.parent));
		Assert.All(made, o => Assert.Equal("SHOW", o.GetComponent<PlayMakerFSM>().lastEvent));
		// Each clone got its own copied machine, so the event reaches only the copies and the
		// prefab's machine keeps none.
		Assert.Null(popup.GetComponent<PlayMakerFSM>().lastEvent);
	}

	[Fact]
	public void InitGameStartsTheUserDataAgain()
	{
		// DataClass keeps its instance across tests, so the score is raised first to make the
		// reset visible.
		DataClass.Instance.userData.todayConquestScore += 10;
		Click(AddButton<DCButtonToInitGame>("InitGame"));
		Assert.Equal(0, DataClass.Instance.userData.todayConquestScore);
	}

	[Fact]
	public void InstanceMakesNothingForAMissingPrefab()
	{
		Add<PrefabProvider>("Prefabs");
		DCButtonToInstance button = AddButton<DCButtonToInstance>("Instance");
		button.prefabName = "Unknown";
		Click(button);
		// Only the Prefabs and Instance objects remain; no clone was added.
		Assert.Equal(2, Player.Scene.Count);
	}
}
