/*
 * Builds a stage's field of scenery and of collectible or obstacle objects, then keeps it in step
 * with the rocket. SetObjects places background pieces and rows of objects drawn by weighted
 * chance from rndObj through GetObj. It then sorts tagged children into three lanes, records their
 * heights and sets isSetting. While isSetting is true, Update activates only objects near the
 * rocket and passes nearby gold to the magnet, and checkRadar2 points arrows at items ahead.
 * SetIsSetting(false) destroys the recorded objects and stops both.
 */
using UnityEngine;

public class CreateObjectManager : MonoBehaviour {

	public static CreateObjectManager instance;

	/// <summary>
	/// Index 0 receives every spawned object; indexes 1 to 3 are the left, middle and right lanes
	/// that tagged objects are moved into at the end of SetObjects.
	/// </summary>
	public Transform[] objectsGrp;

	public GameObject cloudPref;

	public GameObject obj_cloud_pref;
	public GameObject obj_ring;
	public GameObject objItemDiamon;

	public GameObject objItemGold;

	public GameObject objItemOli;

	public GameObject objStone1;

	public GameObject objStone2;

	public GameObject objStone3;

	public GameObject objUFO1;

	public GameObject objUFO2;

	public GameObject objUFO3;

	public GameObject shine;
	public GameObject[] nebura;

	/// <summary>
	/// Objects whose recorded height is 24 units or more above or below the rocket are deactivated;
	/// for a rocket at y 100, an object at 130 is hidden and one at 110 is shown.
	/// </summary>
	private float gabMax = 24f;//최대치
	/// <summary>
	/// World heights are cached once in SetObjects, indexed by each object's original child index;
	/// they are not refreshed if an object later moves.
	/// </summary>
	private float[] objPosY;
	private GameObject[] objs;
	private GoldManager[] goldManager;
	private float gab;
	private float rocY;
	private bool isSetting;

	/// <summary>
	/// Spawn weights in percent, with one row per stage (0 to 7) and one column per kind in
	/// GetObj's switch. Each row sums to 100, so the cumulative thresholds from getRndVal cover
	/// every roll from 0 to 99; stage 0 gives thresholds 0, 5, 20, 40, 65 and 100.
	/// </summary>
	int[,] rndObj = new int[,] { 
		                               {0, 5,15, 20 ,25, 35,	0,0,0,0,0,0},
		                               {0, 5,15, 20 ,25,  0,	35,0,0,0,0,0},
		                               {0, 5,15, 20 ,25,  0,	5,30,0,0,0,0},
		                               {0, 5,15, 15 ,25,  0,	0,5,35,0,0,0},
		                               {0, 5,15, 15 ,25,  0,	0,0,5,35,0,0},
		                               {0, 5,15, 15 ,25,  0,	0,0,0,5,35,0},
		                               {0, 5,10, 15 ,25,  0,	0,0,0,0,10,35},
		                               {0, 5,10, 10 ,25,  0,	0,0,0,5,10,35},


	                               };


	/// <summary>
	/// Holds the kind chosen by the last GetObj call that produced a new kind; SetObjects resets it
	/// to -1 at the start of each row.
	/// </summary>
	int kindRnd = -1;
	void Awake () {

		instance = this;

	}

	void Start () {
		isSetting = false;
	}

