/*
 * Moves a NavMeshAgent on the same cycle as Wifi1 and Wifi2. After a random 20 to 39 threshold it
 * chases target while target and awal are within 7 units. It returns to awal otherwise and
 * restarts its wait near awal. Speed is redrawn each frame.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;
using System.Collections;
using UnityEngine.UI;

public class Wifi3 : MonoBehaviour {
	Animator anim;
	NavMeshAgent nav;
	private float speed;

	[SerializeField]
	Transform target;
	public Transform awal;
	public bool _playerinrange;
	public float timepocongsadar;
	public float time;
	public Transform[] patroli;

	// Use this for initialization
	void Awake(){
		Assert.IsNotNull(target);
	}

	public Text pesan;
	public bool pause;
	public bool backtoasal;

	AudioSource audio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		nav =GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		timepocongsadar = Random.Range(20,40);
	}

	// Update is called once per frame
	void Update () {
		if(!pause){
			time += Time.deltaTime*1.5f;
			// The integer overload gives 2 or 3.
			speed = Random.Range(2,4);
			nav.speed = speed;
			if(time>timepocongsadar){
				if(!backtoasal){
				if(Vector3.Distance(transform.position, target.transform.position) < 7f && 
					Vector3.Distance(transform.position, awal.transform.position) < 7f){
					StartCoroutine(playSound());

					// Once set, this persists through frames where neither distance branch
					// matches.
					if(time > timepocongsadar)	_playerinrange = true;
					pesan.text = "satan follow you";
				}
				else if(Vector3.Distance(transform.position, target.transform.position) > 7f &&
					Vector3.Distance(transform.position, awal.transform.position) > 7f ||
					Vector3.Distance(transform.position, target.transform.position) > 7f &&
					Vector3.Distance(transform.position, awal.transform.position) < 7f) {
					pesan.text = "you safe bruh";
					nav.SetDestination(awal.position);
					_playerinrange = false;
				}
				if(_playerinrange){
					nav.SetDestination(target.position); 
				}else{
					StartCoroutine(backtime());
				}

				}else{
					// backtoasal overrides chasing, but only after time passes the threshold, so a
					// waiting agent stays where it is.
					nav.SetDestination(awal.position);
				}
			}
		}

	}
	/// <summary>
	/// Zeroing time one frame after drawing the threshold puts the agent back into its wait.
	/// </summary>
	IEnumerator backtime(){
		if(Vector3.Distance(transform.position,awal.position) < 2f){
			timepocongsadar = Random.Range(20,40);
			yield return null;
			time=0;
		}
	}
		bool playingSound;
	/// <summary>
	/// Overlapping calls from consecutive frames yield once and end, so the clip plays at most once
	/// per 5 seconds.
	/// </summary>
	IEnumerator playSound(){
		if(playingSound){
			yield return null;
		}else{
			audio.PlayOneShot(audio.clip);
			playingSound = true;
			yield return new WaitForSeconds(5f);
			
			playingSound = false;
		}


	}
}
