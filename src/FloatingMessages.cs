/*
 * Shows a short-lived piece of UI text. On start it snaps to its parent's origin and records its
 * starting color. Each frame it then rises and fades, and after lifeTime seconds it destroys its
 * own object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FloatingMessages : MonoBehaviour {

	RectTransform myRectTransform;
	Text myText;

	public float speed = 100f; 
	public float lifeTime = 2f;

	Color initColor;
	float alpha = 1;

	IEnumerator Start () {
		myRectTransform = GetComponent<RectTransform>();
        myText = GetComponent<Text>();

		myRectTransform.localPosition = Vector3.zero;
        initColor = myText.color;
            	
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
	
	void Update () {
		myRectTransform.localPosition = new Vector3(myRectTransform.localPosition.x, 
			                                       myRectTransform.localPosition.y + Time.deltaTime * speed,  
			                                        myRectTransform.localPosition.z); 

		// Alpha drops by one per second of scaled time, whatever lifeTime is. With the default
		// lifeTime of 2, the text reaches zero opacity at about 1 s.
		alpha -= Time.deltaTime;

		myText.color = new Color(initColor.r, initColor.g, initColor.b, alpha);
	}
}
