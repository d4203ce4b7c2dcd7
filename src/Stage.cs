/*
 * Runs stage script commands: each command method takes one comma-separated line, splits it into
 * the shared static tokens array, and then creates or reconfigures enemies, bosses, forts, music
 * or bullet patterns. callBoss, awake and makeEnemy store each labelled shooter in the static
 * shooter dictionary under its label. Later commands find their target by the label in token 0 and
 * return without effect when it is not there. Start must run before any command, since it builds
 * that dictionary and the virtual screen size used for positions. Angles written in degrees are
 * turned into fractions of a turn, mostly through convAng, and many time fields are multiplied by
 * 1000.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * ステージ情報(簡易シーン制御)
 */
public partial class Stage : MonoBehaviour {

	// 中心座標
	static public Vector2 centerPos;

	// 生成範囲
	static public Rect createField;

	/// <summary>
	/// Object handed to every EnemyShooter and boss constructor here.
	/// </summary>
	public GameObject enemy;

	/// <summary>
	/// Virtual screen size; calcLocSub scales its position steps by it.
	/// </summary>
	static private Vector2 screenSize;

	/// <summary>
	/// Maps script labels to shooters; it is filled only through addShooter and emptied by
	/// stageClear.
	/// </summary>
	static Dictionary<string, IShooter> shooter;

	/// <summary>
	/// Counter handed out by getGeneration and reset to zero by Start and stageClear.
	/// </summary>
	static int generation = 0;

	/// <summary>
	/// Last EnemyShooter created or changed by a command.
	/// </summary>
	static Enemy dEnemy;

	void Start () {

		centerPos = new Vector2(ParamState.width*0.5f, ParamState.height*0.5f);
		// 仮想画面
		screenSize = new Vector2(ParamState.vWidth, ParamState.vHeight);
		// The rectangle starts 5 units inside the guard band's outer corner, yet its far edge
		// lands exactly on the outer border: with guard band 20 and vWidth 320, x is -15 and width
		// is 355, so the right edge is 340 = 320 + 20.
		createField.Set(
			-ParamState.guardBandBorderSize+5, 
			-ParamState.guardBandBorderSize+5, 
			ParamState.vWidth+ParamState.guardBandBorderSize*2-5,
			ParamState.vHeight+ParamState.guardBandBorderSize*2-5);
		// こいつが大本, 

		shooter = new Dictionary<string, IShooter> ();
		generation = 0;
	}

	/// <summary>
	/// Forgets every label, so later commands that name them find nothing and do nothing.
	/// </summary>
	public void stageClear() {
		if (shooter != null) shooter.Clear();
		generation = 0;
	}

	public static void removeShooter(string key) {
		// A null or empty key is ignored rather than passed to the dictionary.
		if (key == null || key.Length <= 0) {
			return;
		}
		if (shooter.ContainsKey (key)) {
			shooter.Remove (key);
		}
	}
	public static void removeShooter(IShooter en) {
	}

	// 世代を変更することは問題ないが,
	// そのシーンで定義されたラベル名は捨てる（削除は可能）ようにする
	public static void addShooter(string key, IShooter en) {
		// Dictionary.Add throws on a duplicate key, so a label can be reused only after
		// removeShooter or stageClear.
		shooter.Add (key, en);
	}

	public static int getGeneration() {
		// Post-increment returns the current value first: after a reset the calls yield 0, 1, 2
		// and so on.
		return generation++;
	}

	/// <summary>
	/// Each letter moves pos by half the step of the letter before it, starting at a quarter of the
	/// screen. With a 320x480 screen and mirror 1, "UR" adds 120 to y, then 40 to x. Any other
	/// letter, C included, only halves the step. A negative Main.mirror swaps the effect of R and
	/// L.
	/// </summary>
	void calcLocSub(string ls, ref Vector2 pos) {
		int num = ls.Length;
		float siz = 0.25f;
		for (int i = 0; i < num; i++) {
			switch(ls[i]) {
			case 'U':
				pos.y += screenSize.y*siz;
				break;
			case 'D':
				pos.y -= screenSize.y*siz;
				break;
			case 'R':
				pos.x += screenSize.x*siz*Main.mirror; //MainのmirrorOnに注意
				break;
			case 'L':
				pos.x -= screenSize.x*siz*Main.mirror; //MainのmirrorOnに注意
				break;
			case 'C':
				break;
			}
			siz *= 0.5f;
		}
	}

