using UnityEngine;

public class Player : MonoBehaviour {
	GUITexture button;
	GUITexture buttonback;
	GameObject shootbutton;
	StartGame game;
	Animator anim;
	public GameObject prefabBullet;

	public AudioClip shootSound;
	GameObject instanceBullet;
	GameObject bulletSpawn;

	int currentID;
	bool hasbullet;

	// Use this for initialization
	void Start () {
		button = GameObject.Find ("button").GetComponent<GUITexture>();
		buttonback = GameObject.Find ("buttonback").GetComponent<GUITexture>();
		float size = Screen.height*0.25f;
		// Square button, a quarter of screen height. At 1920x1080, size is 270, giving an inset at
		// x 622.5, y -405.
		button.pixelInset =  new Rect (Screen.width/2-size*1.25f, -( Screen.height/2-size*0.5f), size, size);
		buttonback.pixelInset =  new Rect (Screen.width/2-size*1.25f, -( Screen.height/2-size*0.5f), size, size);
		game = GameObject.Find ("Terrain").GetComponent<StartGame> ();
		anim = GetComponent<Animator> ();
		bulletSpawn = GameObject.Find("BulletSpawn");
		shootbutton = GameObject.Find ("shootbutton");
		//gyro oldugunda shootbuttonu gizliyorum
		if(game.getGyro())
			shootbutton.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		//Animasyonda state degistiginde shooting bool degeri false ediliyor
		if(anim.GetBool("Shoot")){
			// Shoot is cleared the frame after it is set, so it acts as a one-shot trigger for the
			// animator.
			anim.SetBool("Shoot",false);

		}
		//Animator'dan siddetine gore bazi parametrelerde degisklikler yapmak istedigimdel otomatik olarak state degistirebiliyorum
		// ve state degistirerek user'a feedback verebiliyorum. visual user feedback.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot")){
			buttonback.color = new Color(buttonback.color.r,buttonback.color.g, buttonback.color.b, 0.1f);
			// Clearing this while the throw plays makes Idle spawn a fresh projectile.
			hasbullet = false;

		}
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")){
			buttonback.color = new Color(buttonback.color.r,buttonback.color.g, buttonback.color.b, 1f);
			bool shootornot = false;
			if(game.getGyro()){
				shootornot =  Input.GetMouseButtonDown(0);
			}else{
				if(shootbutton.activeInHierarchy){
					foreach (Touch touch in Input.touches)
					{
						if (touch.phase == TouchPhase.Ended && button.HitTest( touch.position ) ){
							shootornot = true;
						}
					}
				}

			}
			// No throw without a held rock, or while time is stopped, such as when paused.
			if (shootornot && hasbullet && Time.timeScale!=0f){
				anim.SetBool("Shoot", true);
				
				GetComponent<AudioSource>().PlayOneShot(shootSound);
				instanceBullet.GetComponent<Rock>().setReleased();

			}else if(!hasbullet){
				instanceBullet = Instantiate(prefabBullet, bulletSpawn.transform.position,transform.rotation);
				instanceBullet.transform.parent = null;
				hasbullet = true;
			}
			if(!shootornot && hasbullet){
				// The held projectile follows the spawn point every frame until it is thrown.
				instanceBullet.transform.position = bulletSpawn.transform.position;
				instanceBullet.transform.rotation = bulletSpawn.transform.rotation;
			}
		}

	}
}
