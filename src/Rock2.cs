/*
 * Moves the enemy's rock toward the Main Camera at 16 units per second once Racoon sets go. When
 * the player's rock hits it, it gives 40 points once, plays a sound, drops and is destroyed 4 s
 * later.
 */
using UnityEngine;

public class Rock2 : MonoBehaviour {
	
    public bool go;
    private bool hit;
    public AudioClip hitSound;
    private GameObject target;

	void Start () {

        target = GameObject.Find("Main Camera");
	}

	
	void Update () {

        if (!hit && go)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 16 * Time.deltaTime);
        }
	}


    void OnCollisionEnter(Collision collision) {
        // The hit flag also stops the homing in Update, so gravity alone moves the rock
        // afterwards.
        if (collision.gameObject.name.Equals("Rock(Clone)") && !hit)
        {
            GameObject.Find("Terrain").GetComponent<StartGame>().addPoints(40);
            GetComponent<AudioSource>().clip = hitSound;
            GetComponent<AudioSource>().Play();
            GetComponent<Rigidbody>().useGravity = true;
            Destroy(gameObject, 4f);
            hit = true;
        }
    }


}
