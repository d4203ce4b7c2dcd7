using System.Linq;
using UnityEngine;
using Xunit;

// The stage script's commands, sent to the Stage on /cameraPath as the script's events send them,
// with the host's sprite tables and enemy models loaded in this process.
public class StageCommandTests
{
	static bool s_Loaded;
	readonly GameObject path;

	public StageCommandTests()
	{
		if (!s_Loaded) {
			s_Loaded = true;
			ParamState.init();
			Main.p2gMatrix = Main.g2pMatrix = Matrix4x4.identity;
			StandIn.RegisterScene("stage commands", () => {
				Prefabs.RegisterAll();
				new GameObject("SpriteManager").AddComponent<SpriteManager>();
				new GameObject("cameraPath").AddComponent<Stage>().enemy = Prefabs.Template("EnemyTpl");
			});
			StandIn.LoadScene("stage commands");
			EnemyManager.init();
			BulletManager.init(new GameObject("bullets"), Prefabs.Template("BulletTpl"));
			StandIn.Step();
		}
		path = GameObject.Find("/cameraPath");
	}

	[Fact]
	public void SimplePathPlacesTheEnemyByItsCodesAndSetSpeedSendsItOn()
	{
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

	[Fact]
	public void BulletAndMoveCommandsReadTheirFieldsForAnyShooter()
	{
		path.SendMessage("makeEnemy", "r1,enemy00,enemyBee01,,,4,100,10");
		path.SendMessage("simplePath", "r1,C,D,,,0,");
		// First wait, wave wait, fan, sets and waves follow the speed fields: a fan of three at once.
		path.SendMessage("rangeBullet", "r1,bullet00,20,180,90,1,,0,1,3,1,1");
		int fired = Main.bulletCount;
		EnemyManager.update(1f);
		Assert.Equal(fired + 3, Main.bulletCount);
		// With the angle left out the enemy goes straight down.
		Enemy enemy = Find("r1");
		Vector2 from = enemy.pos;
		path.SendMessage("simpleMove", "r1");
		for (int i = 0; i < 10; i++) EnemyManager.update(1f);
		Assert.Equal(from.x, enemy.pos.x, 2);
		Assert.Equal(from.y - 10, enemy.pos.y, 2);
		// A fort's label takes a shooter command too.
		FortScript fort = new GameObject("fort").AddComponent<FortScript>();
		Scenes.Set(fort, "gameObjectTransform", fort.transform);
		Stage.addShooter("f1", fort);
		path.SendMessage("lookRangeBullet", "f1,bullet00,20,45,3");
		fired = Main.bulletCount;
		fort.move(1f);
		Assert.Equal(fired + 1, Main.bulletCount);
	}

	static Enemy Find(string label) { return EnemyManager.enemys.OfType<EnemyShooter>().Single(e => e.labelName == label); }
}
