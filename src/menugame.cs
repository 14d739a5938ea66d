using UnityEngine;

public class menugame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Loads a scene by name, intended to be called from a UI button.
    /// </summary>
    public void goscene(string scene)
    {
        Application.LoadLevel(scene);
    }
}
