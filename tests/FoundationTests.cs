/*
 * Tests two pieces that need no game: the Solution program and the EventManager. Solution runs
 * through reflection on redirected console streams. EventManager is checked for registering and
 * unregistering handlers, and for dropping them on a level load. A small Handler records each
 * event id it receives, in order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FoundationTests : PlayerTest
{
	[Fact]
	public void SolutionMarksEachCavityWithX()
	{
		var output = new StringWriter();
		TextReader oldIn = Console.In; TextWriter oldOut = Console.Out;
		// The first line is the grid size, then four rows. Only the interior 9s at (1,1) and (2,2)
		// become X. The interior 1 and 8 stay as they are, and so does every border cell.
		Console.SetIn(new StringReader("4\n1112\n1912\n1892\n1234\n"));
		Console.SetOut(output);
		try
		{
			// Main is looked up as a static non-public method and given an empty argument array.
			// The finally block restores both console streams even if Main throws.
			Assembly.Load("Solution").GetType("Solution").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
				.Invoke(null, new object[] { new string[0] });
		}
		finally { Console.SetIn(oldIn); Console.SetOut(oldOut); }
		Assert.Equal("1112\n1X12\n18X2\n1234\n", output.ToString().Replace("\r", ""));
	}

	class Handler : EventHandler
	{
		/// <summary>
		/// Records only the event id of each delivery, so a duplicate delivery shows up as a
		/// repeated entry.
		/// </summary>
		public List<EM_GAMEEVENT> Got = new List<EM_GAMEEVENT>();
		public void HandleEventMsg(EM_GAMEEVENT id, object p1, object p2) { Got.Add(id); }
	}

	[Fact]
	public void EventManagerRoutesEachEventOnceToItsHandlers()
	{
		var events = Make<EventManager>();
		Handler a = new Handler(), b = new Handler();
		EM_GAMEEVENT first = (EM_GAMEEVENT)Enum.GetValues(typeof(EM_GAMEEVENT)).GetValue(0);
		EM_GAMEEVENT second = (EM_GAMEEVENT)Enum.GetValues(typeof(EM_GAMEEVENT)).GetValue(1);
		Assert.True(events.RegisterEvent(first, a));
		// A second registration of the same pair returns false, and so does a null handler.
		Assert.False(events.RegisterEvent(first, a));
		Assert.False(events.RegisterEvent(first, null));
		events.RegisterEvent(second, a);
		events.RegisterEvent(first, b);
		events.SendEvent(first);
		Assert.Equal(new[] { first }, a.Got);
		Assert.Equal(new[] { first }, b.Got);

		Assert.True(events.UnregisterEvent(first, b));
		Assert.False(events.UnregisterEvent(first, b));
		events.SendEvent(first);
		// Only a stays registered for first now, so a.Got holds two entries and b.Got still holds
		// one.
		Assert.Single(b.Got);

		events.UnregisterObjForAllEvent(a);
		events.SendEvent(first);
		events.SendEvent(second);
		// After UnregisterObjForAllEvent, neither event reaches a, so its count stays at the 2
		// from the two earlier sends.
		Assert.Equal(2, a.Got.Count);
	}

	[Fact]
	public void EventManagerForgetsItsHandlersOnALevelLoad()
	{
		Player.RegisterScene("One", () => new GameObject("one"));
		Player.RegisterScene("Two", () => new GameObject("two"));
		Player.LoadFirstScene();
		var events = Make<EventManager>();
		// DontDestroyOnLoad keeps the manager alive across the load. The final assertion checks
		// that it survived while its handler list did not.
		UnityEngine.Object.DontDestroyOnLoad(events);
		var handler = new Handler();
		EM_GAMEEVENT id = (EM_GAMEEVENT)Enum.GetValues(typeof(EM_GAMEEVENT)).GetValue(0);
		events.RegisterEvent(id, handler);
		Application.LoadLevel("Two");
		Player.Frame();
		events.SendEvent(id);
		Assert.Empty(handler.Got);
		Assert.True(events);
	}
}
