/*
 * Starts the Title scene, checks the focused first row and the save file it creates, then moves
 * focus and confirms Quit game to request quit.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void TitleMenuMovesFocusAndCreatesTheSave()
	{
		Start("Title");

		Assert.Equal("> Arcade mode", GUIRecorder.Lines[0]);
		Assert.Contains("  Quit game", GUIRecorder.Lines);
		Assert.True(File.Exists("Save/SaveData.dat"));

		Press(KeyCode.DownArrow);
		Assert.Equal("> Achievements", Focused);
		Press(KeyCode.UpArrow);
		// Back on Arcade mode, this second press wraps focus from the first row to the last.
		Press(KeyCode.UpArrow);
		Assert.Equal("> Quit game", Focused);

		Press(KeyCode.Return);
		Assert.True(FrameLoop.QuitRequested);
	}
}
