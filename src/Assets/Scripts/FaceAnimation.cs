/*
 * Animates the big character portrait's face. change_face swaps its sprite parts to a named
 * expression. Loop, meant to run each frame, drives a blink timer and, while sound-effect channel
 * 0 plays, a mouth-flap timer. Both timers are static countdowns reduced by Time.deltaTime. Every
 * sprite name is built from the shared expression string, so until change_face runs, expression is
 * null and the names begin with an underscore.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;

// The class for have animation of character faces.
public class FaceAnimation {
	public static bool enableLipAnimation = true;
	public static bool eye_open = true;
	public static float next_eye_wait = 1;

	public static string expression;

	// Mouth movement animation while you are talking.
	public static bool mouth_open = true;
	public static float next_mouth_wait = 0.2f;

	public static void Loop() {
		eye_action();
		// Blinking keeps running even when lip animation is switched off.
		if(!enableLipAnimation) return;
		lip_action();
	}

	// Changing image parts.
	public static void change_face(string changeExpression) {
		expression = changeExpression;
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("etc"), expression + "_etc");
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("eye"), expression + "_eye");
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("mayu"), expression + "_mayu");
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip"), expression + "_lip");
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("body"), "body" + Globals.setting["costume"]);
	}

	public static void eye_action() {
		next_eye_wait -= Time.deltaTime;
		if(next_eye_wait > 0) return;
		if(eye_open) {
			eye_open = false;
			next_eye_wait = 0.1f; // Duration to see of closed eyes.
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("eye"), expression + "_eye_close");
		}else {
			eye_open = true;
			// Random.Range with int arguments excludes the upper bound, so it yields 4, 5 or 6,
			// and integer division turns these into 2, 2 or 3 seconds.
			next_eye_wait = UnityEngine.Random.Range(4, 7) / 2; // The interval between blinking.
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("eye"), expression + "_eye");
		}
	}

	public static void lip_action() {
		// While channel 0 is silent, the mouth is forced open every frame, but mouth_open and the
		// countdown keep whatever values they had.
		if(!Sound.IsPlayingSE(0)) {
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip"), expression + "_lip");
			return;
		}
		next_mouth_wait -= Time.deltaTime;
		if(next_mouth_wait > 0) return;
		if(mouth_open) {
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip"), expression + "_lip_close");
			mouth_open = false;
			next_mouth_wait = 0.1f;
		}else {
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip"), expression + "_lip");
			mouth_open = true;
			// Range(1, 3) yields 1 or 2, so the mouth stays open for 0.1 or 0.2 seconds before
			// closing again.
			next_mouth_wait = UnityEngine.Random.Range(1, 3) / 10f;
		}
	}
}
