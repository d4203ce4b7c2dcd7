/*
 * Plays sound effects and background music, following the saved enable settings from Data. Awake
 * loads one prefab of effect templates. PlaySE clones a template for each play and ignores repeats
 * of the same effect within a short delay. loadBGM loads a set of music tracks, and playBGM
 * cross-fades from the playing track to a new one or to silence. Update re-reads the settings,
 * runs the cross-fade and advances the clock that the effect delay is measured on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SoundManager :MonoBehaviour{
	
	/// <summary>
	/// Minimum gap between two starts of the same effect, in delayRadix units; since delayRadix
	/// grows by 30 per second, 3 units is about a tenth of a second.
	/// </summary>
	static readonly float delay = 3;
	
	/// <summary>
	/// ao is the inactive template registered in Awake; delayTime is the delayRadix value before
	/// which PlaySE ignores further requests for this effect.
	/// </summary>
	class SEControl{
		public AudioSource ao;
		public float delayTime;
		// The copies PlaySE made, which are the sources that sound.
		public List<AudioSource> playing = new List<AudioSource>();
	}
	/// <summary>
	/// Running clock advanced in Update by frame time times 30.
	/// </summary>
	static float delayRadix = 0;
	
	static Dictionary <string, SEControl> SEs =new Dictionary<string, SEControl>();
	
	static Dictionary <string, AudioSource> BGMs;
	static List <GameObject> BGMObjs;
	
	/// <summary>
	/// currentVolume is the track's authored volume, kept as the target of its fade-in.
	/// </summary>
	static AudioSource current =null;
	static float currentVolume =0;
	/// <summary>
	/// Track being faded out and the volume it fades down from.
	/// </summary>
	static AudioSource outCurrent;
	static float outCurrentVolume;
	static float fadeOutRatio =0.06f;
	/// <summary>
	/// Runs from 1 down to 0 during a cross-fade; the outgoing volume scales by it and the incoming
	/// volume by one minus it.
	/// </summary>
	static float fadeOutCount;
	
	static bool muteSE_ =false;
	/// <summary>
	/// Mutes only the template sources in SEs; the flag also makes PlaySE refuse new effects.
	/// </summary>
	static public bool muteSE{
		set {
			muteSE_ = value;
			foreach (var data in SEs.Values) {
				data.ao.mute = muteSE_;
			}
		}
		get {return muteSE_; }
	}

	static bool bgmDisabled = true;

	static bool muteBGM_ = false;
	static public bool muteBGM {
		set {
			muteBGM_ = value;
			// bgmDisabled is the inverse of the saved setting: true means music is switched off
			// and both sources are muted regardless of muteBGM_.
			if (bgmDisabled) {
				if (current != null) current.mute = true;
				if (outCurrent != null) outCurrent.mute = true;
			} else {
				if (current != null) current.mute = muteBGM_;
				if (outCurrent != null) outCurrent.mute = muteBGM_;
			}
		}
		get { return muteBGM_; }
	}

	/// <summary>
	/// Registers each child AudioSource under its GameObject name, so a duplicate name makes
	/// Dictionary.Add throw. Each source is then deactivated so that it only serves as a template.
	/// </summary>
	void Awake(){
		GameObject insGO = Instantiate (Resources.Load("Sounds/SE")) as GameObject;
		AudioSource[] aos =insGO.GetComponentsInChildren<AudioSource> ();
		foreach (var ao in aos) {
			SEControl sec =new SEControl ();
			sec.ao =ao;
			sec.delayTime =0.0f;
			SEs.Add(ao.gameObject.name, sec);
			ao.gameObject.active =false;
		}
		current = null;
		currentVolume = 0;
	}
	
	void Update(){

		// Equality here means the saved setting and the cached flag disagree, so the cache is
		// updated and the setter re-run to apply the mute state again.
		if (Data.GetBgmEnable() == bgmDisabled)
        {
            bgmDisabled = !Data.GetBgmEnable();
            muteBGM = muteBGM;
        }

        if (Data.GetSEEnable() == muteSE_)
        {
            muteSE = !Data.GetSEEnable();
        }

        // One frame at 30 frames per second counts as 1.
        float r = Time.deltaTime * 30;

		if (fadeOutCount >= 0) {
			// At 30 fps r is 1 and the count drops by 0.06 per frame, so a cross-fade from 1 takes
			// about 17 frames, roughly 0.56 seconds.
			fadeOutCount = Mathf.Max(0, fadeOutCount-fadeOutRatio*r);
			if (outCurrent != null) {
				outCurrent.volume = outCurrentVolume*fadeOutCount;
				if (fadeOutCount <= 0) {
					outCurrent.Stop ();
                    // The stopped track gets its volume and the ordinary mute state back in case
                    // it is played again.
                    outCurrent.volume = outCurrentVolume;
                    outCurrent.mute = muteBGM_;
                }
			}
			if (current != null) {
				current.volume = currentVolume*(1-fadeOutCount);
			}
		}

		delayRadix += r;
	}


	/// <summary>
	/// Drops both tracks and destroys the previously loaded instances before loading; a name whose
	/// prefab has no AudioSource is skipped and cannot be played.
	/// </summary>
	public static void loadBGM(params string[] bgmNames) {
		outCurrent = current = null;
		currentVolume = outCurrentVolume = 0;
		if (BGMObjs != null) {
			foreach (GameObject ins in BGMObjs) {
				Destroy(ins);
			}
		}
		BGMs = new Dictionary<string, AudioSource>();
		BGMObjs = new List<GameObject>();
		foreach (var bgmName in bgmNames) {
			GameObject insGO = Instantiate (Resources.Load("Sounds/BGM/"+bgmName)) as GameObject;
			if (insGO != null) {
				AudioSource ao;
				if((ao=insGO.GetComponent<AudioSource>())!=null) {
					BGMObjs.Add(insGO);
					BGMs.Add(bgmName, ao);
				}
			}
		}
	}

	/// <summary>
	/// num picks a track by its place in the dictionary's enumeration: 0 takes the first key, 2 the
	/// third. A negative num stops the music, and a num past the last key returns false.
	/// </summary>
	public static bool playBGM(int num =-1, bool flag =true){
		if (BGMs==null) return false;
		if (num<0) {
			playBGM(string.Empty);
			return true;
		} else {
			foreach (var key in BGMs.Keys) {
				if (num--<=0){
					playBGM(key, flag);
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Playes BGM.
	/// </summary>
	/// <param name='bgm'>name of a loaded bgm; empty to stop.</param>
	public static void playBGM (string bgm, bool flag =true){
		if (BGMs==null) return;
		// An unknown non-empty name changes nothing.
		if (bgm.Length>0 && ! BGMs.ContainsKey(bgm)) return;
		
		// start to fadeout previous one
		outCurrent = current;
		outCurrentVolume = currentVolume;
		fadeOutCount = 1;
		
		if (bgm.Length<= 0){
			current = null;
			currentVolume =0;
		}else {
			// start to fade-in the bgm
			current = BGMs[bgm];
			currentVolume = current.volume;
			// With flag set the track starts silent, and Update raises it toward currentVolume
			// while the previous track fades out.
			if (flag) current.volume =0;
			current.Play();
			// Self-assignment re-runs the muteBGM setter so the new track picks up the current
			// mute state.
			muteBGM = muteBGM;
		}
	}
	

	public static void PlaySE(string se){
		if (muteSE_) return;
		// Playing at delayRadix 100 sets delayTime to 103, so repeats of that effect are dropped
		// until delayRadix reaches 103.
		if (SEs.ContainsKey(se) && SEs[se].delayTime <= delayRadix) {
			GameObject insGO = Instantiate (SEs [se].ao.gameObject) as GameObject;
			SEs[se].delayTime = delay+delayRadix;

			if (insGO != null) {
				insGO.active =true;
				// Copies whose objects have been destroyed compare equal to null under Unity's
				// equality, so they are pruned before the new copy is added.
				SEs[se].playing.RemoveAll(ao => ao == null);
				SEs[se].playing.Add(insGO.audio);
			}
		}
	}

	// if sen is empty request stop all
	public static void StopSE(string sen=""){
		if (sen.Length <= 0) {
			foreach (var data in SEs.Values) {
				data.ao.Stop();
				// Stops the template and every live copy, skipping destroyed ones.
				data.playing.ForEach(ao => { if (ao != null) ao.Stop(); });
			}
		} else {
			if (SEs.ContainsKey (sen)) {
				SEs[sen].ao.Stop();
				SEs[sen].playing.ForEach(ao => { if (ao != null) ao.Stop(); });
			}
		}
	}
}
