/*
 * Moves a NavMeshAgent that idles until time passes a random threshold. Then, while target and
 * awal are both within 7 units of it, it chases target, plays its sound and sets pesan. Once
 * target is over 7 units away it returns to awal. Coming within 2 units of awal draws a new
 * threshold and restarts the wait. backtoasal sends it to awal instead of chasing.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;
using System.Collections;
using UnityEngine.UI;

public class Wifi1 : MonoBehaviour {
	Animator anim;
	NavMeshAgent nav;

	[SerializeField]
	Transform target;
	public Transform awal;
	public bool _playerinrange;
	public float timepocongsadar;
	public float time;
	public Transform[] patroli;
	private float speed;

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
		// Integer Random.Range excludes the max, giving 20 to 39. At 1.5 times real time, a
		// threshold of 30 is passed after 20 seconds.
		timepocongsadar = Random.Range(20,40);
	}

	// Update is called once per frame
	void Update () {
		if(!pause){
			time += Time.deltaTime*1.5f;
			// The speed is redrawn every frame, and the integer overload yields 2 or 3.
			speed = Random.Range(2,4);
			nav.speed = speed;
			if(time>timepocongsadar){
				if(!backtoasal){
					if(Vector3.Distance(transform.position, target.transform.position) < 7f &&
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
					// If target is within 7 units but awal is beyond, neither branch above runs
					// and the previous choice stands.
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
	IEnumerator backtime(){
		if(Vector3.Distance(transform.position,awal.position) < 2f){
			timepocongsadar = Random.Range(20,40);
			yield return null;
			time=0;
		}
	}
	bool playingSound;
	/// <summary>
	/// playingSound keeps plays at least 5 seconds apart. Calls started in the meantime yield once
	/// and end.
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