	void Update () {
		if (isSetting) {
			// Caches the rocket height, which checkRadar2 also reads.
			rocY = GameManager.instance.rocket.position.y;
			for (int i = 0; i < objPosY.Length; i++) {
				if (objs [i] == null)
					continue;
				gab = objPosY [i] - rocY;
				if (gab >= gabMax || gab <= -gabMax) {
					objs [i].SetActive (false);
				} else {
					objs [i].SetActive (true);
				}
				// With the magnet item active, gold within the magnet distance (plus 0.7 above the
				// rocket) is given the rocket through SetItem3. goldManager holds entries only for
				// Gold objects, so the null check limits the call to them, and GetItem3ON keeps it
				// from repeating.
				if (RocketManager.instance.GetItem3Lv () > 0) {
					if (objs [i].tag.Equals ("Gold") && (gab >= 0 && gab <= RocketManager.instance.GetMagnetGab () + 0.7f) || (gab <= 0 && gab >= -RocketManager.instance.GetMagnetGab ())) {
						
						if (goldManager[i] != null && !goldManager[i].GetItem3ON ()) {
							goldManager [i].SetItem3 (GameManager.instance.rocket);
						}
					}
				}
			}

		}
	}
	/// <summary>
	/// Passing false destroys every object recorded in objs and clears the array, so Update and
	/// checkRadar2 stop; Untagged children were never recorded and are left alone. Passing true
	/// does not build objs, so SetObjects must have run first.
	/// </summary>
	public void SetIsSetting(bool isSet){
		isSetting = isSet;
		if (!isSetting && objs != null && objs.Length > 0) {
			for (int i = 0; i < objs.Length; i++) {
				if (objs [i] != null) {
					Destroy (objs [i]);	
				}
			}
			objs = null;
		}

	}

	/// <summary>
	/// Returns the cumulative weight of kinds 0 through max for a stage; a stage outside 0 to 7 or
	/// a max above 11 throws IndexOutOfRangeException.
	/// </summary>
	int getRndVal(int stage,int max){

		int val = 0;
		for (int i = 0; i <= max; i++) {
			val += rndObj [stage, i];
		}


		return val;
	}

	/// <summary>
	/// Rolls 0 to 99 and picks the first kind whose cumulative threshold exceeds the roll. For
	/// stage 0, a roll of 17 fails 0 and 5 and passes 20, giving kind 2 (objItemGold). If the kind
	/// equals kindRnd, nothing is created and null is returned, so two identical kinds in a row
	/// collapse to one. Stones and UFOs are scaled up by 2, 2.5 or 3.
	/// </summary>
	public GameObject GetObj(int stage){
		GameObject obj=null;

		int rnd = Random .Range(0, 100);
		int kind = 0;

		if (rnd < getRndVal (stage, 0)) {
			kind = 0;

		} else if (rnd < getRndVal (stage, 1)) {
			kind = 1;
		} else if (rnd < getRndVal (stage, 2)) {
			kind = 2;
		} else if (rnd < getRndVal (stage,3)) {
			kind = 3;
		} else if (rnd < getRndVal (stage,4)) {
			kind = 4;
		} else if (rnd < getRndVal (stage,5)) {
			kind = 5;
		} else if (rnd < getRndVal (stage,6)) {
			kind = 6;
		} else if (rnd < getRndVal (stage,7)) {
			kind = 7;
		} else if (rnd < getRndVal (stage,8)) {
			kind = 8;
		} else if (rnd < getRndVal (stage, 9)) {
			kind = 9;
		} else if (rnd < getRndVal (stage, 10)) {
			kind = 10;
		} else if (rnd < getRndVal (stage, 11)) {
			kind = 11;
		}
		if (kindRnd != kind) {
			kindRnd = kind;

			switch (kind) {
				case 0:
					return null;

				case 1:
					obj = Instantiate (objItemDiamon, transform);
					break;
				case 2:
					obj = Instantiate (objItemGold, transform);
					break;
				case 3:
					obj = Instantiate (objItemOli, transform);
					break;
				case 4:
					obj = Instantiate (obj_ring, transform);
					break;
				case 5:
					obj = Instantiate (obj_cloud_pref, transform);
					break;
				case 6:
					obj = Instantiate (objStone1, transform);
					obj.transform.localScale *= 2f;
					break;
				case 7:
					obj = Instantiate (objStone2, transform);
					obj.transform.localScale *= 2.5f;
					break;
				case 8:
					obj = Instantiate (objStone3, transform);
					obj.transform.localScale *= 3f;
					break;
				case 9:
					obj = Instantiate (objUFO1, transform);
					obj.transform.localScale *= 2f;
					break;
				case 10:
					obj = Instantiate (objUFO2, transform);
					obj.transform.localScale *= 2.5f;
					break;
				case 11:
					obj = Instantiate (objUFO3, transform);
					obj.transform.localScale *= 3f;
					break;

			}

		}
		return obj;

	}