	/// <summary>
	/// An explicit angle in degrees wins; otherwise the angle comes from up towards def. The rate
	/// defaults to 0.
	/// </summary>
	void calcAngle(string ss, string ls, Vector2 def, out float angle, out float angleRate) {
		if (ss != null && ss.Length > 0) {
			angle = float.Parse(ss);
		} else {
			angle = Util.calcAngle(Vector2.up, def);
		}
		angleRate = calcFloat (ls, 0);
	}

	void calcSpeed(string ss, string ls, float def, out float speed, out float speedRate) {

		speed = calcFloat (ss, def);
		speedRate = calcFloat (ls, 0);
	}

	/// <summary>
	/// Null or empty text gives the default. Other text goes to float.Parse, which uses the current
	/// culture's number format and throws on text that is not a number.
	/// </summary>
	float calcFloat(string s, float def) {
		if (s != null && s.Length > 0) {
			return float.Parse (s);
		} else {
			return def;
		}
	}

	/// <summary>
	/// Turns degrees into a fraction of a turn, reversed and offset by a quarter: 0 gives 1.25, 90
	/// gives 1.0, 180 gives 0.75, and 360 gives 1.25 again because the remainder wraps to 0.
	/// </summary>
	float convAng(float d) {
		return 1.25f-(d/360.0f)%1.0f;
	}

	// 区切りごとに前段の変数には情報を計算済みなので
	// 再度トークン配列に上書きしてOK
	static string [] tokens = new string[24];

	/// <summary>
	/// Slots past the last field are set to null, so fields from an earlier command never leak into
	/// this one. A script with more than 24 fields overruns the array.
	/// </summary>
	void splitTokens(string script) {
		string [] ss = script.Split (',');
		int i;
		for (i = 0; i < ss.Length; i++) {
			tokens [i] = ss [i];
		}
		for (; i < 24; i++) {
			tokens [i] = null;
		}
	}

	void play(string script) {
		int paramNo = -1;
		splitTokens (script);
		// Token 1 is the music number; -1 is passed when it is absent. Token 0 is not read.
		if (tokens [1] != null && tokens [1].Length > 0) {
			paramNo = int.Parse(tokens [1]);
		}
		SoundManager.playBGM (paramNo, true);
	}

	void callBoss(string script) {
		splitTokens (script);

		EnemyBoss eBoss = null;

		// The boss subclass is chosen by the name of Main.boss; any other name creates nothing and
		// the whole command has no effect.
		if (string.Compare (Main.boss.name, "enemyBoss01") == 0) {
			eBoss = new EnemyBoss01 (enemy, Main.boss, ParamState.shotDepth);
		} else if (string.Compare (Main.boss.name, "enemyBoss03") == 0) {
			eBoss = new EnemyBoss03 (enemy, Main.boss, ParamState.shotDepth);
		} else if (string.Compare (Main.boss.name, "enemyBoss05") == 0) {
			eBoss = new EnemyBoss05 (enemy, Main.boss, ParamState.shotDepth);
		} else if (string.Compare (Main.boss.name, "enemyBoss07") == 0) {
			eBoss = new EnemyBoss07 (enemy, Main.boss, ParamState.shotDepth);
		} else if (string.Compare (Main.boss.name, "enemyBoss08") == 0) {
			eBoss = new EnemyBoss08 (enemy, Main.boss, ParamState.shotDepth);
		}

		if( eBoss != null ) {
			if (tokens [0] != null && tokens [0].Length > 0) {
				eBoss.labelName = tokens [0];
				addShooter (tokens [0], eBoss);
			}

			// 体力の指定がなければ、デフォルトで入るようになっている.
			if( tokens[1] != null && tokens[1].Length > 0 ) {
				eBoss.healthCount0 = calcFloat(tokens[1], 5) * Main.hitpointRatio;
			}
			if( tokens[2] != null && tokens[2].Length > 0 ) {
				eBoss.healthCount1 = calcFloat(tokens[2], 5) * Main.hitpointRatio;
			}
			if( tokens[3] != null && tokens[3].Length > 0 ) {
				eBoss.healthCount2 = calcFloat(tokens[3], 5) * Main.hitpointRatio;
			}
			if( tokens[4] != null && tokens[4].Length > 0 ) {
				eBoss.point = calcFloat(tokens[4], 5) * Main.scorepointRatio;
			}
			if( tokens[5] != null && tokens[5].Length > 0 ) {
				eBoss.honeyPoint = calcFloat(tokens[5], 5) * Main.honeyRatio;
			}


			// Phase 0 health also becomes the current and current-maximum gauge values. Every
			// value is truncated to int, so 7.9 becomes 7.
			EnemyManager.add (eBoss);


			Main.bossHealthCount[0] = Main.bossHealthCountMax[0] = Main.bossHealthCountNow = Main.bossHealthCountMaxNow =  (int)eBoss.healthCount0;
			Main.bossHealthCount[1] = Main.bossHealthCountMax[1] = (int)eBoss.healthCount1;
			Main.bossHealthCount[2] = Main.bossHealthCountMax[2] = (int)eBoss.healthCount2;
			Main.bossDeathNow = false;
			
			GUIManager.OpenBossGauge( (int)eBoss.healthCount );
		}

	}

