/*
 * Drives one reusable laser beam: a Unity object whose mesh is picked by animation frame and beam
 * length, with bottom, head and hit sprites at its root and tip. A caller configures it with
 * setLazer, then setAttribute for direction and speed, then one of the set overloads, which
 * attaches it to an enemy or a gun through that owner's lazerSlot event. Each move call advances
 * the animation and tests the segment from root to tip against enemies (player-fired) or the
 * player (enemy-fired), cutting the beam at the first hit. While attached it grows by speed and is
 * detached through cutting once past maxLength; a detached beam flies on its velocity until it
 * leaves the guard band, where off parks it.
 */
using UnityEngine;
using System;


public class Lazer {
	/// <summary>
	/// Coordinate used for x and y while the beam is inactive.
	/// </summary>
	protected const float offPoint = -100000;

	/// <summary>
	/// Player position read by every beam for player hit tests and the look-at-player behaviors;
	/// only x and y are used here.
	/// </summary>
	public static Vector3	oPlayerPosition;
	public static Vector3	pPlayerPosition;
	
	bool				isPlayer;
	public	bool				rootless;
	public	float 				xs, ys;
	public	float				xOffset, yOffset;
	public	float				angleOffset;
	public	float				rCos, rSin;
	public	float				xLength, yLength;
	public	float				speed;
	/// <summary>
	/// Direction in turns, not radians: angle 0.25 gives rCos 0 and rSin 1, pointing along +y.
	/// </summary>
	public	float 				angle;
	public	float				radianOffset;
	/// <summary>
	/// Extent from the root along the direction; it is negative while a countdown runs, and
	/// realLength is the same value clamped at zero.
	/// </summary>
	public	float				length;
	public	float				realLength;
	public	float				maxLength;
	public	float				firstPosition;
	public	bool				collider;
	public	SpriteManager.LazerSet		lazerSet;
	public	float				spCollider;
	/// <summary>
	/// Squared sum of this beam's and the player's collision radii, so playerHitCheck compares
	/// squared distances without a square root.
	/// </summary>
	public	float				spColliderCal;
	protected Gun				gunOwner;
	protected IEnemy			owner;
	protected bool				advanceAngleFlag;
	
	protected SpriteAnimation.AnimaCommand				command = SpriteAnimation.AnimaCommand.Loop;

	protected Sprite.Behavior			behavior;
	
	protected float							depth;
	/// <summary>
	/// Animation clock in the units of timeRatio; the frame index is floor(now * timeRatioR), and
	/// timeRatioR is reset to 1 / timeRatio wherever timeRatio changes.
	/// </summary>
	protected float							now;

	/// <summary>
	/// Number of length variants per animation frame in meshes; lazerHeight is the length one
	/// variant step covers.
	/// </summary>
	protected int	lazerLength;
	protected float	lazerHeight;
	protected float timeRatio = 1.0f;
	protected float timeRatioR = 1.0f;
	protected float endTime = 1.0f; 

	protected	float				rotationSpeed = 20;

	public int 					generation = -1;
	public Vector2				pos = new Vector2();
	public bool					state;
	public GameObject			gameObject;
	public Transform			gameObjectTransform;
	/// <summary>
	/// Indexed [animation frame][length step], as move selects them.
	/// </summary>
	protected Mesh[][]			meshes;
	protected MeshFilter		meshFilter;
	protected Renderer			renderer;
	protected Material			material;

	/// <summary>
	/// True while the beam shows a countdown animation in place of itself, which lasts while length
	/// is below zero.
	/// </summary>
	protected bool				countDown;
	protected float				countDownRatio;
	protected Renderer			countDownRenderers;
	protected Mesh[]			countDownMeshes;
	
	protected SpriteGizmo		spriteGizmo;

	public Sprite				bottomSprite;
	public Sprite				headSprite;
	public Sprite				hitSprite;
	
