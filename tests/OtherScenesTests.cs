/*
 * Tests for the character store, the map editor and the small demo scripts, each reached by
 * booting a named scene or by sending a message to an object. The store is opened by sending
 * goCharStore to Ctitle from a China lobby. The map editor runs inside InEditor, which switches
 * the working directory to a temporary one so that every save lands in a copy of src/cellData.txt.
 * The checks read the text dump, the saved file's exact contents, GameObject positions and
 * material or animator values.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scenes nothing in the lobby opens (character store, map editor) and the small scripts' scenes (ctest, demo),
// through the start's builders and commands.
public class OtherScenesTests
{
	// China boot into the lobby, then the lobby's own goCharStore (uncalled in the game; the start sends it).
	static string OpenStore()
	{
		Harness.Fresh(Local.China);
		// Four seconds reach the lobby; two steps let the scene switch to the store before the
		// dump.
		return Harness.Play(Local.China, "wait 4", "send Ctitle goCharStore", "step 2", "show");
	}

	// The frame of the store's notice clip (a frame per character).
	static int NoticeFrame()
	{
		// Only each stage's direct children are searched. The first clip built from the store's
		// screen symbol gives the frame of its notice child, and 0 means no such clip was found.
		foreach (var stage in pumpkin.display.Stage.all)
			for (int i = 0; i < stage.numChildren; i++)
				if (stage.getChildAt(i) is pumpkin.display.MovieClip mc && mc.symbolUri == "gameUI/charStore.swf:screen")
					return mc.getChildByName<pumpkin.display.MovieClip>("notice").currentFrame;
		return 0;
	}

	static float BoxX() => GameObject.Find("charBox").transform.position.x;

	[Fact]
	public void CharStoreArrowsMoveTheSelectionWithinTheFiveAndEaseTheBox()
	{
		string shown = OpenStore();
		Assert.Contains("scene: charStore", shown);
		// The first character is selected, so there is no left arrow.
		Assert.DoesNotContain("screen/leftBT", shown);
		Assert.Equal(1, NoticeFrame());

		shown = Harness.Run("tap screen/rightBT", "step", "show");
		Assert.Contains("screen/leftBT", shown);
		Assert.Equal(2, NoticeFrame());
		// One step after the tap the box is strictly between its old place and the next one, and
		// 30 steps later it rests at -7.
		Assert.InRange(BoxX(), -6.9f, -0.1f);   // eased, not jumped
		Harness.Run("step 30");
		Assert.Equal(-7f, BoxX(), 2);

		// Three more taps reach the fifth character, so the right arrow goes. The box stops at
		// -28, four moves of -7 each.
		shown = Harness.Run("tap screen/rightBT", "tap screen/rightBT", "tap screen/rightBT", "step 30", "show");
		Assert.DoesNotContain("screen/rightBT", shown);
		Assert.Equal(5, NoticeFrame());
		Assert.Equal(-28f, BoxX(), 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CharStoreBuyTakesTwentyCoinsOrShowsItsPopup()
	{
		OpenStore();
		// With 0 coins a buy opens the popup and takes nothing.
		string shown = Harness.Run("tap screen/buyBT", "show");
		Assert.Contains("screen/popUp/popBox/ok", shown);
		Assert.Equal("0", JsonData.Instance.coin);

		Assert.DoesNotContain("screen/popUp", Harness.Run("tap screen/popUp/popBox/no", "show"));
		JsonData.Instance.coin = "25";
		// With 25 coins a buy takes 20, and 5 is shown on the coin button.
		shown = Harness.Run("tap screen/buyBT", "show");
		Assert.Contains("screen/moonBT/txt: 5", shown);
		Assert.DoesNotContain("screen/popUp", shown);

		// Not enough again: the popup's ok goes to charging, which hides the store's screen.
		shown = Harness.Run("tap screen/buyBT", "tap screen/popUp/popBox/ok", "show");
		Assert.DoesNotContain("screen", shown.Replace("scene:", ""));
		// The failed second buy leaves the 5 coins unchanged.
		Assert.Equal("5", JsonData.Instance.coin);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CharStoreBackStoresTheSelectionAndLoadsTheLobby()
	{
		OpenStore();
		string shown = Harness.Run("tap screen/rightBT", "tap screen/rightBT", "tap screen/backBT", "step 2", "show");
		Assert.Contains("scene: titleScene", shown);
		// Two right taps from the first character select the third, and back stores that code.
		Assert.Equal("A0003", JsonData.Instance.curCharacter);
		Assert.Empty(Host.Exceptions);
	}

	// ---------------------------------------------------------------- map editor

	static string ShippedMap()
	{
		// Walks up from the test binaries' folder to the first parent that holds src/cellData.txt,
		// and throws when no parent has it.
		for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "src", "cellData.txt"))) return Path.Combine(d.FullName, "src", "cellData.txt");
		throw new FileNotFoundException("src/cellData.txt");
	}

	// Runs the editor in a temporary working directory holding a copy of the shipped map (or none), so that no
	// test rewrites the shipped file; the working directory is put back afterwards.
	static void InEditor(bool copy, Action<string> body)
	{
		// The directory is kept so that the finally block can restore it even when the body
		// throws.
		string before = Directory.GetCurrentDirectory();
		string dir = Directory.CreateTempSubdirectory("runner-map").FullName;
		// Without the copy, the temporary directory has no data file, which makes the editor go to
		// the shipped file's folder.
		if (copy) File.Copy(ShippedMap(), Path.Combine(dir, "cellData.txt"));
		try
		{
			Directory.SetCurrentDirectory(dir);
			Harness.Fresh(Local.China);
			Example.Start.Boot(Local.China, "mapTool2");
			Harness.Run("step 2");
			body(Path.Combine(dir, "cellData.txt"));
		}
		finally { Directory.SetCurrentDirectory(before); }
	}

	[Fact]
	public void MapEditorRunsWhereTheShippedFileIsAndSwitchesLevels()
	{
		string shipped = File.ReadAllText(ShippedMap());
		InEditor(false, file =>
		{
			// Without a local file, the editor runs in the folder of the shipped file.
			Assert.Equal(Path.GetDirectoryName(ShippedMap()), Directory.GetCurrentDirectory());
			string shown = Harness.Run("show");
			Assert.Contains("gui button cell 0", shown);
			Assert.Contains("gui button level_0 RGBA", shown);   // the current level is tinted
			// One screen/cell line per cell: 75 at the file's 24 columns, while 30 are shown after
			// sliding to 10 in a later test.
			Assert.Equal(75, shown.Split('\n').Count(l => l == "screen/cell"));

			shown = Harness.Run("gui level_2", "gui cell 0", "show");
			Assert.Contains("gui button level_2 RGBA", shown);
			// The newline shows that the level_0 button has lost its tint after the switch.
			Assert.Contains("gui button level_0\n", shown);
		});
		// Switching levels and cells saved nothing, since the shipped file is byte for byte the
		// same.
		Assert.Equal(shipped, File.ReadAllText(ShippedMap()));
		Assert.Empty(Host.Exceptions);

		// A data file it can't read: the editor starts from the empty levels.
		InEditor(true, file =>
		{
			// The text 24 alone lacks the level part, so the file cannot be read. The reboot is
			// needed because the first boot has already loaded the copy.
			File.WriteAllText(file, "24");
			Harness.Fresh(Local.China);
			Example.Start.Boot(Local.China, "mapTool2");
			Assert.Contains("gui button cell 0", Harness.Run("step 2", "show"));
		});
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MapEditorPlacesAndSnapsItemsAndSavesWhatItLoadsAgain()
	{
		InEditor(true, file =>
		{
			Harness.Run("tap screen/itemBT[8]", "drag screen/item_8 620 610");
			// Each placement is written at once. The column count comes before $, the four levels
			// are split by &, and the items of a group are triples split by ;.
			Assert.Equal("24$1@8,1,4&1@&1@&1@", File.ReadAllText(file));
			// This item is wider than one column, and it is saved as a second triple after item 8.
			Harness.Run("tap screen/itemBT[20]", "drag screen/item_20 640 500");   // a two-column item
			Assert.Equal("24$1@8,1,4;20,1,8&1@&1@&1@", File.ReadAllText(file));

			// Rebooting reads the file back, and both items are shown again.
			Harness.Fresh(Local.China);
			Example.Start.Boot(Local.China, "mapTool2");
			string shown = Harness.Run("step 2", "show");
			Assert.Contains("screen/item_8", shown);
			Assert.Contains("screen/item_20", shown);
		});
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MapEditorCreatesAndDeletesGroupsAndResizesTheColumns()
	{
		InEditor(true, file =>
		{
			string shown = Harness.Run("gui create new", "step", "show");
			Assert.Contains("gui button cell 1 RGBA", shown);
			// Create new adds a second group to the current level, split by #, and selects it as
			// cell 1.
			Assert.Equal("24$1@#1@&1@&1@&1@", File.ReadAllText(file));

			shown = Harness.Run("gui delete", "step", "show");
			Assert.DoesNotContain("cell 1", shown);
			Assert.Equal("24$1@&1@&1@&1@", File.ReadAllText(file));

			shown = Harness.Run("slide 10", "show");
			Assert.Contains("gui scrollbar 10", shown);
			Assert.Equal(30, shown.Split('\n').Count(l => l == "screen/cell"));
			// The slider value replaces the leading column count in the file.
			Assert.Equal("10$1@&1@&1@&1@", File.ReadAllText(file));

			// An item not yet placed ends no group; deleting a group leaves the next one's items.
			Harness.Run("tap screen/itemBT[8]", "drag screen/item_8 620 610", "tap screen/itemBT[3]", "gui create new", "step");
			Assert.Equal("10$1@8,1,4#1@&1@&1@&1@", File.ReadAllText(file));
			// Item 5 goes into the new group. Deleting cell 0 then removes item 8's group, and
			// item 5's group becomes the level's only group.
			Harness.Run("tap screen/itemBT[5]", "drag screen/item_5 620 580", "gui cell 0", "gui delete", "step");
			Assert.Equal("10$1@5,1,5&1@&1@&1@", File.ReadAllText(file));
		});
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MapEditorFromTheLobbySavesOnTestMapAndARunPlays()
	{
		InEditor(true, file =>
		{
			Harness.Fresh(Local.China);
			// The sign-in popup is closed first, and then startEdit opens the editor from the
			// lobby.
			Harness.Play(Local.China, "wait 4", "click MainSigin/But_Close", "step 2", "send DemoOverlayCamera startEdit 0", "wait 2");
			Assert.Equal("mapTool2", Host.CurrentScene);
			Harness.Run("tap screen/itemBT[8]", "drag screen/item_8 620 610");
			// Clearing the file proves that what Test Map writes comes from the editor's memory
			// and not from the disk.
			File.WriteAllText(file, "");   // the editor keeps what it has; the save writes it back
			string shown = Harness.Run("gui Test Map", "wait 5", "swipe left", "wait 5", "show");
			Assert.Equal("24$1@8,1,4&1@&1@&1@", File.ReadAllText(file));
			Assert.Equal(Example.Scenes.GameScene, Host.CurrentScene);
			// The value after screen/dis is parsed, and a distance above 50 shows that the run
			// moved on.
			Assert.True(int.Parse(shown.Split("screen/dis: ")[1].Split('\n')[0]) > 50, shown);
		});
		Assert.Empty(Host.Exceptions);
	}

	// ---------------------------------------------------------------- small scripts

	static string Logged(Func<string> run)
	{
		// Console output is captured during the run and added after its result, then the old
		// writer is put back even on failure.
		TextWriter was = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// run executes before the log is turned into text, so the log holds everything written
		// during the run.
		try { return run() + log; }
		finally { Console.SetOut(was); }
	}

	static string Demo(params string[] commands)
	{
		Harness.Fresh(Local.China);
		Example.Start.Boot(Local.China, "demo");
		return Harness.Run(commands);
	}

	[Fact]
	public void CtestHandsOverToTheLobbyAndEscapeQuits()
	{
		Harness.Fresh(Local.China);
		Example.Start.Boot(Local.China, "ctest");
		// One step is enough for ctest to load the lobby.
		Assert.Contains("scene: titleScene", Harness.Run("step", "show"));

		Harness.Fresh(Local.China);
		Example.Start.Boot(Local.China, "ctest");
		Harness.Run("key Escape");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void BackButtonAsksForTheMenuSceneWhichIsNotThere()
	{
		string log = Logged(() => Demo("step", "gui Back to Menu", "step", "show"));
		// The load failure is only logged, and the scene stays demo.
		Assert.Contains("Scene 'Menu' couldn't be loaded", log);
		Assert.Contains("scene: demo", log);
	}

	[Fact]
	public void DemoDrawsTheFrameRateAndTheWatermark()
	{
		string shown = Demo("wait 1", "show");
		// Exactly one FPS line must exist, and its third word is parsed with the invariant
		// culture.
		string fps = shown.Split('\n').Single(l => l.StartsWith("gui text ") && l.EndsWith(" FPS"));
		// The third argument compares the frame rate to 30 at one decimal place.
		Assert.Equal(30f, float.Parse(fps.Split(' ')[2], System.Globalization.CultureInfo.InvariantCulture), 1);
		Assert.Contains("gui texture uniswf_logo", shown);
	}

	[Fact]
	public void CurvedControlsSliderAndButtonSetTheMaterialOffset()
	{
		Demo("step");
		Material mat = GameObject.Find("CurvedControls").GetComponent<CurvedControls>().Mats[0];
		// Before any input, the offset is (0, -1, 0, 0).
		Assert.Equal(new Vector4(0, -1, 0, 0), mat.GetVector("_QOffset"));
		Assert.Contains("gui slider 5", Harness.Run("slide 5", "show"));
		Assert.Equal(5f, mat.GetVector("_QOffset").x);
		// The 0 button sets the offset's x back to 0.
		Harness.Run("gui 0");
		Assert.Equal(0f, mat.GetVector("_QOffset").x);
		Harness.Run("step 100");   // the camera runs on, and the tile it left behind moves to the front
		// The camera starts at -40 and moves 0.3 per frame: after 103 frames that is -9.1, checked
		// to one decimal place.
		Assert.Equal(-40f + 103 * 0.3f, GameObject.Find("CurvedCamera").transform.position.z, 1);
		// The tile left behind is moved ahead. The front land tile should be at 96 plus 18, that
		// is 114, and the front man at 110 plus 20, that is 130.
		Assert.Equal(96f + 18, Host.Roots().Where(g => g.name == "land(Clone)").Max(g => g.transform.position.z));
		Assert.Equal(110f + 20, Host.Roots().Where(g => g.name == "man(Clone)").Max(g => g.transform.position.z));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OrbitCamTurnsWithASwipeAroundItsCentreAndZoomsWithAPinch()
	{
		Demo("step");
		Transform cam = GameObject.Find("OrbitCamera").transform;
		Quaternion before = cam.rotation;
		Harness.Run("swipe right", "step 3");
		Assert.NotEqual(before.y, cam.rotation.y);
		// The swipe turns the camera but keeps it 10 from the origin, to two decimal places.
		Assert.Equal(10f, cam.position.magnitude, 2);   // still 10 from the centre
		Harness.Run("pinch 300", "step 30");
		// The pinch brings the camera closer, but no nearer than 3.
		Assert.InRange(cam.position.magnitude, 3f, 9f);   // zoomed in, no nearer than 3
	}

	[Fact]
	public void PlushJitterMovesItsObjectWhileOnAndRenderDepthSetsTheQueue()
	{
		Demo("step 2");
		Transform jitter = GameObject.Find("JitterCamera").transform;
		Vector3 a = jitter.position;
		Harness.Run("step 3");
		Assert.NotEqual(a, jitter.position);
		Vector3 b = jitter.position;
		// After Stop, the position stays where it was.
		Harness.Run("send JitterCamera Stop", "step 3");
		Assert.Equal(b, jitter.position);
		// The RenderDepth object's material is given queue 2010.
		Assert.Equal(2010, GameObject.Find("RenderDepth").GetComponent<Renderer>().material.renderQueue);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CcharEndSetsItsAnimatorParametersAndPlaysItsSound()
	{
		Demo("step", "send charEnd gameOver");
		GameObject end = GameObject.Find("charEnd");
		Animator anim = end.GetComponent<Animator>();
		// gameOver sets step to 10, sets anyFlag and plays snd_yaho as a one-shot.
		Assert.Equal(10, anim.GetInteger("step"));
		Assert.True(anim.GetBool("anyFlag"));
		Assert.Equal("snd_yaho", end.GetComponent<AudioSource>().LastOneShot.name);
		Harness.Run("send charEnd failMotion");
		// failMotion changes step to 15 and sets mDie.
		Assert.Equal(15, anim.GetInteger("step"));
		Assert.True(anim.GetBool("mDie"));
		Assert.Empty(Host.Exceptions);
	}
}