	/// <summary>
	/// Fields: label (the name of a child of the stage map), on switch (any non-empty text means
	/// true), health, point and honey. Each number is scaled by its ratio and truncated to int.
	/// </summary>
	void awake(string script) {
		// Defaults before scaling: health 2, point 1, honey 1. int.Parse accepts only whole
		// numbers, unlike calcFloat. For example, health 3 with a ratio of 1.5 becomes (int)4.5 =
		// 4.
		splitTokens (script);
		
		bool sw = false;
		int  health = 2;
		int  point = 1;
		int honey = 1;
		if( tokens[1] != null && tokens[1].Length > 0 ) {
			sw = true;
		}
		if( tokens[2] != null && tokens[2].Length > 0 ) {
			health = int.Parse( tokens[2] );
		}
		if( tokens[3] != null && tokens[3].Length > 0 ) {
			point = int.Parse( tokens[3] );
		}
		if( tokens[4] != null && tokens[4].Length > 0 ) {
			honey = int.Parse( tokens[4] );
		}
		
		if( tokens[0] != null && tokens[0].Length > 0 ) {
			Transform a = Main.stageMapTransform.Find( tokens[0] );
			// A name not found under the stage map makes the command do nothing.
			if( a != null ) {
				FortScript fort = a.gameObject.GetComponent<FortScript>();
				fort.labelName = tokens[0];
				// The fort is registered under its label only when its awake call returns true.
				if( fort.awake( sw, (int)(health*Main.hitpointRatio), (int)(point*Main.scorepointRatio), (int)(honey*Main.honeyRatio) ) ) {
					addShooter( tokens[0], fort );
				}
			}
		}

	}


	void makeEnemy(string script) {
		// Token layout: 0 label, 1 sprite info, 2 passed to the constructor, 3 and 4 become
		// stayUpper and stayInner when non-empty, 5 to 7 are health, point and honey, each scaled
		// by its ratio.
		splitTokens (script);
		EnemyShooter eShooter;
		bool stayUpper = false;
		bool stayInner = false;
		if (tokens [3] != null && tokens [3].Length > 0) {
			stayUpper = true;
		}
		if (tokens [4] != null && tokens [4].Length > 0) {
			stayInner = true;
		}
		eShooter = new EnemyShooter (enemy, tokens[2], ParamState.enemyDepth, stayUpper, stayInner );
		eShooter.setSpriteInfo (tokens [1]);

		if (tokens [5] != null && tokens [5].Length > 0) {
			eShooter.healthCount = calcFloat (tokens [5], 5) * Main.hitpointRatio;
		}
		if (tokens [6] != null && tokens [6].Length > 0) {
			eShooter.point = calcFloat (tokens [6], 5) * Main.scorepointRatio;
		}
		if (tokens [7] != null && tokens [7].Length > 0) {
			eShooter.honeyPoint = calcFloat (tokens [7], 5) * Main.honeyRatio;
		}

		// An enemy without a label is still added to EnemyManager, but no later command can
		// address it.
		if (tokens [0] != null && tokens [0].Length > 0) {
			eShooter.labelName = tokens [0];
			addShooter (tokens [0], eShooter);
		}

		dEnemy = eShooter;

		EnemyManager.add (eShooter);
	}

