// Replacement of CameraFade, an outside script that the game calls and does not ship, written from its
// two callers. It fades an overlay's alpha on the Unity stand-in's frame loop and draws nothing.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour {
	public Color color;
	public float alpha;
	float duration, delay, elapsed;
	bool isFadeIn, outAndIn;
	Action onFinish;

	// isFadeIn false turns the screen to color over duration after delay, then calls onFinish once.
	public static void StartAlphaFade (Color color, bool isFadeIn, float duration, float delay, Action onFinish) {
		CameraFade fade = Begin(color, duration, delay);
		fade.isFadeIn = isFadeIn;
		fade.alpha = isFadeIn ? 1 : 0;
		fade.onFinish = onFinish;
	}

	// To color and back within duration.
	public static void StartFadeOutAndIn (Color color, float duration, float delay) {
		Begin(color, duration, delay).outAndIn = true;
	}

	static CameraFade Begin (Color color, float duration, float delay) {
		CameraFade fade = new GameObject("CameraFade").AddComponent<CameraFade>();
		fade.color = color;
		fade.duration = duration;
		fade.delay = delay;
		return fade;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float done = Math.Clamp((elapsed - delay) / duration, 0, 1);
		alpha = outAndIn ? 1 - Math.Abs(2 * done - 1) : isFadeIn ? 1 - done : done;
		if (done >= 1) {
			Destroy(gameObject);
			if (onFinish != null) onFinish();
		}
	}
}
