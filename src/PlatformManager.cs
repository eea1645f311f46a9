/*
 * Fills one platform with pickups and enemies at spawn points held under its first child. Awake
 * drops the points onto the platform surface once. GameManager calls ClearObject and then
 * InitializeObject every time it places the platform, so items from the last pass are destroyed
 * before new ones spawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformManager : MonoBehaviour {

	public GameObject Coin,CoinPack,Enemy;
	public GameObject[] Bonus;

	Transform points;

	GameManager gManager;

	List<GameObject> AllObject = new List<GameObject>();

	void Awake(){

		Initialize();

		PointsCurrentPos();

	}

	void Initialize(){

		gManager = FindObjectOfType<GameManager>();

		points = transform.GetChild(0);

	}

	void PointsCurrentPos(){

		for(int c=0; c < points.childCount; c++){

			// Drops each spawn point to 1 unit above the surface hit below it, but only when that
			// surface is this platform, matched by name. A point with nothing below it stays.
			RaycastHit2D _hit = Physics2D.Raycast(points.GetChild(c).position,Vector2.down);

			if(_hit.collider != null && _hit.collider.gameObject.name.Equals(gameObject.name)){

				points.GetChild(c).position = new Vector2(_hit.point.x,_hit.point.y + 1f);
			}
		}

	}

	public void InitializeObject(){
		

		for(int c=0; c < points.childCount; c++){
			// Int overload, 0 to 49: 0–44 coin (90%), 45 enemy (2%), 46 random bonus (2%), 47–49
			// coin pack (6%). Every point gets exactly one item.
			int RandomItem = Random.Range(0,50);

			if(RandomItem<45){
				// Items are parented to the point at local zero, so they move with the platform.
				GameObject _Coin = Instantiate(Coin,points.GetChild(c));
				_Coin.transform.localPosition = Vector2.zero;
				AllObject.Add(_Coin);
			}else if(RandomItem == 45){
				GameObject _Enemy = Instantiate(Enemy,points.GetChild(c));
				_Enemy.transform.localPosition = Vector2.zero;
				AllObject.Add(_Enemy);
			}else if(RandomItem == 46){
				GameObject _Bonus = Instantiate(Bonus[Random.Range(0,Bonus.Length)],points.GetChild(c));
				_Bonus.transform.localPosition = Vector2.zero;
				AllObject.Add(_Bonus);
			}else if(RandomItem>46 && RandomItem <= 49){
				GameObject _CoinPack = Instantiate(CoinPack,points.GetChild(c));
				_CoinPack.transform.localPosition = Vector2.zero;
				AllObject.Add(_CoinPack);
				
			}

		}
		
	}

	public void ClearObject(){
		for(int c=0; c < AllObject.Count; c++){
			// Items already destroyed elsewhere compare equal to null and are skipped.
			if(AllObject[c] != null){
				Destroy(AllObject[c]);
			}
		}
		AllObject.Clear();
	}
}