	//
	// IShooterに組み込まれたメソッド操作
	//

	void setAnima(string script) {
		splitTokens (script);
		IShooter eShooter;
		// Looks up the target by the label in token 0; every command below follows this pattern.
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.setAnima( tokens[1] );
	}
	
	//
	// Enemyに差分化された追加メソッド
	//

	void setType(string script) {
		splitTokens (script);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			// The cast throws if the label belongs to a shooter that is not an EnemyShooter.
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.setSpriteInfo (tokens[1]);
		dEnemy = eShooter;
	}

	void setSpeed(string script) {
		splitTokens (script);
		float speed;
		float speedRate;
		// Speed defaults to 1 and its rate to 0. Both are parsed before the lookup, so bad numbers
		// throw even for an unknown label.
		calcSpeed (tokens[2], tokens[3], 1f, out speed, out speedRate);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.setSpriteInfo (tokens[1]);
		eShooter.setSpeed (speed, speedRate);
		dEnemy = eShooter;
	}

	void simplePath(string script) {
		splitTokens (script);
		Vector2 pos;
		Vector2 def;
		// Tokens 1 and 2 must be present, since ToUpper is called on them directly.
		calcLocation (tokens[1].ToUpper(), tokens[2].ToUpper(), out pos, out def);
		float angle;
		float angleRate;
		// Without an explicit angle, the direction is taken towards def as produced by
		// calcLocation.
		calcAngle (tokens [3], tokens [4], def, out angle, out angleRate);
		float speed;
		float speedRate;
		calcSpeed (tokens [5], tokens [6], 1f, out speed, out speedRate);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.set (pos.x, pos.y); // スキップすると初期位置固定
		// The rate is given in degrees and divided by 360 to become turns, matching convAng's
		// units.
		eShooter.setAttribute (convAng(angle), angleRate/360f, speed, speedRate);
		dEnemy = eShooter;
	}

	void simpleMove(string script) {
		splitTokens (script);
		float angle;
		float angleRate;
		// With no angle given, the default direction is straight down.
		calcAngle (tokens [1], tokens [2], -Vector2.up, out angle, out angleRate);
		float speed;
		float speedRate;
		calcSpeed (tokens [3], tokens [4], 1f, out speed, out speedRate);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.setAttribute (convAng(angle), angleRate/360f, speed, speedRate);
		dEnemy = eShooter;
	}

	void trochoidMove(string script) {
		splitTokens (script);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		// デフォルトはスクリーン化により最下層スレスレまでゆっくり動く.
		eShooter.addTrochoidMove (0, float.PositiveInfinity, calcFloat (tokens[1], 0.5f)/30f, calcFloat (tokens[2], 1f), calcFloat (tokens[3], 0f));
		dEnemy = eShooter;
	}

	void sinMove(string script) {
		splitTokens (script);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		// Same parameter scheme as trochoidMove: token 1 is divided by 30, and the duration is
		// infinite.
		eShooter.addSinMove (0, float.PositiveInfinity, calcFloat (tokens[1], 0.5f)/30f, calcFloat (tokens[2], 1f), calcFloat (tokens[3], 0f));
		dEnemy = eShooter;
	}

	void lissajousMove(string script) {
		splitTokens (script);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		// Unlike the trochoid and sine moves, token 1 is not divided by 30, and there is one more
		// parameter, token 4.
		eShooter.addLissajousMove (0, float.PositiveInfinity, calcFloat (tokens[1], 0.5f), calcFloat (tokens[2], 1f), calcFloat (tokens[3], 1f), calcFloat (tokens[4], 0f));
		dEnemy = eShooter;
	}

	void clearMove(string script) {
		splitTokens (script);
		EnemyShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = (EnemyShooter)shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.clearMove ();
		dEnemy = eShooter;
	}
	//
	// IShooterの差分化された追加メソッド
	//
	