	/// <summary>
	/// Spawns everything for a stage up to GameManager's max distance, with each loop capped both
	/// by its counter and by the running distance. Objects are instantiated under this transform,
	/// given a local position, then reparented to objectsGrp[0]. Unity's parent setter keeps the
	/// world position, so coordinates are effectively relative to this manager.
	/// </summary>
	public void SetObjects(int stage){


		float distance = 0;
		// Stage 0 gets clouds 10 to 20 units apart at random scale; other stages get shine every 8
		// to 15 units and nebula pieces every 30 to 50.
		if (GameManager.instance.GetStage () == 0) {
			for (int j = 0; j < GameManager.instance.GetMaxDistance (); j++) {
				if (distance >= GameManager.instance.GetMaxDistance ())
					break;
				distance += Random.Range (10f, 20f);

				GameObject pObj = Instantiate (cloudPref, transform);
				pObj.transform.localScale *= Random.Range (0.5f, 1.5f);

				Vector3 targetPosi = new Vector3 (Random.Range (-10.8f, 10.8f), distance, 0);
				pObj.transform.localPosition = targetPosi;
				pObj.transform.parent = objectsGrp [0];
			}

		} else {

			for (int j = 0; j < GameManager.instance.GetMaxDistance (); j++) {
				if (distance >= GameManager.instance.GetMaxDistance ())
					break;
				distance += Random.Range (8f, 15f);
				GameObject pObj = Instantiate (shine, transform);
				Vector3 targetPosi = new Vector3 (Random.Range (-10.8f, 10.8f), distance, 0);
				pObj.transform.localPosition = targetPosi;
				pObj.transform.parent = objectsGrp [0];
			}

			distance = 0;
			for (int j = 0; j < GameManager.instance.GetMaxDistance (); j++) {
				if (distance >= GameManager.instance.GetMaxDistance ())
					break;
				distance += Random.Range (30f, 50f);
				// Random.Range with ints excludes the upper bound, so only nebura[0] and nebura[1]
				// are used and the array needs at least two entries.
				GameObject pObj = Instantiate (nebura[Random.Range(0,2)], transform);
				Vector3 targetPosi = new Vector3 (Random.Range (-10.8f, 10.8f), distance, 0);
				pObj.transform.localPosition = targetPosi;
				pObj.transform.parent = objectsGrp [0];
			}
		}
		// Object rows start at 15 and advance by stage value 3; a row is made while distance minus
		// 5 is still below the max distance.
		distance = 15;


		for (int j = 0; j < GameManager.instance.GetMaxDistance (); j++) {
			if ((distance-5) >= GameManager.instance.GetMaxDistance ())
				break;
			distance += GameManager.instance.GetStageValue (3);
			// Resetting kindRnd makes obj1 a fresh roll, so only obj2 and obj3 can be suppressed
			// as repeats.
			kindRnd = -1;
			GameObject obj1 = GetObj (stage);
			GameObject obj2 = null;
			GameObject obj3 = null;

			// Stage value 4 sets objects per row: 2 or 3 add extra rolls, and any other value
			// leaves only obj1.
			switch ((int)GameManager.instance.GetStageValue (4)) {
				case 2: 
					obj2= GetObj (stage);
					break;
				case 3: 
					obj2= GetObj (stage);
					obj3= GetObj (stage);
					break;

			}


			if (obj1 != null) {
				Vector3 targetPosi = new Vector3 (Random.Range (-10.8f, 10.8f), distance, 0);
				obj1.transform.localPosition = targetPosi;
				obj1.transform.parent = objectsGrp [0];
				// Each later object goes to the other side of the previous one. Left of -3.77
				// sends it to -3.77..10.8, right of 3.77 sends it to -10.8..3.77, and the middle
				// band picks either outer band. Because targetPosi is overwritten, obj3 is placed
				// against obj2 when obj2 exists; for example, obj1 at -8 and obj2 at 6 put obj3 in
				// -10.8..3.77.
				if (obj2 != null) {
					if (targetPosi.x < -3.77f) {
						targetPosi = new Vector3 (Random.Range (-3.77f, 10.8f), distance, 0);
						obj2.transform.localPosition = targetPosi;
						obj2.transform.parent = objectsGrp [0];
					} else if (targetPosi.x > 3.77f) {
						targetPosi = new Vector3 (Random.Range (-10.8f, 3.77f), distance, 0);
						obj2.transform.localPosition = targetPosi;
						obj2.transform.parent = objectsGrp [0];
					} else {
						int rndPosi = Random.Range (0, 2);
						if (rndPosi == 0) {
							targetPosi = new Vector3 (Random.Range (-10.8f, -3.77f), distance, 0);
							obj2.transform.localPosition = targetPosi;
							obj2.transform.parent = objectsGrp [0];
						} else {
							targetPosi = new Vector3 (Random.Range (3.77f, 10.8f), distance, 0);
							obj2.transform.localPosition = targetPosi;
							obj2.transform.parent = objectsGrp [0];
						}
					}
				}
				if (obj3 != null) {

					if (targetPosi.x < -3.77f) {
						
						targetPosi = new Vector3 (Random.Range (-3.77f, 10.8f), distance, 0);
						obj3.transform.localPosition = targetPosi;
						obj3.transform.parent = objectsGrp [0];
					} else if (targetPosi.x > 3.77f) {
						
						targetPosi = new Vector3 (Random.Range (-10.8f, 3.77f), distance, 0);
						obj3.transform.localPosition = targetPosi;
						obj3.transform.parent = objectsGrp [0];
					} else {
						
						int rndPosi = Random.Range (0, 2);
						if (rndPosi == 0) {
							targetPosi = new Vector3 (Random.Range (-10.8f, -3.77f), distance, 0);
							obj3.transform.localPosition = targetPosi;
							obj3.transform.parent = objectsGrp [0];
						} else {
							targetPosi = new Vector3 (Random.Range (3.77f, 10.8f), distance, 0);
							obj3.transform.localPosition = targetPosi;
							obj3.transform.parent = objectsGrp [0];
						}
					}
				}
			} else if (obj1 == null && obj2 != null) {
				Vector3 targetPosi = new Vector3 (Random.Range (-10.8f, 10.8f), distance, 0);
				obj2.transform.localPosition = targetPosi;
				obj2.transform.parent = objectsGrp [0];

				if (obj3 != null) {

					if (targetPosi.x < -3.77f) {

						targetPosi = new Vector3 (Random.Range (-3.77f, 10.8f), distance, 0);
						obj3.transform.localPosition = targetPosi;
						obj3.transform.parent = objectsGrp [0];
					} else if (targetPosi.x > 3.77f) {
						
						targetPosi = new Vector3 (Random.Range (-10.8f, 3.77f), distance, 0);
						obj3.transform.localPosition = targetPosi;
						obj3.transform.parent = objectsGrp [0];
					} else {
						
						int rndPosi = Random.Range (0, 2);
						if (rndPosi == 0) {
							targetPosi = new Vector3 (Random.Range (-10.8f, -3.77f), distance, 0);
							obj3.transform.localPosition = targetPosi;
							obj3.transform.parent = objectsGrp [0];
						} else {
							targetPosi = new Vector3 (Random.Range (3.77f, 10.8f), distance, 0);
							obj3.transform.localPosition = targetPosi;
							obj3.transform.parent = objectsGrp [0];
						}
					}
				}


			} else if (obj1 == null && obj2 == null && obj3 != null) {
				Vector3 targetPosi = new Vector3 (Random.Range (-10.8f, 10.8f), distance, 0);
				obj3.transform.localPosition = targetPosi;
				obj3.transform.parent = objectsGrp [0];
			}

		}
		// Every child gets an index, even when skipped, so objs and goldManager can hold null
		// slots. Later loops skip those slots.
		int count = objectsGrp [0].childCount;
		objPosY = new float[count];
		objs = new GameObject[count];
		goldManager = new GoldManager[count];
		// Walks children from the last index down because reparenting removes a child from
		// objectsGrp[0]; going upward would shift unvisited children into indexes already passed.
		for (int i = count - 1; i >= 0; i--) {
			if (objectsGrp [0].GetChild (i).tag.Equals ("Untagged")) {
				continue;
			}
			objPosY [i] = objectsGrp [0].GetChild (i).position.y;
			objs [i] = objectsGrp [0].GetChild (i).gameObject;
			if (objs [i].tag.Equals ("Gold")) {
				goldManager [i] = objs [i].GetComponent<GoldManager> ();
			} else {
				goldManager [i] = null;
			}
					
			// The lane split uses local x before reparenting: below -3.36 goes to lane 1, below
			// 3.36 to lane 2, and everything else to lane 3.
			if (objs [i].transform.localPosition.x < -3.36f) {
				objs [i].transform.parent = objectsGrp [1];
			} else if (objs [i].transform.localPosition.x < 3.36f) {
				objs [i].transform.parent = objectsGrp [2];
			} else {
				objs [i].transform.parent = objectsGrp [3];
			}
		}
		// Enables Update and checkRadar2 only after objs and objPosY are filled.
		isSetting = true;
	}

