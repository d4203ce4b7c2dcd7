/*
 * Builds static lookup tables at startup from prefabs under Resources, loading SpriteTable/<name>
 * for each SpriteSet and LazerSet name and NumSpriteTable/<name> for each NumberSet name, and
 * skipping names with no prefab. Each found prefab's exSprite components are baked into new Mesh
 * objects through ForceUpdateMesh. Settings from its SpriteAnimation, SpriteLazer or SpriteTail,
 * or fixed defaults, go into a control struct. Sprite and laser entries sit in static dictionaries
 * keyed by enum name; number entries sit in an array indexed by enum position, which SpriteNumber
 * reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour {
	// ラベルの作成（SPriteAnimationやSpriteLazerを参照する）
	public enum SpriteSet {
		empty = 0,

		// Disaappear
		disappear00 = 100,
		disappear10 = 101,
		disappear20 = 102,
		disappear30 = 103,
		disappear40 = 104,
		disappear50 = 105,
		disappear60 = 106,
		disappear70 = 107,
		disappear80 = 108,
		disappear90 = 109,

		// Enemy
		enemy00 = 200,
		enemyChaser = 201,
		enemyLooker = 202,
		enemyLookForward = 203,
		enemySlowLooker = 204,
		enemySometimeChaser = 205,
		enemySometimeLooker = 206,

		// Enemy Boss
		enemyBossFlight = 250,
		enemyBossGround = 251,

		// Bullet
		bullet00 = 300,
		bullet01 = 301,

		// Bullet Spin
		bulletSpin0 = 310,
		bulletSpin1 = 311,

		// Bullet Oblong
		bulletOblong0 = 320,
		bulletOblong1 = 321,

		// Bullet Look
		bulletLook0 = 330,
		bulletLook1 = 331,
		bulletLook2 = 332,
		bulletLook3 = 333,

		// Bullet Tail
		bulletTail0 = 340,
		bulletTail1 = 341,

		// Bullet Horming
		bulletHorming0 = 350,
		bulletHorming1 = 351,

		// Bullet HormingTail
		bulletHormingTail0 = 360,
		bulletHormingTail1 = 361,

		// Bullet Hopping
		bulletHopping0 = 370,
		bulletHopping1 = 371,
		bulletHopping2 = 372,
		bulletHopping3 = 373,
		bulletHopping4 = 374,
		bulletHopping5 = 375,
		bulletHopping6 = 376,
		bulletHopping7 = 377,
		bulletHopping8 = 378,
		bulletHopping9 = 379,

		// Bullet HoppingA
		bulletHoppingA0 = 380,
		bulletHoppingA1 = 381,
		bulletHoppingA2 = 382,
		bulletHoppingA3 = 383,
		bulletHoppingA4 = 384,
		bulletHoppingA5 = 385,
		bulletHoppingA6 = 386,
		bulletHoppingA7 = 387,
		bulletHoppingA8 = 388,
		bulletHoppingA9 = 389,

		// Enemy_Homing
		eHoming00 = 400,
		eHoming01 = 401,
		eHoming02 = 402,
		eHoming03 = 403,
		eHoming04 = 404,
		eHoming05 = 405,
		eHoming10 = 406,
		eHoming11 = 407,
		eHoming12 = 408,
		eHoming13 = 409,
		eHoming14 = 410,
		eHoming15 = 411,

		// Enemy_HomingThunder
		eHomingThunder0 = 412,
		eHomingThunder1 = 413,
		eHomingThunder2 = 414,
		eHomingThunder3 = 415,
		eHomingThunder4 = 416,
		eHomingThunder5 = 417,

		// Enemy_HomingNet
		eHomingNet0 = 418,
		eHomingNet1 = 419,
		eHomingNet2 = 420,
		eHomingNet3 = 421,
		eHomingNet4 = 422,
		eHomingNet5 = 423,

		// Enemy_HomingGoAndBack
		eHomingGoAndBack0 = 424,
		eHomingGoAndBack1 = 425,
		eHomingGoAndBack2 = 426,
		eHomingGoAndBack3 = 427,
		eHomingGoAndBack4 = 428,
		eHomingGoAndBack5 = 429,

		// Enemy_Lazer
		eLazer00Hit = 500,
		eLazer00Head = 501,
		eLazer00Bottom = 502,
		eLazer00CountDown = 503,
		eLazer10Hit = 504,
		eLazer10Head = 505,
		eLazer10Bottom = 506,
		eLazer10CountDown = 507,
		eLazer20Hit = 508,
		eLazer20Head = 509,
		eLazer20Bottom = 510,
		eLazer20CountDown = 511,

		// Plyaer_Shot
		shot00 = 600,
		shot01 = 601,
		shot20 = 602,
		shot30 = 603,

		// Player_ShotArms
		shotP1 = 610,
		shotP2 = 611,

		shotW1 = 612,
		shotW2 = 613,
		shotL1 = 614,
		shotL2 = 615,

		// Player_Lazer
		lazer00Hit = 700,
		lazer00Head = 701,
		lazer00Bottom = 702,
		lazer00CountDown = 703,
		lazer01Hit = 704,
		lazer01Head = 705,
		lazer01Bottom = 706,
		lazer01CountDown = 707,

		// FleshChome
		honeyChip0 = 800,
		honeyChip1 = 801,
		honeyChip2 = 802,
		honeyChip3 = 803,
		honeyChip4 = 804,
		honeyChip5 = 805,

		// Hit
		hitSprite = 900,
	}
	/// <summary>
	/// Enum.GetNames lists names in ascending value order, so Awake visits sprite sets from empty
	/// (0) up to hitSprite (900); the array length also sizes spriteMeshes.
	/// </summary>
	public static string[] spriteNames = Enum.GetNames(typeof(SpriteSet));

	public enum Anime {
		bullet0 = 0,
		bullet1 = 1,
		bullet2 = 2,
		bullet3 = 3,
		bullet4 = 4,
		bullet5 = 5,
		bullet6 = 6,
		bullet7 = 7,
		shot0 = 8,
		end = 9,
	}

	// コントロールテーブルを納める配列
	public struct AnimaControl {
		// Sprite Header（.cs）
		public SpriteSet spriteSet;

		// SpriteAnimaton
		public float spCollider;								// スプライト衝突判定値
		public SpriteAnimation.AnimaCommand animaCommand;		// アニメーン操作
		public SpriteSet nextSpriteSet;							// 指定セットからループ終了後に移行先の指定セット
		public SpriteSet disappearSpriteSet;					// 消滅時に生成するセット
		public float animaTimeRatio;							// アニメーション時間総数に係る割合（1.0fが総数に係る）
		public float lifeTime;									// スプライトの残り時間（-1であればデフォルト）
		public float rotationSpeed;								// 回転する際の速度
		public Sprite.Behavior spriteBehavior;					// スプライトの動き

		// SpriteManager
		public int animaSpriteLengrh;							// スプライトのテクスチャ数
		/// <summary>
		/// Taken from the prefab; null when the prefab has no MeshRenderer.
		/// </summary>
		public MeshRenderer spriteRenderers;					// スプライト群が持つMesh
		public MeshFilter spriteMeshFilters;					// メッシュ
		/// <summary>
		/// Same array object as the matching spriteMeshes slot, with one baked mesh per exSprite on
		/// the prefab in GetComponents order.
		/// </summary>
		public Mesh[] spriteMeshes;								// スプライトのテクスチャ数

		// SpriteTail
		public TailControl tailControl;							// 尻尾保持用
		/// <summary>
		/// Null when the prefab has no TrailRenderer, just as tailControl is null when it has no
		/// SpriteTail.
		/// </summary>
		public TrailRenderer trailRenderer;						// 軌跡ポリゴン（SpriteTailでも使用するから、コントロールテーブルにして渡すと効率がよい）
	}
	/// <summary>
	/// A class, so copies of an AnimaControl struct share one TailControl; its defaults equal
	/// SpriteTail's field defaults.
	/// </summary>
	public class TailControl {
		public float time = 1f;
		public float startWidth = 8f;
		public float endWidth = 1f;
		public Material material;
	}
	/// <summary>
	/// Holds only names whose prefab was found, so an indexer lookup of any other name throws
	/// KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, AnimaControl> animaControl = new Dictionary<string, AnimaControl>();

	// メッシュ
	public static Mesh[][] spriteMeshes = new Mesh[spriteNames.Length][];

	// 数字用
	public enum NumberSet {
		number0 = 0,
		number1 = 1,
	};
	/// <summary>
	/// Index i equals the NumberSet value i because the values run 0 and 1 in order, and
	/// SpriteNumber indexes numberControl by that value.
	/// </summary>
	public static string[] numberNames = Enum.GetNames(typeof(NumberSet));

	// コントロールテーブルを納める配列
	public struct NumberControl {
		public float width;										// スプライトの幅
		public float height;									// スプライトの高さ
		public int numberSpriteLengrh;							// スプライトのテクスチャ数
		public MeshRenderer spriteRenderers;					// スプライト群が持つMesh
		public MeshFilter spriteMeshFilters;					// メッシュ
		public Mesh[] spriteMeshes;								// スプライトのテクスチャ数
	}
	/// <summary>
	/// An entry whose NumSpriteTable prefab is missing stays default, with null meshes and a
	/// numberSpriteLengrh of 0.
	/// </summary>
	public static NumberControl[] numberControl = new NumberControl[numberNames.Length];

	// メッシュ
	public static Mesh[][] numberMeshes = new Mesh[numberNames.Length][];

	// ビーム用
	public enum LazerSet {
		// Player
		lazer00Mid = 0,
		/// <summary>
		/// Implicit values continue from the member before, so lazer01Mid is 1, eLazer01Mid 3,
		/// eLazer20Mid 22 and boss05Lazer 25.
		/// </summary>
		lazer01Mid,

		eLazer00Mid = 2,
		eLazer01Mid,

		// Back
		eLazer02Mid,
		eLazer03Mid,
		eLazer04Mid,
		eLazer05Mid,
		eLazer06Mid,
		eLazer07Mid,
		eLazer08Mid,
		eLazer09Mid,
		eLazer10Mid,
		eLazer11Mid,
		eLazer12Mid,
		eLazer13Mid,
		eLazer14Mid,
		eLazer15Mid,
		eLazer16Mid,
		eLazer17Mid,
		eLazer18Mid,
		eLazer19Mid,
		eLazer20Mid,

		// Boss
		boss01Lazer,
		boss03Lazer,
		boss05Lazer,
	}
	/// <summary>
	/// Also ordered by value, so Awake visits player beams, then enemy beams, then boss beams.
	/// </summary>
	public static string[] lazerNames = Enum.GetNames(typeof(LazerSet));
	
	// コントロールテーブルを納める配列
	public struct LazerControl {
		// Sprite Header（.cs）
		public LazerSet lazerSet;
		public float spCollider;								// スプライト衝突判定値

		// SpriteAnimaton
		public SpriteAnimation.AnimaCommand animaCommand;		// アニメーン操作
		public float animaTimeRatio;							// アニメーション時間総数に係る割合（1.0fが総数に係る）
		public float rotationSpeed;								// 回転する際の速度

		// SpriteManager
		public float spriteHeight;								// スプライトの高さ
		public float startLength;								// ビームの始点時の長さ（なければ中心と終点で表現する）
		public float firstPosition;								// ビームの終点
		public float maxLength;									// ビームの最長の長さ
		public Sprite.Behavior spriteBehavior;					// スプライトの動き
		public int lazerLength;									// ビームの上限
		public int animaSpriteLengrh;							// スプライトのテクスチャ数
		public MeshRenderer spriteRenderers;					// スプライト群が持つMesh
		public MeshFilter spriteMeshFilters;					// メッシュ
		public Mesh[][] spriteMeshes;							// スプライトのテクスチャ数
		public SpriteSet countDownSprite;						// カウントダウンの画像セット
		public SpriteSet hitSprite;
		public SpriteSet headSprite;
		public SpriteSet bottomSprite;
	}
	/// <summary>
	/// Keyed by LazerSet name, one entry per found prefab.
	/// </summary>
	public static Dictionary<string, LazerControl> lazerControl = new Dictionary<string, LazerControl>();

	// メッシュ
	public static Mesh[][][] lazerMeshes = new Mesh[lazerNames.Length][][];

	/// <summary>
	/// Must finish before SpriteNumber or any other reader indexes the static tables; since the
	/// dictionaries are static, a second run would reach Dictionary.Add with names already present,
	/// which throws ArgumentException.
	/// </summary>
	void Awake() {
		// コントロールテーブルの作成

		// 一枚分の共通mesh
		Mesh swapMesh = new Mesh();

		// Resourcesにある指定セットのファイルを検索、作成
		int gAnim = 0;
		// gAnim counts only prefabs actually found, so the spriteMeshes slot an entry uses follows
		// load order and not enum position: if only empty and enemy00 exist they take slots 0 and
		// 1, and trailing slots stay null.
		foreach (string spItem in spriteNames) {
			// The as GameObject cast gives null both when nothing is at the path and when the
			// asset is not a GameObject, and either case skips the name.
			var spritePrefab = Resources.Load("SpriteTable/" + spItem) as GameObject;
			if (spritePrefab != null) {
				AnimaControl assignList = new AnimaControl();

				// Sprite Header（.cs）
				assignList.spriteSet = (SpriteSet)Enum.Parse(typeof(SpriteSet), spItem);

				// スプライト群の作成

				// SpriteManager引き継ぎ
				assignList.spriteRenderers = spritePrefab.GetComponent<MeshRenderer>();
				assignList.spriteMeshFilters = spritePrefab.GetComponent<MeshFilter>();
				// Every exSprite on the prefab is one animation frame, and their count becomes
				// animaSpriteLengrh.
				var loadSprites = spritePrefab.GetComponents<exSprite>();
				assignList.trailRenderer = spritePrefab.GetComponent<TrailRenderer>();

				// SpriteAnimation
				var loadAnima = spritePrefab.GetComponent<SpriteAnimation>();
				if (loadAnima != null) {
					assignList.spCollider = loadAnima.spCollider;
					assignList.animaCommand = loadAnima.animaMode;
					assignList.nextSpriteSet = loadAnima.nextSpriteSet;
					assignList.disappearSpriteSet = loadAnima.disappearSpriteSet;
					assignList.animaTimeRatio = loadAnima.animaTimeRatio;
					assignList.lifeTime = loadAnima.lifeTime;
					assignList.rotationSpeed = loadAnima.rotationSpeed;
					assignList.spriteBehavior = loadAnima.spriteBehavior;
				}
				else {
					// Without a SpriteAnimation: no collision radius, no animation command,
					// infinite lifetime and time ratio, and both follow-on sets pointing at
					// disappear00.
					assignList.spCollider = 0f;
					assignList.animaCommand = SpriteAnimation.AnimaCommand.None;
					assignList.nextSpriteSet = SpriteSet.disappear00;
					assignList.disappearSpriteSet = SpriteSet.disappear00;
					assignList.animaTimeRatio = Mathf.Infinity;
					assignList.lifeTime = Mathf.Infinity;
					assignList.rotationSpeed = 20f;
					assignList.spriteBehavior = Sprite.Behavior.None;
				}

				// SpriteTail
				var loadTail = spritePrefab.GetComponent<SpriteTail>();
				// Without a SpriteTail, tailControl stays null, so readers have to check it before
				// use.
				if (loadTail != null) {
					assignList.tailControl = new TailControl();
					assignList.tailControl.time = loadTail.time;
					assignList.tailControl.startWidth = loadTail.startWidth;
					assignList.tailControl.endWidth = loadTail.endWidth;
					assignList.tailControl.material = loadTail.material;
				}

				// アニメーション作成（SpriteManager）
				assignList.animaSpriteLengrh = loadSprites.Length;
				// The new array is stored both in the entry and in spriteMeshes[gAnim], so both
				// refer to the same meshes.
				assignList.spriteMeshes = spriteMeshes[gAnim] = new Mesh[loadSprites.Length];

				for (int i = loadSprites.Length - 1; i >= 0; i--) {
					assignList.spriteMeshes[i] = spriteMeshes[gAnim][i] = new Mesh();
					// ForceUpdateMesh writes sprite i's current geometry into the fresh mesh.
					loadSprites[i].ForceUpdateMesh(spriteMeshes[gAnim][i]);
				}

				// コントロールテーブルを納める配列に追加
				animaControl.Add(spItem, assignList);
				// Advanced only after a successful load, so found entries fill slots without gaps.
				gAnim++;

				spritePrefab = null;
			}
		}

		// Reset so lazerMeshes is filled from slot 0 by the same load-order rule.
		gAnim = 0;
		foreach(string laItem in lazerNames) {
			var spritePrefab = Resources.Load("SpriteTable/" + laItem) as GameObject;
			if (spritePrefab != null) {
				LazerControl assignList = new LazerControl();

				// Sprite Header（.cs）
				assignList.lazerSet = (LazerSet)Enum.Parse(typeof(LazerSet), laItem);

				// スプライト群の作成

				// SpriteManager引き継ぎ
				assignList.spriteRenderers = spritePrefab.GetComponent<MeshRenderer>();
				assignList.spriteMeshFilters = spritePrefab.GetComponent<MeshFilter>();
				var loadSprites = spritePrefab.GetComponents<exSprite>();

				// SpriteAnimation
				var loadAnima = spritePrefab.GetComponent<SpriteLazer>();
				if (loadAnima != null) {
					assignList.spCollider = loadAnima.spCollider;
					assignList.animaCommand = loadAnima.animaMode;
					assignList.animaTimeRatio = loadAnima.animaTimeRatio;
					assignList.rotationSpeed = loadAnima.rotationSpeed;
					assignList.spriteBehavior = loadAnima.spriteBehavior;

					assignList.startLength = loadAnima.startLength;
					assignList.lazerLength = loadAnima.lazerLength;
					assignList.firstPosition = loadAnima.firstPosition;
					assignList.maxLength = loadAnima.maxLength;
					assignList.countDownSprite = loadAnima.countDownSprite;
					assignList.hitSprite = loadAnima.hitSprite;
					assignList.headSprite = loadAnima.headSprite;
					assignList.bottomSprite = loadAnima.bottomSprite;
				}
				else {
					// Without a SpriteLazer: 32 stretched meshes per frame, unlimited length, no
					// countdown set, and the lazer00 hit, head and bottom sets.
					assignList.spCollider = 0f;
					assignList.animaCommand = SpriteAnimation.AnimaCommand.None;
					assignList.animaTimeRatio = Mathf.Infinity;
					assignList.rotationSpeed = 20f;
					assignList.spriteBehavior = Sprite.Behavior.None;

					assignList.startLength = 0f;
					assignList.lazerLength = 32;
					assignList.firstPosition = 0f;
					assignList.maxLength = Mathf.Infinity;
					assignList.countDownSprite = SpriteSet.empty;
					assignList.hitSprite = SpriteSet.lazer00Hit;
					assignList.headSprite = SpriteSet.lazer00Head;
					assignList.bottomSprite = SpriteSet.lazer00Bottom;
				}

				// アニメーション作成（SpriteManager）
				assignList.animaSpriteLengrh = loadSprites.Length;
				// Beam height comes from the first exSprite's height times its y scale, e.g. 16 ×
				// 0.5 = 8; the prefab needs at least one exSprite or index 0 throws.
				assignList.spriteHeight = loadSprites[0].height * loadSprites[0].scale.y;
				// Laser meshes have one more level than sprite meshes: frame i, then stretched
				// copy j.
				assignList.spriteMeshes = lazerMeshes[gAnim] = new Mesh[loadSprites.Length][];

				for (int i = loadSprites.Length - 1; i >= 0; i--) {
					// lazerLength meshes per frame; a lazerLength of 0 leaves each frame with an
					// empty array.
					assignList.spriteMeshes[i] = lazerMeshes[gAnim][i] = new Mesh[assignList.lazerLength];

					// The frame's own scale is kept so it can be put back after the stretched
					// bakes.
					var tmpScale = loadSprites[i].scale;
					for(int j = 0; j < assignList.lazerLength; j++) {
						assignList.spriteMeshes[i][j] = new Mesh();

						// レーザーの再生を行えるようにロード前に調整
						Vector2 setSpriteScale = tmpScale;
						// Mesh j is the frame stretched to j + 1 times its height: with scale.y 1
						// and lazerLength 32, heights run from 1× to 32×.
						setSpriteScale.y = tmpScale.y * (j + 1);
						// Setting the exSprite's scale before baking is what makes ForceUpdateMesh
						// produce the stretched geometry.
						loadSprites[i].scale = setSpriteScale;

						// 一つのメッシュを１セット分に分割
						loadSprites[i].ForceUpdateMesh(lazerMeshes[gAnim][i][j]);
					}
					// Restores the scale the loop above changed on the loaded prefab's component.
					loadSprites[i].scale = tmpScale;
				}

				// コントロールテーブルを納める配列に追加
				lazerControl.Add(laItem, assignList);
				gAnim++;

				spritePrefab = null;
			}
		}

		// Unlike the two loops above, the slot is the enum index i itself, so a missing prefab
		// leaves a gap and does not shift later entries.
		for(int i = 0; i < numberNames.Length; i++) {
			var spritePrefab = Resources.Load("NumSpriteTable/" + numberNames[i]) as GameObject;
			if (spritePrefab != null) {
				// スプライト群の作成

				// SpriteManager引き継ぎ
				numberControl[i].spriteRenderers = spritePrefab.GetComponent<MeshRenderer>();
				numberControl[i].spriteMeshFilters = spritePrefab.GetComponent<MeshFilter>();
				var loadSprites = spritePrefab.GetComponents<exSprite>();

				numberControl[i].numberSpriteLengrh = loadSprites.Length;
				numberControl[i].spriteMeshes = numberMeshes[i] = new Mesh[loadSprites.Length];

				for (int j = loadSprites.Length - 1; j >= 0; j--) {
					numberControl[i].spriteMeshes[j] = numberMeshes[i][j] = new Mesh();
					loadSprites[j].ForceUpdateMesh(numberMeshes[i][j]);
				}
				// Digit size comes only from the first exSprite, so all digits in a set are taken
				// to share it; an empty exSprite array would make index 0 throw.
				numberControl[i].width = loadSprites[0].width;
				numberControl[i].height = loadSprites[0].height;

				spritePrefab = null;
			}
		}

		// ガーベージコレクト実行
		swapMesh.Clear();
		Destroy(swapMesh);
		Common.GarbageCollection();
	}

	void Start () {
	}
	
	void Update () {
	}
}
