/*
 * Moves this object's local position every LateUpdate along a figure-eight path around the
 * position it had on its first active frame. It runs only while both this instance's play flag and
 * the static Enable switch, which all instances share, are on.
 */
using UnityEngine;

namespace Plush {
	public class CameraJitter : PlushBehavior {

		public static bool Enable = true;
		
		private GameObject obj;
		
		private bool isPlaying = false;
		private float time = 0.0f;
		
		public float Speed = 1.0f;
		public float Amplitude = 1.0f;

		public float AmplitudeX = 10.0f;
		public float AmplitudeY = 10.0f;
		public float AmplitudeZ = 10.0f;

		private bool isFirstFrame = true;
		private Vector3 startPosition = Vector3.zero;

		private void Awake() {
			obj = gameObject;
			Play();
		}

		public void Play() {
			isPlaying = true;
		}
		
		public void Stop() {
			isPlaying = false;
		}
		
		public void LateUpdate() {
			if(isPlaying && Enable) {
				if(isFirstFrame)
					startPosition = obj.transform.localPosition;
				
				// Speed is the length of one cycle in seconds. With Speed 2, time climbs from 0 to
				// 1 over two seconds and then wraps to 0.
				time += Time.deltaTime/Speed;
				if(time > 1.0f || isFirstFrame) {
					time = 0.0f;
					isFirstFrame = false;
				}
				
				float rad = time * 360.0f * Mathf.Deg2Rad;
				
				Vector3 experimentalAmplitude = Vector3.zero;
				float cos = Mathf.Cos(rad);
				float cosHalf = (cos/2.0f);
				// cos·sin equals half of sin(2θ), so y swings twice for each x swing, which traces
				// a figure eight. At time 0, x is half of AmplitudeX (5 by default) and y is 0.
				float sin = cos * Mathf.Sin(rad);
				experimentalAmplitude = new Vector3(cosHalf * AmplitudeX, sin * AmplitudeY, 0.0f);
				
				obj.transform.localPosition = startPosition + experimentalAmplitude;
				
			}
		}
	}
}
