using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the game from a fresh engine and fresh game statics, in its own working directory.
public abstract class GameTest : IDisposable
{
	readonly string previousDirectory = Directory.GetCurrentDirectory();
	protected readonly string WorkDirectory = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(WorkDirectory);
		Directory.SetCurrentDirectory(WorkDirectory);
		Restart();
	}

	// What a new process would have: the engine emptied and every static of the game back to its initializer.
	protected static void Restart()
	{
		FrameLoop.Reset();
		// Reflection does not run a type initializer a second time, and the compiler leaves out initializers that give
		// the default value (IsLoadOnce=false): clear every static field, then call each type initializer's code.
		Type[] types = typeof(Common).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
		foreach (FieldInfo field in types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Where(f => !f.IsLiteral && !f.IsInitOnly))
		{
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		}
		DynamicMethod initialize = new DynamicMethod("Initialize", null, Type.EmptyTypes, typeof(GameTest).Module, true);
		ILGenerator il = initialize.GetILGenerator();
		foreach (Type type in types.Where(t => t.TypeInitializer != null))
		{
			il.Emit(OpCodes.Call, type.TypeInitializer);
		}
		il.Emit(OpCodes.Ret);
		initialize.Invoke(null, null);
		Scenes.Register();
	}

	protected static void Start(string scene)
	{
		FrameLoop.Start(scene);
		FrameLoop.RunSeconds(0.5f);
	}

	// Holds a key for one frame, then runs the game on for half a second, as the player does.
	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		FrameLoop.Step();
		Input.SetKey(key, false);
		FrameLoop.RunSeconds(0.5f);
	}

	protected static string Screen => string.Join("\n", GUIRecorder.Lines);

	protected static string Focused => GUIRecorder.Lines.FirstOrDefault(l => l.StartsWith("> "));

	public void Dispose()
	{
		FrameLoop.Reset();
		Directory.SetCurrentDirectory(previousDirectory);
		try { Directory.Delete(WorkDirectory, true); } catch (IOException) { }
	}
}
