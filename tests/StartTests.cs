using UnityEngine;
using UnityEngine.UI;
using EllaTia;
using Xunit;

// The engine and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void SplashShowsEachLogoThenTheNoticeUntilCAndLoadsTheMenu ()
	{
		Engine.Reset (Scenes.BuildList);
		Scenes.Register ();
		Engine.Load (Game.Splashscreen);
		Image[] logos = Scenes.Logos;
		bool[] shown = new bool[logos.Length];
		Assert.True (Engine.RunUntil (() => {
			for (int i = 0; i < logos.Length; i++)
				shown [i] |= logos [i].enabled;
			return Scenes.Notices [0].enabled;
		}));
		Assert.All (shown, Assert.True);
		Assert.All (logos, logo => Assert.False (logo.enabled));
		// The notice waits for C.
		Engine.Run (5);
		Assert.Equal (Game.Splashscreen, Application.loadedLevelName);
		Engine.Hold (KeyCode.C);
		Assert.True (Engine.RunUntil (() => Application.loadedLevelName == Game.MenuPrincipal));
		Assert.Empty (Engine.Errors);
	}
}
