/*
 * Reads the stored high score and best bridge from PlayerPrefs once, writes them to two labels
 * every frame, and provides actions to load the Game scene or quit.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Control : MonoBehaviour {

	public int playerHiScore;
	public int playerHiBridge;
	public Text HiScr;
	public Text HiBridge;
	
	public Control()
	{
	}

	public virtual void Start()
	{
		playerHiScore = PlayerPrefs.GetInt("playerHiScore");
		playerHiBridge = PlayerPrefs.GetInt("playerHiBridge");
	}

	public virtual void GameStart()
	{
		Application.LoadLevel("Game");
	}

	public virtual void Exit()
	{
		Application.Quit();
	}

	public virtual void Update()
	{
		HiScr.text = (("Hi Scrore : ") + playerHiScore);
		HiBridge.text = (("Hi Bridge : ") + playerHiBridge);
	}

	public virtual void Main()
	{
	}
}
