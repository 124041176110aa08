/*
 * Drives the end-screen character through an Animator: gameOver and failMotion set the step
 * integer plus a flag that triggers a bounce or a fall, and Update clears each flag once the
 * animator reaches the matching state, so a flag stays set only until its state is entered.
 */
using UnityEngine;

public class CcharEnd : MonoBehaviour {

	public Animator _animator;        // 캐릭터의 애니메이터
	public AudioClip snd_yaho;
	/// <summary>
	/// Hashes of the states compared against the current layer-0 state in Update.
	/// </summary>
	public static int endState = Animator.StringToHash("base.ready");
	public static int failState = Animator.StringToHash("base.fail");
	public static int dieState = Animator.StringToHash("base.fall");

	AnimatorStateInfo state;

	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(_animator) {
			state = _animator.GetCurrentAnimatorStateInfo (0);
			if(state.nameHash == endState) 
			{
				_animator.SetBool("anyFlag", false);
			}
			else if(state.nameHash == failState)
			{
				_animator.SetBool("anyFlag",false);
			}
			else if(state.nameHash == dieState)
			{
				_animator.SetBool("mDie",false);
			}
		}
	}

	//--------------------------
	public void gameOver(){
		Vector3 vec = transform.localScale;
		vec *= 2;
		transform.localScale = vec;

		// The animator is fetched again in case this runs before Start.
		_animator = GetComponent<Animator> ();
		_animator.SetInteger ("step", 10);	// go to run state
		_animator.SetBool ("anyFlag", true); // play any state : bounce
		
		// As in Cchar.gameOver, the rigidbody is removed before the character is placed at the
		// origin facing back toward the camera.
		if(transform.rigidbody)
			Destroy (transform.rigidbody);
		
		transform.position = new Vector3 (0, 1.26f, 0);
		transform.rotation = Quaternion.Euler (0, 180f, 0);

		if(GlobalFunction.Instance.isEffect)
			audio.PlayOneShot (snd_yaho);
	}

	public void failMotion(){
		Vector3 vec = transform.localScale;
		vec *= 0.9f;
		transform.localScale = vec;

		_animator = GetComponent<Animator> ();
		_animator.SetInteger ("step", 15);	// go to run state
		_animator.SetBool ("mDie", true); // play any state : bounce
	}
}