	void lookRangeBullet(string script) {
		splitTokens (script);
		
		float speed;
		float speedRate;
		// Token layout: 1 bullet name, 2 defaults to 20, 3 is a spread in degrees (default 45,
		// becoming 0.125), 4 and 5 are speed and rate, 6 and 7 are multiplied by 1000, and 8 to 10
		// are truncated to int.
		calcSpeed (tokens[4], tokens[5], 1f, out speed, out speedRate);

		IShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.setLookRangeBullet (tokens[1],
		                             calcFloat (tokens[2], 20f), calcFloat (tokens[3], 45f) / 360f,
		                             speed, speedRate,
		                             calcFloat (tokens[6], 0f)*1000f,
		                             calcFloat (tokens[7], 1f)*1000f,
		                             (int)calcFloat (tokens[8], 1f), (int)calcFloat (tokens[9], 1f), (int)calcFloat (tokens[10], 100));

	}

	// ここからIShooter
	void rangeBullet(string script) {
		splitTokens (script);
		
		float angle;
		float angleRate;
		// Default direction is straight down; tokens 3 and 4 are the angle and its rate in
		// degrees.
		calcAngle (tokens [3], tokens [4], -Vector2.up, out angle, out angleRate);
		float speed;
		float speedRate;
		calcSpeed (tokens [5], tokens [6], 1f, out speed, out speedRate);
		IShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = shooter [tokens[0]];
		} else {
			return;
		}
		// The rate's sign is flipped to match the reversed direction that convAng produces.
		eShooter.setRangeBullet (tokens[1],
		                         calcFloat (tokens[2], 20f), convAng(angle),-angleRate/360f,
		                         speed, speedRate,
		                         calcFloat(tokens[7], 0f)*1000f,
		                         calcFloat(tokens[8], 1f)*1000f,
		                         (int)calcFloat(tokens[9], 1f), (int)calcFloat(tokens[10], 1f), (int)calcFloat(tokens[11], 100));
	}

	/// <summary>
	/// Same layout as rangeBullet, except that token 11 defaults to 1 instead of 100.
	/// </summary>
	void aroundBullet(string script) {
		splitTokens (script);

		float angle;
		float angleRate;
		calcAngle (tokens [3], tokens [4], -Vector2.up, out angle, out angleRate);
		float speed;
		float speedRate;
		calcSpeed (tokens [5], tokens [6], 1f, out speed, out speedRate);
		IShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = shooter [tokens[0]];
		} else {
			return;
		}
		eShooter.setAroundBullet (tokens[1],
		                         calcFloat (tokens[2], 20f), convAng(angle),-angleRate/360f,
		                         speed, speedRate,
		                         calcFloat(tokens[7], 0f)*1000f,
		                         calcFloat(tokens[8], 1f)*1000f,
		                         (int)calcFloat(tokens[9], 1f), (int)calcFloat(tokens[10], 1f), (int)calcFloat(tokens[11], 1f));
	}

	void setBullet(string script) {
		splitTokens (script);

		float angle;
		float angleRate;
		// The angle comes from token 4 and its rate from token 6; token 5 is read separately below
		// as a spread.
		calcAngle (tokens [4], tokens [6], -Vector2.up, out angle, out angleRate);
		float speed;
		float speedRate;
		calcSpeed (tokens [7], tokens [8], 1f, out speed, out speedRate);
		bool absolute = false;
		float shotAngle;
		// Token 3 must exist, even if empty. When it is non-empty the angle is used unreversed: 90
		// gives 0.25 here, where convAng would give 1.0.
		if (tokens [3].Length > 0) {
			absolute = true;
			shotAngle = (angle/360f)%1f;
		} else {
			shotAngle = convAng(angle);
		}
		IShooter eShooter;
		if (shooter.ContainsKey (tokens[0])) {
			eShooter = shooter [tokens[0]];
		} else {
			return;
		}
		// Tokens 10 to 12 are multiplied by 1000, token 9 is passed as is, and tokens 13 to 16 are
		// truncated to int.
		eShooter.setBullet (tokens[1],
		                    calcFloat (tokens[2], 20f), absolute, shotAngle, calcFloat (tokens[5], 45f) / 360f, -angleRate/360f,
		                    speed, speedRate,
		                    calcFloat(tokens[9], 0f),
		                    calcFloat(tokens[10], 0f)*1000f,
		                    calcFloat(tokens[11], 1f)*1000f,
		                    calcFloat(tokens[12], 1f)*1000f,
		                    (int)calcFloat(tokens[13], 1f), (int)calcFloat(tokens[14], 1f), (int)calcFloat(tokens[15], 100), (int)calcFloat(tokens[16], 100));
	}
}
