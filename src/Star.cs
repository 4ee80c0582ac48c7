/*
 * Runs the hit effect: it grows from zero at 5 per second and holds just below full size. It is
 * destroyed once the counter passes 3, after 0.6 s.
 */
using UnityEngine;

public class Star : MonoBehaviour {

    float scale;
    
	void Start () {

        gameObject.transform.localScale = new Vector3(0, 0, 0);
        
	}
	

	void Update () {

        scale +=  Time.deltaTime*5;


        if (scale < 1)
        {
            gameObject.transform.localScale = new Vector3(scale, scale, scale);
        }
        else if (scale > 3) {
            Destroy(gameObject);
        
        }

	}
}
