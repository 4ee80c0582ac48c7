/*
 * Runs one pop-up target. It rises from y -4 to 0 over starttime seconds while its eyes glance
 * around, then loops through Down and Up via iTween oncomplete callbacks, throwing a rock on each
 * cycle. Update lowers the points on offer during the rise. The first collision pays those points
 * to StartGame on Terrain, freezes the loop, sinks the animal, and destroys its parent.
 */
using UnityEngine;
using System.Collections;

public class Animal : MonoBehaviour {

	public GameObject prefabScore, prefabStar, prefabRock;
	public GameObject paw, rockSpawn;

	/// <summary>
	/// entered makes the scoring collision run once; hit cancels a rock throw still waiting in
	/// ThrowRock.
	/// </summary>
	private bool entered, finishedstart, hit, moving;
	private float timeToWait,startcounter;
	private GameObject instanceStar,instanceRock;
	/// <summary>
	/// Points paid on hit, lowered by Update from 150 to a floor of 50.
	/// </summary>
	private int pointsavailable = 150;
	private GameObject lefteye,righteye;
	private int starttime = 8;

	private bool up = true;

	public int spawnPoint;

	public AudioClip hitSound;

	void Start() {
		lefteye = transform.FindChild("lefteye").gameObject;
		righteye = transform.FindChild("righteye").gameObject;
		transform.position = new Vector3(transform.position.x,-4,transform.position.z);
		// Its oncomplete starts the Down/Up cycle, so the first rock comes only after the full
		// rise.
		iTween.MoveTo(gameObject,iTween.Hash("y",0f,"time",starttime,"oncomplete","Down","easetype",iTween.EaseType.linear));
		// The three eye turns net zero yaw (-30, +60, -30), and their delays make them run one
		// after another.
		iTween.RotateAdd(lefteye,iTween.Hash("y",-30,"time",0.5f,"delay",2.7f,"easetype",iTween.EaseType.linear));
		iTween.RotateAdd(righteye,iTween.Hash("y",-30,"time",0.5f,"delay",2.7f,"easetype",iTween.EaseType.linear));
		
		iTween.RotateAdd(lefteye,iTween.Hash("y",60,"time",1f,"delay",3.4f,"easetype",iTween.EaseType.linear));
		iTween.RotateAdd(righteye,iTween.Hash("y",60,"time",1f,"delay",3.4f,"easetype",iTween.EaseType.linear));
		
		iTween.RotateAdd(lefteye,iTween.Hash("y",-30,"time",0.6f,"delay",4.6f,"easetype",iTween.EaseType.linear));
		iTween.RotateAdd(righteye,iTween.Hash("y",-30,"time",0.6f,"delay",4.6f,"easetype",iTween.EaseType.linear));
	}

	IEnumerator ThrowRock () {
		// During this wait a hit can set hit and cancel the throw.
		yield return new WaitForSeconds(1);
		if(!hit) {
			instanceRock = Instantiate(prefabRock,rockSpawn.transform.position,transform.rotation);
			// Otherwise the rock could strike this animal's own collider at spawn and trigger
			// OnCollisionEnter.
			Physics.IgnoreCollision(instanceRock.GetComponent<Collider>(),this.GetComponent<Collider>());
		}
	}

	void Down() {
		StartCoroutine(ThrowRock());
		iTween.MoveTo(paw,iTween.Hash("y",0.8f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(paw,iTween.Hash("x",0,"delay",0.75f,"time",0.25f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(paw,iTween.Hash("y",-2.33f,"delay",1f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(paw,iTween.Hash("x",-90,"delay",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
		timeToWait = 2;
		// The sink starts after the paw moves (delay 2) and calls Up, which calls Down again, so
		// one cycle lasts 6 s.
		iTween.MoveTo(gameObject,iTween.Hash("y",-2f,"delay",2f,"time",timeToWait,"oncomplete","Up","easetype",iTween.EaseType.linear));
	}

	void Up() {
		timeToWait = 2;
		iTween.MoveTo(gameObject,iTween.Hash("y",0f,"time",timeToWait,"oncomplete","Down","easetype",iTween.EaseType.linear));
	}

	void Eliminate() {
		GameObject.Find("Terrain").GetComponent<StartGame>().clearSpawnPoint(spawnPoint);
		Destroy(gameObject.transform.parent.gameObject);
	}

	void Update() {
		if(!finishedstart) {
			startcounter += Time.deltaTime;
			// At 2 s, factor = (2/8)*100 = 25, so 125 points. Past 8 s the value clamps to 50 and
			// stops updating.
			int factor = (int) ((startcounter/starttime) * 100);
			pointsavailable = 150 - factor;
			if(pointsavailable < 50) {
				finishedstart = true;
				pointsavailable = 50;
			}
		}
	}

	// PARTEA PENTRU ROCK HIT
	void OnCollisionEnter(Collision collision) {

		if(!entered) {
			Destroy(collision.gameObject);
			// The text is placed at the pivot height plus the full bounds height plus 4.
			GameObject score = Instantiate(prefabScore,new Vector3(transform.position.x,transform.position.y + transform.GetComponent<Renderer>().bounds.size.y + 4,transform.position.z),transform.rotation);
			score.transform.eulerAngles = score.transform.eulerAngles - new Vector3(270,180,0);
			score.GetComponent<TextMesh>().text = "" + pointsavailable;
			GameObject.Find("Terrain").GetComponent<StartGame>().addPoints(pointsavailable);
			this.GetComponent<AudioSource>().clip = hitSound;
			this.GetComponent<AudioSource>().Play();

			entered = true;
			// The star steps 1 unit at a time toward Player until it is no farther than 0.75 of
			// the parent's distance. For example, with the parent 20 away and the star 19 away, it
			// steps to 15.
			instanceStar = Instantiate(prefabStar,collision.contacts[0].point,transform.parent.gameObject.transform.rotation);
			while(Vector3.Distance(transform.parent.gameObject.transform.position,GameObject.Find("Player").transform.position)*0.75f <
			      Vector3.Distance(instanceStar.transform.position,GameObject.Find("Player").transform.position)) {
				instanceStar.transform.position = Vector3.MoveTowards(instanceStar.transform.position,GameObject.Find("Player").transform.position,1);
			}
			hit = true;

			// Stopping both tweens halts the Down/Up callbacks so they cannot interrupt the sink.
			iTween.Stop(paw);
			iTween.Stop(gameObject);
			iTween.ShakePosition(this.gameObject,iTween.Hash("x",0.4f,"z",0.4f,"y",0.2f,"time",1f));
			// Eliminate runs when the sink ends, 2 s later (0.5 delay + 1.5).
			iTween.MoveTo(gameObject,iTween.Hash("y",-4.5f,"time",1.5f,"oncomplete","Eliminate","delay",0.5f,"easetype",iTween.EaseType.easeInOutExpo));

		} 

	}

}
