using System.Linq;
using UnityEngine;
using Xunit;

// The stage script's commands, sent to the Stage on /cameraPath as the script's events send them,
// with the host's sprite tables and enemy models loaded in this process.
public class StageCommandTests
{
	[Fact]
	public void SimplePathPlacesTheEnemyByItsCodesAndSetSpeedSendsItOn()
	{
		ParamState.init();
		Main.p2gMatrix = Main.g2pMatrix = Matrix4x4.identity;
		StandIn.RegisterScene("stage commands", () => {
			Prefabs.RegisterAll();
			new GameObject("SpriteManager").AddComponent<SpriteManager>();
			new GameObject("cameraPath").AddComponent<Stage>().enemy = Prefabs.Template("EnemyTpl");
		});
		StandIn.LoadScene("stage commands");
		EnemyManager.init();
		StandIn.Step();
		GameObject path = GameObject.Find("/cameraPath");
		path.SendMessage("makeEnemy", "e1,enemy00,enemyBee01,,,4,100,10");
		path.SendMessage("simplePath", "e1,UU,LD,,,0,");
		path.SendMessage("makeEnemy", "e2,enemy00,enemyBee01,,,4,100,10");
		path.SendMessage("simplePath", "e2,DD,U,,,5,");
		Enemy still = Find("e1"), rising = Find("e2");
		// Half the screen's width and height, then a quarter and an eighth of the 1000-unit field up or down.
		Assert.Equal(new Vector2(225, 775), still.pos);
		Assert.Equal(new Vector2(225, 25), rising.pos);
		path.SendMessage("setSpeed", "e1,enemy00,5,0");
		for (int i = 0; i < 10; i++) EnemyManager.update(1f);
		// With no angle given the enemy heads for the second code's point; setSpeed's speed moves the first.
		Assert.Equal(new Vector2(225, 75), rising.pos);
		Assert.Equal(50f, (still.pos - new Vector2(225, 775)).magnitude, 2);
	}

	static Enemy Find(string label) { return EnemyManager.enemys.OfType<EnemyShooter>().Single(e => e.labelName == label); }
}
