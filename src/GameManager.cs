/*
 * Runs the timed download round while state is GAMEPLAY and pause is off. Each frame it advances
 * the clock and refreshes the progress text, fill bar and countdown. The round ends as a win once
 * downloadCounter passes downloadGoal, or as a loss once time runs out. Either ending moves state
 * out of GAMEPLAY, so its trigger and panel fire once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class GameManager : MonoBehaviour {
	public float timeLimit;
	public float downloadGoal;
	public Image downloadBar;
	public float downloadCounter;
	public Text timeCounterText;
	public GameState state;
	public GameObject player;
	public Text tulisan;
	public Text downloadProgress;

	private float timeCounter;

	public bool pause;
	// Use this for initialization
	void Start () {
		state = GameState.GAMEPLAY;
		timeCounter = 0;
		downloadCounter = 0;
		downloadBar.fillAmount = 0;
		downloadProgress.text = downloadCounter.ToString("F2")+ " b of "+downloadGoal.ToString("F2")+" b downloaded";
	}
	
	// Update is called once per frame
	void Update () {		
		switch(state){
			case GameState.MAINMENU:
				break;
			case GameState.GAMESTART:

				break;
			case GameState.GAMEPLAY:
				UpdateGameplay();
				break;
			case GameState.GAMEWIN:

				break;
			case GameState.GAMEOVER:

				break;
		}
	}
	public GameObject winpanel, gameoverpanel;
	void UpdateGameplay(){
		if(!pause){
			if (timeCounter < timeLimit) {
			timeCounter += Time.deltaTime;
			// The test is strictly greater, so equalling the goal is not yet a win. The win panel
			// follows 3 seconds later through winning.
			if (downloadCounter > downloadGoal) {
				state = GameState.GAMEWIN;
				player.GetComponent<Animator>().SetTrigger("win");
				StartCoroutine(winning());
				
			} else {
				downloadProgress.text = downloadCounter.ToString("F2")+" b of "+downloadGoal.ToString("F2")+" b downloaded";
				// This is the fraction of the goal: 25 of 100 gives a fill of 0.25.
				downloadBar.fillAmount = downloadCounter/downloadGoal;

				TimeSpan timeSpan = TimeSpan.FromSeconds(timeLimit - timeCounter);
				// Only minutes and seconds are placed in the format, so Hours goes unused. With
				// timeLimit 90 and timeCounter 5.5, 84.5 s remain and the text reads 01:24.
				timeCounterText.text = string.Format("{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
		} else {
			//game over
				state = GameState.GAMEOVER;
				player.GetComponent<Animator>().SetTrigger("death");
				youlose();
			}
		}
	}
	void youwin(){
		winpanel.SetActive(true);
	}
	void youlose(){
		gameoverpanel.SetActive(true);
	}

	IEnumerator winning(){
		yield return new WaitForSeconds(3f);
		youwin();
	}
}
