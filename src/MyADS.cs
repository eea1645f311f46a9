/*
 * Downloads each image in wwwIcon in turn and shows it on the Image with the same index, so sprite
 * must be at least as long as wwwIcon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyADS : MonoBehaviour {
	
	public string[] wwwIcon;
	public Image[] sprite;
	
	int _currentDay;
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine(LoadImageUrl());
		
		
	}
	
	IEnumerator LoadImageUrl(){

		for(int i =0; i< wwwIcon.Length; i++){
		using(WWW www = new WWW(wwwIcon[i])){
		
		yield return www;
		
		// A failed download leaves its slot as it is.
		if(!string.IsNullOrEmpty(www.error)) continue;
		
		// The rect takes the texture's lower-left 512 by 512 pixels; the pivot is at 10% of width
		// and height.
		sprite[i].sprite = Sprite.Create(www.texture,new Rect(0,0, 512, 512),new Vector2(0.1f, 0.1f));
		sprite[i].color = Color.white;
		sprite[i].gameObject.GetComponent<Animator>().Play("ImageMoreGames");
			
			
		}
		}
		
	}

	public void OpenUrl(string _url){
		
		// Opens the given address with the platform's default handler.
		Application.OpenURL(_url);
	}
	
	
}
