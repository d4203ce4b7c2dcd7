/*
 * Loads the prefab for each name in Effects from the Resources folder once, then instantiates
 * copies on request. Names whose prefab failed to load are skipped at init and ignored when
 * played.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EffectManager{
	private enum Effects {Bomb,FireLA,FireSA,FireSB,Honey,Kirakira};
	public static string[] effectNames = System.Enum.GetNames(typeof(Effects));

	private static Dictionary<string,GameObject> effectControl = new Dictionary<string, GameObject>();
	
	private static GameObject bombEffect = null;
	private static GameObject honeyEffect = null;
	
	public static void init(){
		
		foreach(string name in effectNames){
			GameObject gameObj = Resources.Load("Effects/"+name) as GameObject;
			if(gameObj != null){
				// Dictionary.Add throws on a repeated name, so init runs only once.
				effectControl.Add(name,gameObj);
			}
		}
	}
	
	public static void play(string name,UnityEngine.Vector3 pos){
		if(!effectControl.ContainsKey(name)) return;
		
		Object.Instantiate(effectControl[name],pos,Quaternion.identity);
	}
	
	public static void playHoney(){
		if(!effectControl.ContainsKey("Honey")) return;
		// Only one honey effect plays at a time: a new one starts once the last is destroyed, or
		// once its particle system has stopped.
		if(honeyEffect != null){
			ParticleSystem ps = honeyEffect.GetComponent<ParticleSystem>();
			if(ps == null || ps.isPlaying) return;
		}
		
		Vector3 pos = new Vector3(Player.gPosition.x,Player.gPosition.y,ParamState.bulletDepth);
		honeyEffect = Object.Instantiate(effectControl["Honey"],pos,Quaternion.identity) as GameObject;
	}
	
	public static void playBomb(){
		if(!effectControl.ContainsKey("Bomb")) return;
		
		// The bomb effect is centred on the virtual screen.
		Vector3 pos = new Vector3(ParamState.vWidth/2f,ParamState.vHeight/2f,ParamState.bulletDepth);
		bombEffect = Object.Instantiate(effectControl["Bomb"],pos,Quaternion.identity) as GameObject;
	}
	public static bool isPlayBomb(){
		// Unity treats a destroyed object as null, so this stays true only while the last bomb
		// effect exists.
		if(bombEffect != null) return true;
		return false;
	}
}
