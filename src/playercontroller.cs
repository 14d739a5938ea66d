/*
 * Moves and animates the player each frame, but only while the GameManager reports GAMEPLAY and
 * neither pause nor kematian is set. The horizontal axis turns the character and the vertical axis
 * drives it forward or back through the CharacterController. Start must cache the controller and
 * Animator before Update runs.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour {
    public GameManager manager;
    public bool pause;

    public bool kematian;
    public AudioClip death;

    private CharacterController charactercontroller;
    public float speed = 5.0F;
    public float gravity = 10.0F;
    public float turnSpeed = 60.0f;
    private Vector3 moveDirection = Vector3.zero;
    private Animator anim;
    // Use this for initialization
    void Start () {
        charactercontroller = GetComponent<CharacterController>();
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        
        if(manager.state.Equals(GameState.GAMEPLAY))
        {
            if (!pause)
            {
                if (!kematian)
                {
                    anim.SetFloat("moveSpeed", charactercontroller.velocity.magnitude);
                    anim.SetFloat("horizontalValue", Input.GetAxis("Horizontal"));
                    // Play runs only when not already playing, so the sound loops instead of
                    // restarting every frame.
                    if (anim.GetFloat("moveSpeed") > 0.2f)
                    {
                        if (!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        GetComponent<AudioSource>().Stop();
                    }
                    transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
                    moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
                    // Turns local forward into world space, so movement follows the rotation just
                    // applied.
                    moveDirection = transform.TransformDirection(moveDirection);
                    moveDirection *= speed;
                    // Gravity is a constant downward speed, not an acceleration.
                    moveDirection.y -= gravity;
                    charactercontroller.Move(moveDirection * Time.deltaTime);
                }
            }
        }
	}
}