	/// <summary>
	/// Clones the template at the parking point and wraps its children named bottom, head and hit
	/// as sprites, so the template must have all three; the beam starts inactive and invisible.
	/// </summary>
	public Lazer ( GameObject obj,float de ) {
		gameObject = UnityEngine.Object.Instantiate ( 
			obj,new Vector3 ( offPoint,offPoint,de ),Quaternion.identity ) as GameObject;
		gameObjectTransform	= gameObject.transform;
		meshFilter			= gameObject.GetComponent<MeshFilter>();
		renderer			= gameObject.GetComponent<Renderer>();
		spriteGizmo 		= gameObject.GetComponent<SpriteGizmo>();
		
		GameObject bo		= gameObjectTransform.FindChild ( "bottom" ).gameObject;
		bottomSprite		= new Sprite ( false,bo,-10.0f );

		GameObject he		= gameObjectTransform.FindChild ( "head" ).gameObject;
		headSprite			= new Sprite ( false,he,-10.0f );

		GameObject hi		= gameObjectTransform.FindChild ( "hit" ).gameObject;
		hitSprite			= new Sprite ( false,hi,-10.0f );
		
		depth = de;
		pos.x = offPoint;
		pos.y = offPoint;
		state = false;
		renderer.enabled = false;
	}

	/// <summary>
	/// Projects ps onto the segment from sp to sp + vec, with t its fraction along it clamped to
	/// 0..1; for sp (0,0), vec (10,0) and ps (4,3), t is 0.4 and the point is (4,0).
	/// </summary>
	private Vector2	closestPoint ( Vector2 sp,Vector2 vec,Vector2 ps,out float t ) {
		t = Vector2.Dot ( ps - sp,vec ) / Vector2.Dot ( vec,vec );
		t = Mathf.Max ( Mathf.Min ( 1.0f,t),0.0f );
		return sp + t * vec;
	}

	/// <summary>
	/// Returns the fraction along the beam where it passes within distance d of ep, compared
	/// squared, or 1.0 when it does not.
	/// </summary>
	private float lazerHitCheck ( Vector2 ep,Vector2 ps,Vector2 vec,float d ) {
		float t;
		Vector2 closestPos = closestPoint ( ps,vec,ep,out t );
		Vector2 wkVec2 = ep - closestPos;
		float wkDis = wkVec2.x * wkVec2.x + wkVec2.y * wkVec2.y;
		if ( wkDis < d * d ) {
			return t;
		}
		return 1.0f;
	}

