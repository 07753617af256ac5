using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh player; an exception in a script fails the test.</summary>
public abstract class PlayerTest
{
	protected PlayerTest()
	{
		Player.Reset();
		Player.ThrowExceptions = true;
	}

	protected static T Make<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}
}
