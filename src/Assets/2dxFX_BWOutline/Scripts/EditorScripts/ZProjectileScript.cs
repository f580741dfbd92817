using UnityEngine;

// A projectile flying into the screen (the paintball): it moves from -> to over the duration,
// shrinking from startScale to endScale as it goes away, and is gone when it arrives.
public class ZProjectileScript : MonoBehaviour {
	private Vector2 from;
	private Vector2 to;
	private float startScale = 1f;
	private float endScale = 1f;
	private float duration;
	private float elapsed;
	private bool isPlaying;
	private Vector3 originalScale;
	
	public void PlayAnimation(Vector2 iFrom, Vector2 iTo, float iStartScale, float iEndScale, float iDuration) {
		from = iFrom;
		to = iTo;
		startScale = iStartScale;
		endScale = iEndScale;
		duration = iDuration;
		elapsed = 0f;
		originalScale = transform.localScale;
		isPlaying = true;
		SetProgress(0f);
	}
	
	void Update () {
		if(!isPlaying) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		SetProgress(t);
		if(t >= 1f) {
			isPlaying = false;
			Destroy(gameObject);
		}
	}
	
	private void SetProgress(float t) {
		Vector2 pos = Vector2.Lerp(from, to, t);
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		transform.localScale = originalScale * Mathf.Lerp(startScale, endScale, t);
	}
}
