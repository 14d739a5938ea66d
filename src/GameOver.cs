/*
 * Ends the round when the player comes within 1 unit of any of three enemies during GAMEPLAY. It
 * flags death on playernya and deteksi, sets GM to GAMEOVER and plays the death animation and
 * sound. It then sends all three Wifi agents back, shows darah, and shows kalah 4 seconds later.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Assertions;

public class GameOver : MonoBehaviour {
	public Transform[] enemy;
	public Transform player;
	public playercontroller playernya;
	public detectWifi deteksi;
	bool _mati;
	public GameObject darah;

	public bool pause;
	private GameManager GM;
	public Wifi1 W1;
	public Wifi2 W2;
	public Wifi3 W3;
	public GameObject kalah;
	// Use this for initialization
	void Start () {
		// GM is dereferenced every Update, so a GameManager must be in the scene.
		GM = FindObjectOfType<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause){
			if(!_mati){
			if(GM.state.Equals(GameState.GAMEPLAY)){
				// This reads enemy[0] to enemy[2], so the array needs at least three entries.
				if(Vector3.Distance(player.transform.position,enemy[0].transform.position) <= 1f||
				Vector3.Distance(player.transform.position,enemy[1].transform.position) <= 1f||
				Vector3.Distance(player.transform.position,enemy[2].transform.position) <= 1f){
					// _mati stops this block from running again.
					_mati = true;
					playernya.kematian = true;
					deteksi.kematian = true;
					GM.state = GameState.GAMEOVER;
					player.GetComponent<Animator>().SetTrigger("death");
					player.GetComponent<AudioSource>().Stop();
					player.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<playercontroller>().death);
					W1.backtoasal = true;
					W2.backtoasal = true;
					W3.backtoasal = true;
					darah.SetActive(true);
					StartCoroutine(waitDeath());
				}
			}
			}
		}
	}
	IEnumerator waitDeath(){
		yield return new WaitForSeconds(4f);
		kalah.SetActive(true);
	}
}