	/// <summary>
	/// Keeps the enemy with the smallest t, nearest the root, so the beam stops at the first enemy
	/// it reaches even when several overlap it.
	/// </summary>
	private	bool enemyHitCheck ( Vector2 ps,Vector2 vec ) {
		if ( collider == false ) {
			return false;
		}
		float wkt = 0;
		float t = 1.0f;
		IEnemy ene = null;			// 当たった敵
		foreach ( var enemy in EnemyManager.enemys ) {
			if ( enemy.colliderF == false ) {
				continue;
			}
			wkt = lazerHitCheck ( enemy.pos,ps,vec,spCollider + enemy.spCollider );
			if ( wkt < t ) {
				t = wkt;
				ene = enemy;
			}
		}
		if ( ene != null ) {	// 当たっている
			Vector4 wkv4;
			// Maps the hit point through Main.g2uMatrix and divides by w; a hit outside
			// ParamState.screenArea causes no damage and leaves the length untouched.
			wkv4 = Main.g2uMatrix * new Vector4 ( ps.x + vec.x * t,ps.y + vec.y * t,ParamState.enemyDepth,1.0f );
			wkv4 *= 1.0f / wkv4.w;
			if ( wkv4.x < ParamState.screenArea.xMin || wkv4.x > ParamState.screenArea.xMax || wkv4.y < ParamState.screenArea.yMin || wkv4.y > ParamState.screenArea.yMax ) {
				return false;
			}
			// Damage is 50 for lazer01Mid and 30 for every other set, applied on each move call
			// while the hit lasts.
			if ( lazerSet != SpriteManager.LazerSet.lazer01Mid ) {
				ene.onDamage ( 30.0f );
			} else {
				ene.onDamage ( 50.0f );
			}
			// Cuts the beam at the hit point; a beam shorter than half a step is switched off.
			length *= t;
			if ( length < lazerHeight * 0.5f ) {
				off();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only one target here; the beam is still cut at the player when Player.colliderF is false,
	/// and only the death call is skipped.
	/// </summary>
	private bool playerHitCheck ( Vector2 ps,Vector2 vec ) {
		if ( collider == false ) {
			return false;
		}
		float t = 0;
		float wkt = 1.0f;
		bool rFlag = false;

		Vector2 wkvec2;
		wkvec2 = new Vector2 ( oPlayerPosition.x,oPlayerPosition.y );
		Vector2 closestPos = closestPoint ( ps,vec,wkvec2,out wkt );
		Vector2 wkVec2 = wkvec2 - closestPos;
		float wkDis = wkVec2.x * wkVec2.x + wkVec2.y * wkVec2.y;
		if ( wkDis < spColliderCal ) {
			t = wkt;
			rFlag = true;
			if ( Player.colliderF ) {
				Player.playerScript.onDeath();
			}
		}
				

		if ( rFlag ) {
			length *= t;
			if ( length < lazerHeight * 0.5f ) {
				off();
			}			
		}
		return rFlag;
	}


	
	// 移動
	public virtual void move ( float tp ) {
		if ( state == false ) {
			return;
		}
		// End holds the last frame: now moves to its middle, timeRatio becomes 10000 and now and
		// endTime are rescaled with the old reciprocal, so for frames of 0.1, now 0.35 becomes
		// 30000, still frame 3. Finish switches off and Loop restarts in the middle of frame 0.
		if ( now >= endTime ) {
			switch ( command ) {
				case SpriteAnimation.AnimaCommand.End:
					now = endTime - timeRatio / 2.0f;
					timeRatio = 10000;
					now = Mathf.Floor ( now * timeRatioR ) * timeRatio;
					endTime = Mathf.Floor ( endTime * timeRatioR ) * timeRatio;
					timeRatioR = 1.0f / timeRatio;
					break;
				case SpriteAnimation.AnimaCommand.Finish:
					now = endTime - timeRatio / 2.0f;
					off();
					break;
				case SpriteAnimation.AnimaCommand.Loop:
					now = timeRatio / 2.0f;
					break;
				default:
					now = endTime - timeRatio / 2.0f;
					break;
			}
		}
		
		// Hit tests run only for a positive length; flat records whether the beam was cut, which
		// later swaps the head sprite for the hit sprite.
		realLength = Mathf.Max ( length,0.0f );
		xLength = realLength * rCos;
		yLength = realLength * rSin;
		float tx = pos.x + xOffset;
		float ty = pos.y + yOffset;
		bool flat = false;
		if ( length > 0.0f ) {
			// A player-fired beam is tested against enemies and an enemy beam against the player.
			if ( isPlayer ) {
				flat = enemyHitCheck ( new Vector2 ( tx,ty ),new Vector2 ( xLength,yLength ) );
			} else {
				flat = playerHitCheck ( new Vector2 ( tx,ty ),new Vector2 ( xLength,yLength ) );
			}
		}
		// Length step is length / lazerHeight - 0.5, truncated and clamped to 0..lazerLength-1:
		// with height 16 and 8 steps, length 40 picks step 2 and length 200 picks step 7.
		int n = (int)Mathf.Max ( Mathf.Min ( length / lazerHeight - 0.5f,(float)(lazerLength - 1) ),0.0f );
		// The frame is read before now advances, so the first call shows the frame set up by
		// setLazerInfo or the wrap above.
		meshFilter.mesh = meshes [(int)( now * timeRatioR )][n];
		now += tp;
		gameObjectTransform.position = new Vector3 ( tx,ty,depth );
		// Leaving ParamState.guardBand switches the beam off; the state check after it also
		// catches an off() from a hit check earlier in this call.
		if ( tx < ParamState.guardBand.xMin || tx > ParamState.guardBand.xMax || ty < ParamState.guardBand.yMin || ty > ParamState.guardBand.yMax ) {
			off();
			return;
		}
		if ( state == false ) {
			return;
		}
		// LookForward faces along the velocity and LookPlayer faces the player; the slow variants
		// take a new angle from Util.calcAngleAndRotSpeed with rotationSpeed and refresh rCos and
		// rSin, and only SlowLookPlayerAndGo also rewrites the velocity xs, ys.
		switch ( behavior ) {
			case Sprite.Behavior.LookForward:
				gameObjectTransform.LookAt ( new Vector3 ( tx + xs,ty + ys,-10000.0f ),Vector3.forward );
				break;
			case Sprite.Behavior.LookPlayer:
				gameObjectTransform.LookAt ( new Vector3 ( oPlayerPosition.x,oPlayerPosition.y,-10000.0f ),Vector3.forward );
				break;
			case Sprite.Behavior.SlowLookPlayer:
				float wx = speed * ( rCos = Mathf.Cos ( angle * Mathf.PI * 2.0f ) );
				float wy = speed * ( rSin = Mathf.Sin ( angle * Mathf.PI * 2.0f ) );
				angle = Util.calcAngleAndRotSpeed ( new  Vector2 ( wx,wy ),new Vector2 ( oPlayerPosition.x - pos.x,oPlayerPosition.y - pos.y ),rotationSpeed );
				angle += angle / 180.0f * Mathf.PI;
				wx = speed * ( rCos = Mathf.Cos ( angle * Mathf.PI * 2.0f ) );
				wy = speed * ( rSin = Mathf.Sin ( angle * Mathf.PI * 2.0f ) );
				gameObjectTransform.LookAt ( new Vector3 ( pos.x + wx,pos.y + wy,-10000.0f ),Vector3.forward );
				break;
			case Sprite.Behavior.SlowLookPlayerAndGo:
				angle = Util.calcAngleAndRotSpeed ( new  Vector2 ( xs,ys ),new Vector2 ( oPlayerPosition.x - pos.x,oPlayerPosition.y - pos.y ),rotationSpeed );
				angle += angle / 180.0f * Mathf.PI;
				xs = speed * ( rCos = Mathf.Cos ( angle * Mathf.PI * 2.0f ) );
				ys = speed * ( rSin = Mathf.Sin ( angle * Mathf.PI * 2.0f ) );
				gameObjectTransform.LookAt ( new Vector3 ( pos.x + xs,pos.y + ys,-10000.0f ),Vector3.forward );
				break;
			default:	// それ以外
				break;
		}
		// While length is negative the countdown mesh index is -length * countDownRatio, stepping
		// toward frame 0 as the beam grows: with ratio 0.5, length -20 shows frame 10. The object
		// sits 1 further back in z meanwhile and returns once length reaches zero, when the beam's
		// material and its bottom and head sprites come back.
		if ( countDown ) {
			Vector3 wkVec3 = gameObjectTransform.position;
			if ( length < 0 ) {
				wkVec3.z -= 1.0f;
				int n2 = (int)Mathf.Max ( -length * countDownRatio,0.0f );
				renderer.sharedMaterial = countDownRenderers.sharedMaterial;
				meshFilter.mesh = countDownMeshes [n2];
				if ( bottomSprite != null ) {
					bottomSprite.hide();
				}
				if ( headSprite != null ) {
					headSprite.hide();
				}
				if ( hitSprite != null ) {
					hitSprite.hide();
				}
			} else {
				wkVec3.z += 1.0f;
				countDown = false;
				renderer.sharedMaterial = material;
				if ( bottomSprite != null ) {
					bottomSprite.show();
				}
				if ( headSprite != null ) {
					headSprite.show();
				}
			}
			gameObjectTransform.position = wkVec3;
		}
		if ( countDown == false ) {
			Vector3 lr = gameObjectTransform.position;
			lr.z -= 0.1f;
			if ( bottomSprite != null ) {
				bottomSprite.move ( tp );
				bottomSprite.setPosRot ( lr,gameObjectTransform.rotation );
			}
			lr.z -= 0.1f;
			// The tip sprite sits at least half a step from the root, matching the smallest mesh
			// step.
			float wk = Mathf.Max ( length,lazerHeight * 0.5f );
			lr.x += wk * rCos;
			lr.y += wk * rSin;
			if ( headSprite != null ) {
				if ( flat == false ) {
					headSprite.show();
					headSprite.move ( tp );
					headSprite.setPosRot ( lr,gameObjectTransform.rotation );
				} else {
					headSprite.hide();
				}
			}
			if ( hitSprite != null ) {
				if ( flat ) {
					hitSprite.show();
					hitSprite.move ( tp );
					hitSprite.setPosRot ( lr,gameObjectTransform.rotation );
				} else {
					hitSprite.hide();
				}
			}
		}

		// A detached beam moves by its velocity scaled by tp, while an attached one grows by speed
		// per call, not scaled by tp.
		if ( rootless ) {	// 親がなければ
			pos.x += xs * tp;
			pos.y += ys * tp;
		} else {
			length += speed;	// 親があるならLazerを伸ばす
		}
		// Growing past maxLength detaches the beam, so from the next call it stops growing and
		// travels instead.
		if ( length > maxLength ) {
			cutting ( true );
		}
	}

	/// <summary>
	/// Loads a named entry of SpriteManager.lazerControl into collision, behavior, animation,
	/// length and countdown settings and resets the three sprites; an unknown name changes nothing.
	/// It zeroes xOffset, yOffset and places the tip with the current rCos and rSin, so it has to
	/// run before setAttribute.
	/// </summary>
	public void setLazerInfo ( string lName ) {
		SpriteManager.LazerControl lazerControl;
		if ( SpriteManager.lazerControl.TryGetValue ( lName,out lazerControl ) == false ) {
			return;
		}
		lazerSet = lazerControl.lazerSet;
		spCollider = lazerControl.spCollider;
		if ( spriteGizmo != null ) {
			spriteGizmo.spCollider = spCollider;
		}
		// A radius of zero or less turns collision off here.
		if ( spCollider <= 0.0f ) {
			collider = false;
		} else {
			collider = true;
		}
		spColliderCal = ( spCollider + Player.spCollider ) * ( spCollider + Player.spCollider );
		behavior = lazerControl.spriteBehavior;
		// The Iinitialized bit only requests a rotation reset and is stripped before behavior is
		// stored.
		if ( ( behavior & Sprite.Behavior.Iinitialized ) != 0 ) {
			behavior = behavior & Sprite.Behavior.IinitializedMASK;// 初期化ビットオフ
			gameObjectTransform.rotation = Quaternion.identity;
		}

		command = lazerControl.animaCommand;
		meshes = lazerControl.spriteMeshes;
		meshFilter.mesh = meshes [0][0];
		renderer.sharedMaterial = material = lazerControl.spriteRenderers.sharedMaterial;
		timeRatio = lazerControl.animaTimeRatio;
		// endTime is frame count times timeRatio, and now starts in the middle of frame 0.
		endTime = (float)lazerControl.animaSpriteLengrh * timeRatio;
		timeRatioR = 1.0f / timeRatio;
		now = timeRatio / 2.0f;

		lazerLength = lazerControl.lazerLength;
		lazerHeight = lazerControl.spriteHeight;
		// Starting length includes half a step, so startLength 0 selects step 0 and startLength
		// -60 with height 16 begins the countdown at -52.
		length = lazerHeight * 0.5f + lazerControl.startLength;
		rotationSpeed = lazerControl.rotationSpeed;
		firstPosition = lazerControl.firstPosition;
		xOffset = yOffset = 0.0f;
		maxLength = lazerControl.maxLength;
		
		Vector3 wkLazerPosition = gameObjectTransform.position;
		wkLazerPosition.z -= 0.1f;
		float wkLength = lazerControl.startLength;

		SpriteManager.SpriteSet countDownSet = lazerControl.countDownSprite;
		countDown = false;
		// A countdown runs only for a negative startLength with a countdown sprite set;
		// countDownRatio spreads that set's frames over the distance from startLength to zero.
		if ( wkLength < 0.0f && countDownSet != 0 ) {
			countDownRenderers = SpriteManager.animaControl [SpriteManager.SpriteSet.GetName ( typeof ( SpriteManager.SpriteSet ),(int)countDownSet )].spriteRenderers;
			countDownMeshes = SpriteManager.animaControl [SpriteManager.SpriteSet.GetName ( typeof ( SpriteManager.SpriteSet ),(int)countDownSet )].spriteMeshes;
			countDownRatio = (float)SpriteManager.animaControl [SpriteManager.SpriteSet.GetName ( typeof ( SpriteManager.SpriteSet ),(int)countDownSet )].animaSpriteLengrh / -wkLength;
			countDown = true;
		}

		if ( bottomSprite != null ) {
			bottomSprite.spriteInfo = lazerControl.bottomSprite;
			bottomSprite.setAttribute ( 0,0 );
			bottomSprite.set ( Sprite.Behavior.Iinitialized,0,0,-10.0f,0,0 );
			bottomSprite.setPosRot ( wkLazerPosition,gameObjectTransform.rotation );
		}
		wkLazerPosition.z -= 0.1f;
		// The head and the hit sprite both sit at the tip.
		wkLazerPosition.x += length * rCos;
		wkLazerPosition.y += length * rSin;
		if ( headSprite != null ) {
			headSprite.spriteInfo = lazerControl.headSprite;
			headSprite.setAttribute ( 0,0 );
			headSprite.set ( Sprite.Behavior.Iinitialized,0,0,-10.0f,0,0 );
			headSprite.setPosRot ( wkLazerPosition,gameObjectTransform.rotation );
		}
		if ( hitSprite != null ) {
			hitSprite.spriteInfo = lazerControl.hitSprite;
			hitSprite.setAttribute ( 0,0 );
			hitSprite.set ( Sprite.Behavior.Iinitialized,0,0,-10.0f,0,0 );
			hitSprite.setPosRot ( wkLazerPosition,gameObjectTransform.rotation );
		}
	}

	private SpriteManager.LazerSet lazerInfo_;
	public SpriteManager.LazerSet lazerInfo {
		// Converts the enum to its name and loads the matching entry.
		set {
			lazerInfo_ = value;
			setLazerInfo ( SpriteManager.LazerSet.GetName ( typeof ( SpriteManager.LazerSet ),(int)lazerInfo_ ) );
		}
	}

	public void setLazer ( SpriteManager.LazerSet sp ) {
		lazerInfo = sp;
	}

	/// <summary>
	/// Velocity is speed along the direction and the root is shifted firstPosition along it, so
	/// angle 0 with firstPosition 10 gives offset (10, 0).
	/// </summary>
	public void setAttribute ( float angle,float speed ) {
		this.angle = angle;
		xs = speed * ( rCos = Mathf.Cos ( angle * Mathf.PI * 2.0f ) );
		ys = speed * ( rSin = Mathf.Sin ( angle * Mathf.PI * 2.0f ) );
		xOffset = firstPosition * rCos;
		yOffset = firstPosition * rSin;
		this.speed = speed;
	}

	/// <summary>
	/// Handler this beam adds to an enemy owner's lazerSlot, kept so cutting can remove it.
	/// </summary>
	System.Action<bool,Vector3,float> lazerEvent;	// 透明なEventを作る
	
	/// <summary>
	/// True detaches: it unsubscribes from the enemy owner, then switches off a beam still counting
	/// down, or else only the bottom sprite, as a detached beam has no root. False just marks the
	/// beam attached.
	/// </summary>
	public void cutting ( bool fg ) {
		rootless = fg;
		if ( fg ) {
			if ( owner != null ) {
				owner.lazerSlot -= lazerEvent;	// 親を切る
			}
			if ( countDown ) {
				off();
			} else {
				bottomSprite.off();
			}
		}
	}

	/// <summary>
	/// A zero bh keeps the behavior from setLazerInfo, and the start is advanced along the velocity
	/// by startTime - ts, so ts 0, startTime 2 and xs 3 place the root 6 further along x.
	/// </summary>
	private void setSub ( Sprite.Behavior bh,float tx,float ty,float tz,float ts = 0,float startTime = 0 ) {
		rootless = false;
		if ( ( bh & Sprite.Behavior.Iinitialized ) != 0 ) {
			bh = bh & Sprite.Behavior.IinitializedMASK;	// 初期化ビットオフ
			gameObjectTransform.rotation = Quaternion.identity;
		}
		if ( bh != 0 ) {
			behavior = bh;
		}
		collider = true;
		pos.x = tx + xs * ( startTime - ts );
		pos.y = ty + ys * ( startTime - ts );
		depth = tz;
		state = true;
		renderer.enabled = true;
		gameObjectTransform.position = new Vector3 ( pos.x,pos.y,depth );
	}

	// 一般的な使用方法
	public void set ( IEnemy own,bool advanceAngleFlag,Sprite.Behavior bh,float tx,float ty,float tz,float ts = 0,float startTime = 0 ) {
		// The owner raises lazerSlot with a detach flag, position and angle; the beam follows that
		// position, and the angle plus the angleOffset taken at fire time when advanceAngleFlag is
		// set. Once this beam is off, the next event removes the handler.
		lazerEvent = delegate ( bool fg,Vector3 ps,float ang ) {
			if ( state == false && owner != null ) {
				owner.lazerSlot -= lazerEvent;
				lazerEvent = null;
				angle = ang;
			}
			cutting ( fg );
			if ( advanceAngleFlag ) {
				angle = ang + angleOffset;
				xs = speed * ( rCos = Mathf.Cos ( angle * Mathf.PI * 2.0f ) );
				ys = speed * ( rSin = Mathf.Sin ( angle * Mathf.PI * 2.0f ) );
				xOffset = firstPosition * rCos;
				yOffset = firstPosition * rSin;
			}
			pos.x = ps.x;
			pos.y = ps.y;
			depth = ps.z;
		};
		// With an owner, tx, ty become the owner's position and the difference goes into the
		// offset, so the root keeps its place relative to the moving owner.
		if ( own != null ) {
			own.lazerSlot += lazerEvent;	// 親に登録する
			this.advanceAngleFlag = advanceAngleFlag;
			xOffset += tx - own.pos.x;
			yOffset += ty - own.pos.y;
			tx = own.pos.x;
			ty = own.pos.y;
			angleOffset = angle - own.getAngle();
		}
		owner = own;
		isPlayer = false;
		rootless = false;
		setSub ( bh,tx,ty,tz,ts,startTime );

	}

	// 自機が発射する場合
	public void set ( Gun gun,Sprite.Behavior bh,float tx,float ty,float tz,float ts = 0,float startTime = 0 ) {
		// The gun handler always follows the gun's angle; once this beam is off it sets the gun's
		// whole lazerSlot to null, dropping every handler on it.
		gun.lazerSlot += delegate ( bool fg,Vector3 ps,float ang ) {
			if ( state == false && gunOwner != null ) {
				gunOwner.lazerSlot = null;
			}
			cutting ( fg );
			angle = ang;
			xs = speed * ( rCos = Mathf.Cos ( angle * Mathf.PI * 2.0f ) );
			ys = speed * ( rSin = Mathf.Sin ( angle * Mathf.PI * 2.0f ) );
			xOffset = firstPosition * rCos;
			yOffset = firstPosition * rSin;
			pos.x = ps.x;
			pos.y = ps.y;
			depth = ps.z;
		};
		gunOwner = gun;
		// Player-fired, so move tests this beam against enemies.
		isPlayer = true;
		rootless = false;
		setSub ( bh,tx,ty,tz,ts,startTime );
	}

	/// <summary>
	/// Parks the object at ParamState.bulletDepth and turns off the three sprites; move returns at
	/// once while state is false.
	/// </summary>
	public virtual void off() {
		state = false;
		renderer.enabled = false;
		gameObjectTransform.position = new Vector3 ( offPoint,offPoint,ParamState.bulletDepth );
		if ( bottomSprite != null ) {
			bottomSprite.off();
		}
		if ( headSprite != null ) {
			headSprite.off();
		}
		if ( hitSprite != null ) {
			hitSprite.off();
		}
	}

	/// <summary>
	/// Only toggles visibility; state, movement and hit tests carry on.
	/// </summary>
	public void hide() {
		renderer.enabled = false;
	}
	
	public void show() {
		renderer.enabled = true;
	}

}
