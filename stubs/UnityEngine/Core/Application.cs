// Stand-in for Unity's Application, Screen, Resolution and QualitySettings, written from the scripts' calls.
// Plain values; scene loads go to the frame loop's scene table.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_LoadedLevelName = "";

		public static int targetFrameRate = -1;

		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		// Deferred to the end of the frame.
		public static void LoadLevel(string name) { FrameLoop.RequestLoad(name, false); }

		public static void LoadLevelAdditive(string name) { FrameLoop.RequestLoad(name, true); }

		public static void Quit() { FrameLoop.QuitRequested = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static bool HasProLicense() { return false; }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		static int s_Width = 1920, s_Height = 1080;
		static bool s_FullScreen;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }

		public static bool fullScreen
		{
			get { return s_FullScreen; }
		}

		public static Resolution[] resolutions
		{
			get
			{
				// Nine fixed modes at 60 Hz; Unity lists the modes the monitor supports.
				int[,] modes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 800 }, { 1440, 900 }, { 1600, 900 },
					{ 1680, 1050 }, { 1920, 1080 }, { 1920, 1200 } };
				Resolution[] list = new Resolution[modes.GetLength(0)];
				for (int i = 0; i < list.Length; i++)
					list[i] = new Resolution { width = modes[i, 0], height = modes[i, 1], refreshRate = 60 };
				return list;
			}
		}

		public static Resolution currentResolution
		{
			// Fixed at 1920 x 1080, 60 Hz, whatever SetResolution sets; Unity reports the
			// display's real mode.
			get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			s_FullScreen = fullscreen;
		}

		internal static void Reset() { SetResolution(1920, 1080, false); }
	}

	public static class QualitySettings
	{
		internal static int s_Level = 5;

		public static int antiAliasing = 0;

		public static void SetQualityLevel(int index) { s_Level = index; }

	}
}
