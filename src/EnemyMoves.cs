/*
 * Drives a NavMeshAgent on a wait, chase and return cycle. It waits until time passes a random
 * threshold, then chases target while both target and awal are within 10 units of it. When both
 * are beyond 10 units it heads back to awal. Getting within 2 units of awal starts a new wait.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;
using System.Collections;

public class EnemyMoves : MonoBehaviour {
	Animator anim;
	NavMeshAgent nav;

	[SerializeField]
	Transform target;
	public Transform awal;
	public Transform[] patroli;

	bool _playerinrange;

	public float timepocongsadar;
	public float time;
	public float minPoconSadar,maxPocongSadar;
	// Use this for initialization
	void Awake(){
		Assert.IsNotNull(target);
	}
	void Start () {
		nav =GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		timepocongsadar = Random.Range(minPoconSadar,maxPocongSadar);
	}
	
	// Update is called once per frame
	void Update () {
		// The timer runs at twice real time, so a timepocongsadar of 8 is passed after 4 seconds.
		time += Time.deltaTime*2;
		if(time>timepocongsadar){
			if(Vector3.Distance(transform.position, target.transform.position) < 10f && 
				Vector3.Distance(transform.position, awal.transform.position) < 10f ){
				
				if(time > timepocongsadar)	_playerinrange = true;
			}
			else if(Vector3.Distance(transform.position, target.transform.position) > 10f &&
				Vector3.Distance(transform.position, awal.transform.position) > 10f){
				nav.SetDestination(awal.position);
				_playerinrange = false;
			}
			// When one check is under 10 units and the other over, neither branch above runs and
			// the last choice stands.
			if(_playerinrange){
				nav.SetDestination(target.position); 
			}else{
				StartCoroutine(backtime());
			}
		}
	}
	/// <summary>
	/// This is started each frame while not chasing. Only within 2 units of awal does it draw a new
	/// threshold and, one frame later, zero time.
	/// </summary>
	IEnumerator backtime(){
		if(Vector3.Distance(transform.position,awal.position) < 2f){
			timepocongsadar = Random.Range(minPoconSadar, maxPocongSadar);
			yield return null;
			time=0;
		}
	}
}
