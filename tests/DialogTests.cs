/*
 * Checks both dialog modes in one small scene: clicked dialogs advance a line per click, while
 * cinematic ones advance on their own timing and show a skip prompt. Basics and Zone build the
 * shared objects, which CutsceneTests reuses, and Next simulates one full mouse click.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogTests : SceneTest
{
	internal const string Skip = "Press Enter to Skip Cinematic";

	internal static GameObject Basics ()
	{
		Make("GuiDialogHandler").AddComponent<GUIDialogHandler>();
		GameObject p = Make("Player", null, "Player");
		p.AddComponent<PlayerProperties>();
		p.AddComponent<BoxCollider>();
		return p;
	}

	internal static TriggerDialog Zone (string name, string path, float x, bool cinematic = false)
	{
		GameObject z = Make(name, null, "Dialog");
		z.transform.position = new Vector3(x, 0, 0);
		z.AddComponent<BoxCollider>().isTrigger = true;
		TriggerDialog t = z.AddComponent<TriggerDialog>();
		t.dialogPath = path;
		t.cinematic = cinematic;
		return t;
	}

	internal static GUIDialogHandler Gui { get { return GameObject.Find("GuiDialogHandler").GetComponent<GUIDialogHandler>(); } }

	// Clicks the next button at its default rect (10,10,100,90): GUI y counts from the top, the pointer's from the bottom.
	internal static void Next ()
	{
		// With a 720-high screen, pointer (60, 665) becomes GUI point (60, 55), the centre of that
		// rect.
		Host.SetPointer(60, 720 - 55);
		Host.SetMouse(true);
		Host.Step();
		// GUI.Button fires only on the frame the mouse goes down, so releasing and stepping lets
		// the next call click again.
		Host.SetMouse(false);
		Host.Step();
	}

	/// <summary>
	/// Matches by exact text and content colour among the labels drawn on the last frame.
	/// </summary>
	static bool Shown (string text, Color color) { return Host.Drawn.Any(d => d.kind == "Label" && d.text == text && d.color == color); }

	static GameObject Enter (bool cinematic)
	{
		GameObject p = null;
		Load(cinematic ? "Alpha_Level3" : "Alpha_Level2", () => { p = Basics(); Zone("Dialog", "Data/DialogTest.xml", 10, cinematic).lastDialog = true; });
		Host.Step();
		p.transform.position = new Vector3(10, 0, 0);
		Host.Step();
		Assert.True(p.GetComponent<PlayerProperties>().CinematicMode);
		Assert.True(Shown("This is a test line.", Color.white) && Shown("Iris", new Color(0.28235295f, 0.81960785f, 0.8f, 1f)));
		return p;
	}

	[Fact]
	public void ClicksAdvanceLinesAndTheLastEndsTheDialog ()
	{
		GameObject p = Enter(false);
		Assert.DoesNotContain(Host.Drawn, d => d.text == Skip);
		Next();
		Assert.True(Shown("And this is the second one.", Color.white) && Shown("Siri", new Color(0.93333334f, 0.63529414f, 0.6784314f, 1f)));
		Next();
		Assert.True(Gui.IsEnded);
		Assert.False(Gui.Activate || p.GetComponent<PlayerProperties>().CinematicMode);
		// After the end nothing is drawn, and leaving and re-entering the zone does not start the
		// dialog again.
		Assert.Empty(Host.Drawn);
		p.transform.position = Vector3.zero;
		Host.Step();
		p.transform.position = new Vector3(10, 0, 0);
		Host.Step();
		Assert.False(Gui.Activate);
	}

	[Fact]
	public void CinematicDialogAdvancesByDurationsWithSkipPrompt ()
	{
		GameObject p = Enter(true);
		Assert.Contains(Host.Drawn, d => d.text == Skip);
		Next();
		// The click is not expected to advance a cinematic line. The second line shows only after
		// 2 s in all.
		Host.Run(1.8f);
		Assert.True(Shown("This is a test line.", Color.white));
		Assert.DoesNotContain(Host.Drawn, d => d.kind == "Button");
		Host.Run(0.2f);
		Assert.True(Shown("And this is the second one.", Color.white));
		Host.Run(2f);
		Assert.True(Gui.IsEnded);
		Assert.False(p.GetComponent<PlayerProperties>().CinematicMode);
		Assert.Empty(Host.Drawn);
		// A Level8 scene with just the basics also shows the skip prompt on its first frame.
		Load("Alpha_Level8", () => Basics());
		Host.Step();
		Assert.Contains(Host.Drawn, d => d.text == Skip);
	}
}
