/*
 * Fires the player's weapon each frame while Main.shooting is true. The weapon type follows
 * Main.shotNum. The muzzle position and direction are turned into game coordinates with
 * Main.p2gMatrix, and shots go to ShotManager as normal, homing or laser fire. deltaFrame
 * accumulates Main.deltaFrameCount and each shot subtracts its interval, while lazerSlot carries
 * the live laser between frames.
 */
using UnityEngine;
using System;

// 実行用
public class Gun : MonoBehaviour {

	public PlayerScript playerScript;
	protected bool			shooting = false;
	
	// 砲台の中心座標
	protected Vector4 oGunPosition;
	protected Vector4 pGunPosition;
	// 砲台の向き
	public		Vector4 gunVector;		//　砲台の向き
	public		Vector3 gunVectorN;		//　正規化した砲台の向き
	// 砲台の回転角度(Vector4で計算しなくてもいい。折角なのでそのまま)
	public		float gunRot;
	
	public	Matrix4x4	p2oMatrix;
	public	Matrix4x4	localToWorldMatrix;
	public	Matrix4x4	lp2oMatrix;

    /// <summary>
    /// Holds the current laser's callback: in LaserShot it gets false with the position and angle
    /// each frame, and it gets true and is dropped when the type changes or shooting stops.
    /// </summary>
    public Action<bool,Vector3,float> lazerSlot;

    protected float deltaFrame;
	
	// enum ＝ 値型だが、クラス定義の外で定義するとDebuggerでいじれない。
	public enum GunType { 
		NormalShot,
		HomingShot,
		LaserShot,
		MaxNum,
	};
	public GunType	gunType = GunType.NormalShot;
    public float hormingShotDelta = 1.0f;
	
	private static float NormalShotFrame = 2.0f;
	private static float HomingShotFrame = 20.0f;
	private static float LaserShotFrame = 10.0f;
	
	
	
	/// <summary>
	/// Starts the counter at a full interval, so the first check afterward already meets it.
	/// hormingShotDelta only scales this start and the homing threshold stays 20, so 0.5 starts at
	/// 10 and needs 10 more frame counts before the first homing shot.
	/// </summary>
	private void setDeltaFrame() {
		switch (gunType) {
		case GunType.NormalShot:	deltaFrame = NormalShotFrame;	break;
		case GunType.HomingShot:	deltaFrame = HomingShotFrame * hormingShotDelta;	break;
		case GunType.LaserShot:		deltaFrame = LaserShotFrame;	break;
		}
	}
	
	void Update ()
	{
		// With integer division, every five shotNum steps change the type: 0 to 4 give NormalShot,
		// 5 to 9 HomingShot, 10 to 14 LaserShot, and 15 NormalShot again.
		if ((int)gunType != (Main.shotNum / 5 % 3)) {
			gunType = (GunType)(Main.shotNum / 5 % 3);
			setDeltaFrame();
            // clearLazer
            if (lazerSlot != null)
                lazerSlot(true, oGunPosition, gunRot * Mathf.Rad2Deg / 360.0f);
            lazerSlot = null;
		}
		
		if (shooting == false && Main.shooting == true) {
			shooting = Main.shooting;
			setDeltaFrame();
		}
		
		if (Main.shooting == false) {
			shooting = false;
            // clearLazer
            if (lazerSlot != null)
                lazerSlot(true, oGunPosition, gunRot * Mathf.Rad2Deg / 360.0f);
            lazerSlot = null;
			return;
		}
		
		deltaFrame += Main.deltaFrameCount;

        // 砲台中心
        Vector3 gp = transform.position;
        pGunPosition = new Vector4(gp.x, gp.y, gp.z, 1.0f);
		oGunPosition = Main.p2gMatrix * pGunPosition;
		oGunPosition *= 1/oGunPosition.w;
      
        // The local y axis, taken from the second column with w of 0, so the projection turns it
        // without adding translation.
        gunVector = Vector3.up;
        gunVector.x = transform.localToWorldMatrix.m01;
        gunVector.y = transform.localToWorldMatrix.m11;
        gunVector.z = transform.localToWorldMatrix.m21;
        gunVector.w = 0.0f;
		gunVector = Main.p2gMatrix * gunVector;
		gunVectorN = gunVector.normalized;
		// Angles go to ShotManager as a fraction of a turn: facing +y in game space gives PI/2, so
		// 90/360 = 0.25.
		gunRot = Mathf.Atan2(gunVectorN.y,gunVectorN.x);

		if (gunType == GunType.HomingShot) {
			if (deltaFrame >= HomingShotFrame) {
				// Subtracting the interval keeps leftover frames, so the rate stays steady when a
				// frame overshoots.
				deltaFrame -= HomingShotFrame;
				ShotManager.addHoming(
					Sprite.Behavior.SlowLookEnemyAndGo
					,oGunPosition.x,oGunPosition.y,oGunPosition.z
					,gunRot * Mathf.Rad2Deg / 360.0f, 0, 14.0f, 0.04f 	// 角度、角度回転速度、速度、速度回転速度
				);
			}
		}
		else if (gunType == GunType.NormalShot) {
			if (deltaFrame >= NormalShotFrame) {
				SoundManager.PlaySE("SE_022");
				deltaFrame -= NormalShotFrame;
              	ShotManager.addShot(
              		Sprite.Behavior.LookFirst
              		,oGunPosition.x,oGunPosition.y,oGunPosition.z
					,gunRot * Mathf.Rad2Deg / 360.0f, 0, 0.40f * 60, 0.04f 	// 角度、角度回転速度、速度、速度回転速度
					);
			}
		}
		else if (gunType == GunType.LaserShot) {
            // While a laser is live, no new one is added.
            if (lazerSlot != null) {
                lazerSlot(false, oGunPosition, gunRot * Mathf.Rad2Deg / 360.0f);
            }
            else {
                if (deltaFrame >= LaserShotFrame) {
                    deltaFrame -= LaserShotFrame;
                    ShotManager.addLazer(
                        this,
                    Sprite.Behavior.LookForward
              	, oGunPosition.x, oGunPosition.y, oGunPosition.z
              	, gunRot * Mathf.Rad2Deg / 360.0f, 0, 0.80f * 60, 0.04f	 // 角度、角度回転速度、速度、速度回転速度
		);
				}
			}
		}
	}
}
