/*
 * Menu animal that rises from y -8 to -1 over 4 s. It sets the Animator's look flag for half a
 * second, first at 4.5 s and then every 10.5 s, because Look restarts itself.
 */
using UnityEngine;
using System.Collections;

public class MenuAnimal : MonoBehaviour {

	Animator anim;

	void Start () {
		anim = GetComponent<Animator>();
		transform.position = new Vector3(transform.position.x,-8,transform.position.z);
		iTween.MoveTo(gameObject,iTween.Hash("y",-1f,"time",4,"oncomplete","Down","easetype",iTween.EaseType.linear));

		StartCoroutine(Look());

	}

	IEnumerator Look() {
		yield return new WaitForSeconds(4.5f);
		anim.SetBool("look",true);
		yield return new WaitForSeconds(0.5f);
		anim.SetBool("look",false);
		yield return new WaitForSeconds(5);
		StartCoroutine(Look());
	}


	void Update () {

	}
}
