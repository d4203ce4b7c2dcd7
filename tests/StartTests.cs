/*
 * Drives a HostRun through scripted steps and checks the status recorded at chosen steps: the
 * intro, then the title with a fresh save's values, then the setup menu after fire.
 */
using Xunit;

// Jobs 1 and 2: the intro, then the title on an empty save, then the menu.
public class StartTests
{
	[Fact]
	public void IntroPlaysThenTitleFillsTheSaveAndFireOpensTheMenu()
	{
		using (var host = new HostRun()) {
			host.Run("wait 200", "fire", "wait 30");
			Assert.StartsWith("intro playing", host.StatusAfter(0));
			Assert.Equal("panels=Title dialog=- stage=1 continues=5 bombs=3 coins=0 honey=0 type=A L1", host.StatusAfter(1));
			Assert.StartsWith("panels=Setup dialog=- stage=1 continues=5 bombs=3 coins=0 honey=0 type=A L1", host.StatusAfter(3));
		}
	}

	[Fact]
	public void FireSkipsTheIntroOnceTheFirstRunIsOver()
	{
		using (var host = new HostRun()) {
			host.Run("wait 200", "fire", "wait 30");
			// The same host runs again after its first run, so fire now fades the intro.
			host.Run("fire", "wait 30");
			Assert.Equal("intro fading", host.StatusAfter(1));
			Assert.Contains("Title", host.StatusAfter(2));
		}
	}
}
