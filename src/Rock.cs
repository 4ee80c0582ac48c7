/*
 * Holds the player's projectile under the slingshot with gravity off until setReleased detaches
 * it. It is then pushed along BulletDirection's horizontal heading, using the camera's pitch plus
 * 0.08, and destroyed 5 s later.
 */
using UnityEngine;

public class Rock : MonoBehaviour {

    private Transform slingshot;

	void Start () {

        Physics.IgnoreCollision(GetComponent<Collider>(), GameObject.Find("Main Camera").GetComponent<Collider>());
        GetComponent<Rigidbody>().useGravity = false;
        slingshot = GameObject.Find("slingshot").transform;
        transform.parent = slingshot;
        
        
	}
	
	void Update () {
	
        
	}

    public void setReleased() {
       
        GetComponent<Rigidbody>().useGravity = true;
        
        transform.parent = null;

        Destroy(gameObject, 5f);

        // The force is a mix of two objects' forward vectors, not normalized, so its strength
        // depends on their directions.
        Vector3 targetPos = new Vector3(GameObject.Find("BulletDirection").transform.forward.x, GameObject.Find("Main Camera").transform.forward.y+0.08f, GameObject.Find("BulletDirection").transform.forward.z );


        GetComponent<Rigidbody>().AddForce(targetPos * 22f);
    }
}
