// Plays the example's scenes through src/ with keys and clicks, as a user would, one test a job.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Gathers all Console output once Play redirects it, including the "log: " and "error: " lines
	/// of the Debug stub, so tests can search it for errors.
	/// </summary>
	StringWriter m_log = new StringWriter();

	// Opens p_level and runs the commands as typed at the example; the log is kept in m_log.
	void Play(string p_level, params string[] p_commands)
	{
		// Console output is process-wide, as are the statics of Time, Input and the scene, which
		// is why the assembly attribute runs these tests one at a time.
		Console.SetOut(m_log);
		Host.Start(p_level);
		Then(p_commands);
	}

	static void Then(params string[] p_commands)
	{
		foreach (string command in p_commands)
			Host.Run(command);
	}

	/// <summary>
	/// Null when no active object holds a T, because the stub's FindObjectsOfType skips objects
	/// inactive in the hierarchy; the checks that a player or plant is gone rest on this.
	/// </summary>
	static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();
	/// <summary>
	/// Skips any Liane, so a vine is never taken for the plant; null once the plant is gone.
	/// </summary>
	static GrowingObject Tree => Object.FindObjectsOfType<GrowingObject>().FirstOrDefault(p => !(p is Liane));
	/// <summary>
	/// Slots come in the order FindObjectsOfType gives, which the tests expect to match the order
	/// of gain: lollipop first, then seed.
	/// </summary>
	static TableViewComponent[] Slots => Object.FindObjectsOfType<TableViewComponent>();
	static string SpriteOf(TableViewComponent p_slot) => p_slot.GetComponent<UISprite>().spriteName;

	[Fact]
	public void Menu_PlayLoadsLevel1AndQuitEndsTheProgram()
	{
		Play("Menu", "click Play");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotNull(Find<Player>());
		Play("Menu", "click Quit");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void Atlas_CutsSpritesWithYFlippedAndLooksThemUp()
	{
		Play("Level1");
		Atlas atlas = Atlas.GetInstance();
		Sprite seed = atlas.GetSprite("graine01");
		Assert.Equal("graine01", seed.name);
		Assert.Equal(new Rect(0f, 192f, 64f, 64f), seed.rect);
		// The second argument picks the atlas, by resource path for GetSprite and by bare name for
		// GetAtlas; a sprite absent from the named atlas gives null from both.
		Assert.Equal(new Rect(64f, 144f, 48f, 80f), atlas.GetSprite("sucette02", "Atlas/UI").rect);
		Assert.Equal("UI", Atlas.GetAtlas("sucette02", "UI").name);
		Assert.Null(atlas.GetSprite("graine01", "Atlas/Other"));
		Assert.Null(Atlas.GetAtlas("graine01", "Other"));
		Assert.Null(atlas.GetSprite("nothing"));
		// A missing name gives null and logs an error, which reaches m_log through the Debug stub.
		Assert.Contains("error: Atlas: Sprite \"nothing\" not found", m_log.ToString());
	}

	[Fact]
	public void Walk_ArrowsMoveWithDampingAndFlipFacing()
	{
		Play("Level1", "wait 1", "RightArrow");
		Player player = Find<Player>();
		Animator animator = player.GetComponent<Animator>();
		// The ground damping closes 40% of the gap to the run speed in a step.
		Assert.Equal(0.064f, player.transform.position.x, 3);
		Then("RightArrow 10");
		Assert.True(player.transform.position.x > 1f);
		Assert.True(animator.GetBool("walk"));
		Then("LeftArrow 3");
		Assert.True(player.transform.localScale.x < 0f);
		Then("wait 20");
		Assert.False(animator.GetBool("walk"));
		Assert.Equal("static", animator.state);
	}

	[Fact]
	public void Jump_UpJumpsWithItsSoundButNotOnAVine()
	{
		// The press is read in Update and used by the next physics step.
		Play("Level1", "wait 1", "UpArrow", "wait 1");
		Player player = Find<Player>();
		Assert.True(player.transform.position.y > 0.5f);
		Assert.Equal("saut", player.GetComponent<Animator>().state);
		Assert.True(player.GetComponent<AudioSource>().isPlaying);
		// Thirteen steps right and ten frames of rest leave the player on the vine, where the jump
		// lock stops both the jump state and its sound.
		Play("Level1", "RightArrow 13", "wait 10", "UpArrow", "wait 1");
		player = Find<Player>();
		Assert.NotEqual("saut", player.GetComponent<Animator>().state);
		Assert.False(player.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Vine_LocksJumpingAndClimbsAndLeavingItLiftsTheLock()
	{
		Play("Level1", "RightArrow 13", "wait 10");
		Player player = Find<Player>();
		Assert.True(player.JumpLock);
		Then("UpArrow 20");
		float top = player.transform.position.y;
		Assert.True(top > 0.7f);
		Then("DownArrow 10");
		Assert.True(player.transform.position.y < top);
		// Off the vine, short of the lollipop.
		Then("RightArrow 4", "wait 20");
		Assert.InRange(player.transform.position.x, 2.52f, 2.98f);
		Assert.False(player.JumpLock);
		Then("UpArrow", "wait 1");
		Assert.Equal("saut", player.GetComponent<Animator>().state);
	}

	[Fact]
	public void TimeControl_AAgesAndZDrainsThePlantThroughItsPhases()
	{
		Play("Level1", "RightArrow 40", "A 3", "wait 1");
		GrowingObject tree = Tree;
		Player player = Find<Player>();
		// Each A frame moves one point of energy into the plant's age, so from 50 energy three
		// frames give Hp 47 and age 3; each Z frame moves one back, so two give age 1 and Hp 49.
		Assert.Equal(3f, tree.m_age);
		Assert.Equal(47, player.Hp);
		// 75% of its life: the last phase, on the same ground.
		Assert.Equal(4f, tree.GetComponent<SpriteRenderer>().bounds.size.y);
		// The stub centres renderer bounds on the position, so height 4 at y 2 and, after Z,
		// height 2 at y 1 both put the base at y 0.
		Assert.Equal(2f, tree.transform.position.y, 3);
		Assert.Equal(4f, tree.GetComponent<BoxCollider2D>().size.y);
		Then("Z 2", "wait 1");
		Assert.Equal(1f, tree.m_age);
		Assert.Equal(49, player.Hp);
		Assert.Equal(2f, tree.GetComponent<SpriteRenderer>().bounds.size.y);
		Assert.Equal(1f, tree.transform.position.y, 3);
		// No drain with full energy.
		player.Hp = player.MaxHp;
		Then("Z");
		Assert.Equal(1f, tree.m_age);
	}

	[Fact]
	public void DrainedPlant_DisappearsAndGivesASeed()
	{
		Play("Level1", "RightArrow 40", "Z 2", "wait 1");
		Assert.Null(Tree);
		Assert.Contains(Slots, s => SpriteOf(s) == "graine01" && s.NbrElem == 1);
	}

	[Fact]
	public void PickUp_LollipopGoesIntoTheHub()
	{
		Play("Level1", "RightArrow 30");
		Assert.Null(GameObject.Find("Lollipop"));
		TableViewComponent slot = Assert.Single(Slots);
		Assert.Equal("sucette02", SpriteOf(slot));
		Assert.IsType<ManaItem>(Assert.Single(Find<Player>().ListItem));
	}

	[Fact]
	public void InventoryBar_CentresTheSlotsAndSelectsThem()
	{
		Play("Level1", "RightArrow 40", "Z 2", "wait 1");
		TableViewComponent[] slots = Slots;
		Assert.Equal(new[] { "sucette02", "graine01" }, slots.Select(SpriteOf));
		// These centres match slots as wide as their sprites, 48 for sucette02 and 64 for
		// graine01, laid edge to edge and centred: the row spans -56 to 56, giving -56 + 24 = -32
		// and -8 + 32 = 24.
		Assert.Equal(new[] { -32f, 24f }, slots.Select(s => s.Position.x));
		Then("click TableViewComponent 1", "click TableViewComponent 2");
		// Multiple selection is on by default, so the second click adds to the first.
		Assert.Equal(slots, ItemHub.Instance.View.SelectedElements);
		Then("click TableViewComponent 1");
		Assert.Equal(TableViewState.unselected, slots[0].State);
		// Single selection: selecting one releases the other, and a second click keeps it.
		ItemHub.Instance.View.m_allowMultipleSelection = false;
		Then("click TableViewComponent 1");
		Assert.Equal(new[] { slots[0] }, ItemHub.Instance.View.SelectedElements);
		Then("click TableViewComponent 1");
		Assert.Equal(TableViewState.selected, slots[0].State);
		// The hub's selected item is the slot's own linked list, not a copy.
		Assert.Same(slots[0].LinkedObject, ItemHub.Instance.SelectedItem);
		ItemHub.Instance.RemoveItem(slots[0].LinkedObject[0]);
		Then("wait 1");
		Assert.Equal(0f, Assert.Single(Slots).Position.x);
		ItemHub.Instance.View.Reset();
		Then("wait 1");
		Assert.Empty(Slots);
	}

	[Fact]
	public void InventoryBar_WrapsASlotThatPassesTheRightEdge()
	{
		Play("Level1");
		GameObject.Find("Hub").GetComponent<UIWidget>().SetDimensions(100, 100);
		Then("RightArrow 40", "Z 2", "wait 1");
		// In a 100-wide hub the two widths, 48 + 64 = 112, do not fit one row, so the seed slot
		// wraps down by half of each height: 80/2 + 64/2 = 72, and 10 - 72 = -62.
		Assert.Equal(new[] { 10f, -62f }, Slots.Select(s => s.Position.y));
	}

	[Fact]
	public void Use_LollipopRefillsEnergyAndSeedPlantsATree()
	{
		// Slot 1 is the lollipop and B uses the selected item, raising energy from 52 after the
		// two Z frames to 100.
		Play("Level1", "RightArrow 40", "Z 2", "wait 1", "click TableViewComponent 1", "B");
		Player player = Find<Player>();
		Assert.Equal(100, player.Hp);
		Then("wait 1");
		Assert.Equal("graine01", SpriteOf(Assert.Single(Slots)));
		Assert.Equal(0f, Slots[0].Position.x);
		float x = player.transform.position.x;
		Then("click TableViewComponent", "B", "wait 1");
		Assert.Empty(Slots);
		// The seed becomes a plant of age 1 half a unit ahead of the player, and planting costs
		// one energy, 100 to 99.
		Assert.Equal(x + 0.5f, Tree.transform.position.x, 3);
		Assert.Equal(1f, Tree.m_age);
		Assert.Equal(99, player.Hp);
		Assert.DoesNotContain("error", m_log.ToString());
	}

	[Fact]
	public void ManaBar_ShowsEnergyOverItsMaximum()
	{
		Play("Level1", "wait 1");
		UISlider bar = Find<UISlider>();
		Assert.Equal(0.5f, bar.value);
		Then("RightArrow 40", "A 10", "wait 1");
		// The bar shows Hp over MaxHp: 50 / 100 = 0.5 at the start, and ten A frames give 40 / 100
		// = 0.4.
		Assert.Equal(0.4f, bar.value, 3);
	}

	[Fact]
	public void GameOver_InWaterTryAgainReloadsAndFleeGoesToTheMenu()
	{
		Play("Level1", "LeftArrow 30");
		Assert.Null(Find<Player>());
		Assert.Equal(new[] { "Game Over !", "Try Again", "Flee" }, Host.Texts());
		Then("click confirm");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(0f, Find<Player>().transform.position.x);
		Assert.Empty(Host.Texts());
		Then("LeftArrow 30", "click abort");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void GameOver_FallingFastOrOutOfEnergy()
	{
		Play("Level1", "wait 1");
		Find<Player>().transform.position = new Vector3(0f, 20f);
		Then("wait 30");
		Assert.NotNull(Find<Player>());
		Then("wait 20");
		Assert.Null(Find<Player>());
		Assert.Contains("Game Over !", Host.Texts());
		// A takes energy while there is some: 50 steps, then the game is over.
		Play("Level1", "RightArrow 40", "A 60");
		Assert.Null(Find<Player>());
		Assert.Equal(50f, Tree.m_age);
		Assert.Contains("Game Over !", Host.Texts());
	}

	[Fact]
	public void TimedPopup_ShowsOneAtATimeAndClosesOnTimeOrClick()
	{
		Play("Level1", "wait 1");
		PopupScript.Display("Hello", 1f);
		PopupScript.Display("Other", 1f);
		// A popup asked for while one is shown is dropped, not queued: Other never appears after
		// Hello closes.
		Assert.Equal(new[] { "Hello" }, Host.Texts());
		// One second is 50 frames of 0.02 s; checking at 49 and 51 frames after Display keeps
		// clear of the exact end, where float rounding could go either way.
		Then("wait 49");
		Assert.Equal(new[] { "Hello" }, Host.Texts());
		Then("wait 2");
		Assert.Empty(Host.Texts());
		PopupScript.Display("Again", 0f);
		Then("click Popup");
		Assert.Empty(Host.Texts());
		PopupScript.Display("Next", 0f);
		Assert.Equal(new[] { "Next" }, Host.Texts());
	}

	[Fact]
	public void Exit_LoadsItsLevel()
	{
		// Z 2 removes the plant, as DrainedPlant_DisappearsAndGivesASeed shows, before the walk on
		// to the exit.
		Play("Level1", "RightArrow 40", "Z 2", "RightArrow 40");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Camera_EasesTowardThePlayer()
	{
		Play("Level1", "RightArrow 20");
		Transform camera = Find<Camera>().transform;
		Transform player = Find<Player>().transform;
		Assert.InRange(camera.position.x, 0.1f, player.position.x - 0.1f);
		Then("wait 60");
		Assert.Equal(player.position.x, camera.position.x, 2);
		Assert.Equal(-10f, camera.position.z);
		// Outside its zone the camera holds that axis.
		camera.GetComponent<SmoothCamera2D>().m_zone = new Rect(0f, 0f, 2f * player.position.x + 1f, 10f);
		Then("RightArrow 30");
		Assert.InRange(player.position.x, camera.position.x + 1f, 10f);
	}

	[Fact]
	public void LookUps_FindAComponentByItsObjectsNameUnderAnOwner()
	{
		Play("Menu");
		LevelLoader loader = Find<LevelLoader>();
		// ButtonScript.GetComponent finds a component by its object's name under the loader and
		// gives null for an unknown name; GetComponentNamedInChildren does the same from a
		// GameObject.
		Assert.Same(GameObject.Find("Quit").GetComponent<ButtonScript>(), ButtonScript.GetComponent("Quit", loader));
		Assert.Null(ButtonScript.GetComponent("Nothing", loader));
		Assert.Same(GameObject.Find("Play").GetComponent<ButtonScript>(), GameobjectManager.GetComponentNamedInChildren<ButtonScript>(loader.gameObject, "Play"));
		Assert.Null(GameobjectManager.GetComponentNamedInChildren<ButtonScript>(loader.gameObject, "Nothing"));
	}
}
