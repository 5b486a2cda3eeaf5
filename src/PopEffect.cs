/*
 * Pulses this object's x and y scale forever, once every 5.5 seconds: it waits 2 s, taps up to
 * 110% and back twice, then eases back over 2 s and rests 3 s. Start captures the base scale, and
 * both Start and OnEnable restart the loop.
 */
using UnityEngine;
using System.Collections;

public class PopEffect : MonoBehaviour {

	private Vector3 oriScale = Vector3.zero;

		// Use this for initialization
		void Start () {

		oriScale = this.transform.localScale;

		// OnEnable has already started a loop by now, so stopping first leaves exactly one
		// running.
		StopAllCoroutines();
		StartCoroutine(PopEffects());

	}

	void OnEnable() {
		StopAllCoroutines();
		StartCoroutine(PopEffects());
	}

	public IEnumerator PopEffects()
	{
		while(true)
		{			
			yield return new WaitForSeconds(2f);
			iTween.ScaleTo(gameObject, iTween.Hash("x", oriScale.x*1.1f, "y", oriScale.y*1.1f, "time", .15f));
			yield return new WaitForSeconds(0.15f);
			iTween.ScaleTo(gameObject, iTween.Hash("x", oriScale.x, "y", oriScale.y, "time", 0.15f));
			yield return new WaitForSeconds(0.2f);

			iTween.ScaleTo(gameObject, iTween.Hash("x", oriScale.x*1.1f, "y", oriScale.y*1.1f, "time", 0.15f));
			yield return new WaitForSeconds(0.15f);

			iTween.ScaleTo(gameObject, iTween.Hash("x", oriScale.x, "y", oriScale.y, "time", 2f));
			yield return new WaitForSeconds(3f);
		}
	}
}
