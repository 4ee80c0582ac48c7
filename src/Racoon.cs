/*
 * Runs one pop-up enemy that rises out of the ground, throws rocks at the player until it is
 * struck, then sinks and removes itself. iTween "oncomplete" callbacks chain Down and Up into an
 * endless bob, and each Down starts a ThrowRock coroutine. Update lowers the reward from 150 to a
 * floor of 50 while the animal rises. The first contact that does not come from its own rock sets
 * hit and entered. It then scores through the Terrain's StartGame, stops the bobbing, sinks the
 * animal and calls Eliminate to free its spawn slot.
 */
using UnityEngine;
using System.Collections;

public class Racoon : MonoBehaviour {


    public Transform ScoreSpawn;
    public GameObject prefabScore;
    /// <summary>
    /// Once true, ThrowRock neither starts the throw animation nor releases a rock it is still
    /// holding.
    /// </summary>
    private bool hit;
    private bool finishedstart;
    private float startcounter=0;
    public int spawnPoint;

    private float throwTime = 0.6f;
    /// <summary>
    /// Points awarded on a hit; Update counts this down while the animal rises.
    /// </summary>
    private int pointsavailable=150;
    private int starttime=8;
    public AudioClip hitSound;
    private bool up=true;

    public GameObject prefabStar;
    public GameObject prefabRock;
    public GameObject rockSpawn;
    private GameObject instanceStar;
    private GameObject instanceRock;
    /// <summary>
    /// Makes the scoring branch run once, even if more contacts arrive before the animal is
    /// destroyed.
    /// </summary>
    private bool entered;
    private bool moving;
    private Animator anim;

    private float timeToWait;


	void Start () {

        // Terrain contacts would otherwise reach OnCollisionEnter while the animal rises through
        // the ground from y = -8, and be treated as a hit.
        foreach (CapsuleCollider c in this.GetComponents<CapsuleCollider>())
        {
            Physics.IgnoreCollision(c, GameObject.Find("Terrain").GetComponent<Collider>());
        }       

        anim=GetComponent<Animator>();
        transform.position = new Vector3(transform.position.x, -8, transform.position.z);
        // The animal rises linearly from -8 to -1 over starttime (8 s), and Down starts the first
        // throw cycle.
        iTween.MoveTo(gameObject, iTween.Hash("y",-1f, "time", starttime,"oncomplete","Down","easetype",iTween.EaseType.linear));

        StartCoroutine(Look());

	}


    IEnumerator Look() {
        yield return new WaitForSeconds(4.5f);
        anim.SetBool("look", true);
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("look", false);
    }


    /// <summary>
    /// The rock follows rockSpawn with its collider off for throwTime, then is unparented and
    /// handed to Rock2's homing movement. If hit turns true first, it is never released.
    /// </summary>
    IEnumerator ThrowRock() {

       

        yield return new WaitForSeconds(1f);

        if(!hit){
            anim.SetBool("throw",true);
        }
        
        instanceRock = Instantiate(prefabRock, rockSpawn.transform.position, transform.rotation);
        instanceRock.transform.parent = rockSpawn.transform;

        //ignore animal collisions
        foreach (CapsuleCollider c in transform.GetComponents<CapsuleCollider>())
        {   
            Physics.IgnoreCollision(instanceRock.GetComponent<Collider>(),c);
        }
        
        instanceRock.GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(throwTime);
        throwTime = 0.6f;
       
        anim.SetBool("throw", false);

        if (!hit)
        {
            instanceRock.transform.parent = null;
            instanceRock.GetComponent<Rock2>().go = true;
            instanceRock.GetComponent<Collider>().enabled = true;
        }
    }


    /// <summary>
    /// The throw takes 1 + 0.6 = 1.6 s, so the rock leaves before the 2 s delay ends and the animal
    /// sinks to -4.5.
    /// </summary>
    private void Down() {
        StartCoroutine(ThrowRock());
        timeToWait = 2f;
        iTween.MoveTo(gameObject, iTween.Hash("y", -4.5f, "delay", 2f, "time", timeToWait, "oncomplete", "Up", "easetype", iTween.EaseType.linear));
    }


    /// <summary>
    /// Rising to -1 and calling Down again gives a cycle of about 6 s: a 2 s wait, 2 s down and 2 s
    /// up.
    /// </summary>
    private void Up() {
        timeToWait = 2f;
        iTween.MoveTo(gameObject, iTween.Hash("y", -1f, "time", timeToWait, "oncomplete", "Down", "easetype", iTween.EaseType.linear));
    }

    
    /// <summary>
    /// This is the oncomplete of the sinking tween started after a hit; it returns the slot so
    /// StartGame can spawn there again.
    /// </summary>
    private void Eliminate() {
        GameObject.Find("Terrain").GetComponent<StartGame>().clearSpawnPoint(spawnPoint);
        Destroy(gameObject);
    }


    // Update is called once per frame
	void Update () {

        // factor is the percentage of starttime elapsed. At 2.4 s it is 30, giving 120 points; at
        // 8.08 s it is 101, giving 49, which is clamped to 50 and ends the countdown.
        if (!finishedstart)
        {
            startcounter += Time.deltaTime;
            int factor = (int)((startcounter / starttime) * 100);
           pointsavailable= 150 - factor;
            if (pointsavailable < 50)
            {
                finishedstart = true;
                pointsavailable = 50;
            }

        }
	}

    void OnCollisionEnter(Collision collision)
    {
        //checks that its not a bullet colliding because it is positioned in the mouth of animal
        if (collision.collider.name.StartsWith("Rock2")) {
            return;
        }
        
        if (!entered)
        {
            // Removes whatever struck the animal.
            Destroy(collision.gameObject);

            GameObject instanceScore;

            instanceScore = Instantiate(prefabScore, ScoreSpawn.position, transform.rotation);
            instanceScore.transform.eulerAngles -= new Vector3(270, 180, 0);

            instanceScore.GetComponent<TextMesh>().text = pointsavailable.ToString();
            instanceScore.transform.LookAt(Camera.main.transform);

            // StartGame.addPoints also shortens the spawn interval.
            GameObject.Find("Terrain").GetComponent<StartGame>().addPoints(pointsavailable);

            GetComponent<AudioSource>().clip = hitSound;
            GetComponent<AudioSource>().Play();

            entered = true;
           

            instanceStar = Instantiate(prefabStar, collision.contacts[0].point, this.gameObject.transform.rotation);

            // The star starts at the contact point and moves 1 unit at a time toward the Player
            // until it is within 0.75 of the animal's distance. For an animal 20 away and a star
            // 20.3 away, the star stops at 14.3.
            while (Vector3.Distance(this.gameObject.transform.position, GameObject.Find("Player").transform.position) * 0.75f < Vector3.Distance(instanceStar.transform.position, GameObject.Find("Player").transform.position))
            {
                instanceStar.transform.position = Vector3.MoveTowards(instanceStar.transform.position, GameObject.Find("Player").transform.position, 1);
            }

            

            hit = true;

            // Stopping the tweens keeps a pending Down or Up callback from firing again. The
            // animal shakes for 1 s, then after 0.5 s sinks to -8 and calls Eliminate.
            iTween.Stop(gameObject);
            iTween.ShakePosition(gameObject, iTween.Hash("x", 0.4f, "z", 0.4f, "y", 0.2f, "time", 1f));
            iTween.MoveTo(gameObject, iTween.Hash("y", -8f, "time", 1.5f, "oncomplete", "Eliminate", "delay", 0.5f, "easetype", iTween.EaseType.easeInOutExpo));
            anim.SetBool("hit", true);
        }
    }
}
