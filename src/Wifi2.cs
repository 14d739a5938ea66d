/*
 * Moves a NavMeshAgent on the same cycle as Wifi1. It waits for a random 20 to 39 threshold, then
 * chases target while target and awal are within 7 units. It returns to awal when target moves
 * beyond 7 units, and restarts the wait near awal. backtoasal redirects it to awal, and pause
 * freezes its timer and decisions.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;
using System.Collections;
using UnityEngine.UI;

public class Wifi2 : MonoBehaviour {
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

	public bool pause;
	public bool backtoasal;

	// Use this for initialization
	void Awake(){
		Assert.IsNotNull(target);
	}

	public Text pesan;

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
			// Only backtime resets this timer.
			time += Time.deltaTime*1.5f;
			speed = Random.Range(2,4);
			nav.speed = speed;
			if(time>timepocongsadar){
				if(!backtoasal){
					if(Vector3.Distance(transform.position, target.transform.position) < 7f&&
						Vector3.Distance(transform.position, awal.transform.position) < 7f){
						StartCoroutine(playSound());
						if(time > timepocongsadar)	_playerinrange = true;
						pesan.text = "satan follow you";
					}
					else if(Vector3.Distance(transform.position, target.transform.position) > 7f &&
						Vector3.Distance(transform.position, awal.transform.position) > 7f ||
						Vector3.Distance(transform.position, target.transform.position) > 7f &&
						Vector3.Distance(transform.position, awal.transform.position) < 7f)
						 {
						nav.SetDestination(awal.position);
						pesan.text = "you safe bruh";
						_playerinrange = false;
					}
					// With target within 7 units and awal beyond, _playerinrange keeps its last
					// value.
					if(_playerinrange){
						nav.SetDestination(target.position); 
					}else{
						StartCoroutine(backtime());
					}
				}else{
					nav.SetDestination(awal.position);
				}
			}
		}
	}
	/// <summary>
	/// This runs each frame while not chasing. Within 2 units of awal it draws a new threshold and
	/// zeroes time a frame later.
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
	/// Playback is started once per frame while in range, but playingSound lets only one play begin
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
