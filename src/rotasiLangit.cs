using UnityEngine;

public class rotasiLangit : MonoBehaviour {
    public float speedROtation=1f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Rotation grows with game time, so 10 s at speed 1 gives 10 degrees of skybox rotation.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time*speedROtation);
	}
}