	/// <summary>
	/// Points arrow 0 at gold, arrow 1 at oil from radar level 5, and arrow 2 at diamonds from
	/// level 10. The target is the lowest-index object of that tag ahead of the rocket, within 10
	/// plus 2 per level (level 5 reaches 20), and not under a parent named Garbage. It is the first
	/// such object in array order, not necessarily the nearest. The rocket height used is rocY as
	/// of the last Update.
	/// </summary>
	public void checkRadar2(Transform[] arrows){
		if (!isSetting) {
			return;
		}
		int level = RocketManager.instance.GetRadarLv ();

		int goldIndex = -1;
		int oliIndex = -1;
		int diamonIndex = -1;
		float range=10f+(level*2);
		float gab = 0;
		for (int i = 0; i <  objs.Length; i++) {
			if (objs[i] == null)
				continue;
			if (objs [i].tag.Equals ("Gold") && !objs [i].transform.parent.name.Equals ("Garbage") && goldIndex < 0) {
				gab = objPosY [i] - rocY;
				if (gab >= 0 && range >= gab) {
					goldIndex = i;
				}
			}
			if (level >= 5) {
				if (objs [i].tag.Equals ("Oli") && !objs [i].transform.parent.name.Equals ("Garbage") && oliIndex < 0) {
					gab = objPosY [i] - rocY;
					if (gab >= 0 && range >= gab) {
						oliIndex = i;
					}
				}
			}
			if (level >= 10) {
				if (objs [i].tag.Equals ("Diamon") && !objs [i].transform.parent.name.Equals ("Garbage") && diamonIndex < 0) {
					gab = objPosY [i] - rocY;
					if (gab >= 0 && range >= gab) {
						diamonIndex = i;
					}
				}
			}
		}
		if (goldIndex < 0) {
			arrows [0].gameObject.SetActive (false);
		} else {
			arrows [0].LookAt (objs [goldIndex].transform);
			arrows [0].Rotate (90, 0, 0);
			arrows [0].gameObject.SetActive (true);
		}
		// Below level 5 only arrow 1 is hidden here; arrow 2 keeps whatever state it had.
		if (level < 5) {
			arrows [1].gameObject.SetActive (false);
		} else if (level < 10) {
			arrows [2].gameObject.SetActive (false);
			if (oliIndex < 0) {
				arrows [1].gameObject.SetActive (false);
			} else {
				arrows [1].LookAt (objs [oliIndex].transform);
				arrows [1].Rotate (90, 0, 0);
				arrows [1].gameObject.SetActive (true);
			}
		} else {
			if (oliIndex < 0) {
				arrows [1].gameObject.SetActive (false);
			} else {
				arrows [1].LookAt (objs [oliIndex].transform);
				arrows [1].Rotate (90, 0, 0);
				arrows [1].gameObject.SetActive (true);
			}

			if (diamonIndex < 0) {
				arrows [2].gameObject.SetActive (false);
			} else {
				arrows [2].LookAt (objs [diamonIndex].transform);
				arrows [2].Rotate (90, 0, 0);
				arrows [2].gameObject.SetActive (true);
			}
		}


	}

}
