/*
 * Runs the rocket shop and its save data: seven rocket kinds, each with seven part levels, plus
 * three diamond-bought items and gold and diamond exchanges. Awake fills the per-kind upgrade
 * tables and then loads PlayerPrefs into arRocket and GameManager. From then on the kind field
 * picks both the rocket on screen and the row of rocketUpgradeValue that every stat and cost
 * formula reads. Each Change* method writes one level back into arRocket, refreshes the sprites,
 * sliders and max-level UI, pushes the derived stat to GameManager and shows the next price. The
 * button handlers check funds through useGold or useDiamon, apply the change and call SaveDate,
 * which writes the same keys that LoadRocketData reads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class RocketManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so a second RocketManager waking later would replace it.
	/// </summary>
	public static RocketManager instance;

	/// <summary>
	/// Saved state of one rocket kind. Each lv field is a zero-based level from 0 to lvMax-1, and
	/// buy holds one of the ROCKET_ values. Because this is a struct, reading arRocket[i] gives a
	/// copy, so every change below edits the copy and stores it back into the list.
	/// </summary>
	struct Rocket
	{
		public int lvHull;
		public int lvArmor;
		public int lvEngine;
		public int lvWings;
		public int lvOliTank;
		public int lvEarnings;
		public int lvBoosters;
		public int buy;
	}
	
	/// <summary>
	/// Indexed by kind. ChangeKind activates only rocketSprite[kind].rocketObj, and the Change*
	/// methods set that entry's renderers.
	/// </summary>
	[SerializeField]
	public RcoketSprite[] rocketSprite;
	
	/// <summary>
	/// The one collider in use; ChangeKind copies its size and offset from rocketBoxCols[kind].
	/// </summary>
	public BoxCollider2D rocketBoxColBase;
	public BoxCollider2D[] rocketBoxCols;
	
	public GameObject[] rocketCam;
	public Transform fire;
	public SpriteRenderer sprHull;
	public SpriteRenderer sprArmor;
	public SpriteRenderer sprEngine;
	public SpriteRenderer sprWingsL;
	public SpriteRenderer sprWingsR;
	
	public Slider sliderHull;
	public Slider sliderArmor;
	public Slider sliderEngine;
	public Slider sliderWings;
	
	public Text textUpgradeOliTank;
	public Text textUpgradeEarnings;
	public Text textUpgradeBoosters;

	/// <summary>
	/// Each array holds lvMax sprites per kind, one block after another, and is indexed through
	/// getSpriteIdx.
	/// </summary>
	public Sprite[] spHull;
	public Sprite[] spArmor;
	public Sprite[] spEngine;
	public Sprite[] spWings;

	/// <summary>
	/// Indexed by SELECT_ slot. CheckMax swaps the level UI and buy button for the max label.
	/// </summary>
	public GameObject[] lvUI;
	public GameObject[] buyBtn;
	
	public GameObject[] textMax;

	public Text[] textBuyCost;

	[System.Serializable]
	public class RcoketSprite
	{
		public SpriteRenderer sprHull;
		public SpriteRenderer sprArmor;
		public SpriteRenderer sprEngine;
		public SpriteRenderer sprWingsL;
		public SpriteRenderer sprWingsR;

		public GameObject rocketObj;
	}

	/// <summary>
	/// One entry per kind, with the list index as the kind, filled by LoadRocketData.
	/// </summary>
	private List<Rocket> arRocket = new List<Rocket>(); 

	/// <summary>
	/// Offsets into one rocketUpgradeValue row, four per upgrade: base value, per-level step,
	/// first-level cost, and cost growth ratio. The Calc* methods read valKind and valKind+1, so
	/// each pair must stay adjacent.
	/// </summary>
	const int BASE_OLITANK 			= 0;
	const int BASE_OLITANK_ADD 		= 1;
	const int BASE_OLITANK_COST 	= 2;
	const int BASE_OLITANK_COST_ADD = 3;
	const int BASE_EARNINGS 		= 4;
	const int BASE_EARNINGS_ADD 	= 5;
	const int BASE_EARNINGS_COST 	= 6;
	const int BASE_EARNINGS_COST_ADD= 7;
	const int BASE_BOOSTERS 		= 8;
	const int BASE_BOOSTERS_ADD		= 9;
	const int BASE_BOOSTERS_COST 	= 10;
	const int BASE_BOOSTERS_COST_ADD= 11;
	const int BASE_ENGINE 			= 12;
	const int BASE_ENGINE_ADD 		= 13;
	const int BASE_ENGINE_COST 		= 14;
	const int BASE_ENGINE_COST_ADD 	= 15;
	const int BASE_WINGS 			= 16;
	const int BASE_WINGS_ADD 		= 17;
	const int BASE_WINGS_COST 		= 18;
	const int BASE_WINGS_COST_ADD 	= 19;
	const int BASE_ARMOR 			= 20;
	const int BASE_ARMOR_ADD 		= 21;
	const int BASE_ARMOR_COST 		= 22;
	const int BASE_ARMOR_COST_ADD 	= 23;
	const int BASE_HULL 			= 24;
	const int BASE_HULL_ADD 		= 25;
	const int BASE_HULL_COST 		= 26;
	const int BASE_HULL_COST_ADD 	= 27;
	
	/// <summary>
	/// UI slot indexes for lvUI, buyBtn, textMax and textBuyCost. Items subtract SELECT_ITEM1 to
	/// get 0..2 for the item arrays. This order differs from the BASE_ order.
	/// </summary>
	const int SELECT_HULL			= 0;
	const int SELECT_ARMOR			= 1;
	const int SELECT_WINGS			= 2;
	const int SELECT_ENGINE			= 3;
	const int SELECT_OLITANK		= 4;
	const int SELECT_EARNINGS		= 5;
	const int SELECT_BOOSTERS		= 6;
	const int SELECT_ITEM1			= 7;
	const int SELECT_ITEM2			= 8;
	const int SELECT_ITEM3			= 9;
	
	/// <summary>
	/// Ordered so that ChangeUseRocket can treat any value above ROCKET_NOT_BUY as owned.
	/// </summary>
	const int ROCKET_NOT_BUY		= 0;
	const int ROCKET_BUY			= 1;
	const int ROCKET_USE			= 2;

	/// <summary>
	/// One 28-value row per kind, added in kind order by SetBaseUpgradeValues.
	/// </summary>
	private List<double[]> rocketUpgradeValue = new List<double[]>();

	/// <summary>
	/// Gold price of each kind, indexed by kind. Kind 0 is free and starts owned.
	/// </summary>
	double[] m_dRocketCost = { 0, 15000, 500000, 7000000, 100000000, 1500000000, 30000000000 };

	/// <summary>
	/// First-level diamond price and growth ratio of the three items, used by GetItemBuyCost.
	/// </summary>
	private float[] m_fItemBuyCost = { 30, 35, 40 };
	private float[] m_fItemBuyCostAdd = { 1.1f, 1.1f, 1.1f };
	/// <summary>
	/// One-based level set by TempChangeRcoket.
	/// </summary>
	public int tempRocketLv =1;
	/// <summary>
	/// Rocket part levels run 0..lvMax-1, while item levels run 0..lvMax.
	/// </summary>
	int lvMax = 10;
	/// <summary>
	/// Index of the rocket being shown. All Change*, Calc* and shop handlers read it.
	/// </summary>
	int kind;
	int m_iItem1Lv;
	public Slider sliderItem1;

	int m_iRadarLv;
	public Slider sliderRadar;

	int m_iItem3Lv;
	public Slider sliderItem3;
	
	public Text[] textItemBuy;
	public Text[] textGoldBuy;
	public Text[] textDiamonBuy;
	public Text[] textGoldGet;
	public Text[] textDiamonGet;
	
	public GameObject[] btnBuyUse;

	/// <summary>
	/// Switches between 0 and 1 so that repeated taps on a locked rocket alternate between two
	/// messages.
	/// </summary>
	int m_iKind_MsgBuy = 0;

	public GameObject[] objBuys;
	public Button[] btnBuys;

	public Image[] imageUpMax;
	public Sprite[] sprUpMaxOn;
	public Sprite[] sprUpMaxOff;

	/// <summary>
	/// Gold packs, priced in diamonds. The gold received grows with the stage through
	/// GetGoldBuyGetVal.
	/// </summary>
	int[] m_iGoldBuyCost = { 50, 100 };
	double[] m_dGoldBuyGetBase = { 10000, 30000 };
	double[] m_dGoldBuyGetAdd = { 11, 11 };

	/// <summary>
	/// Display values only: the shown price and the diamond count of each in-app pack.
	/// </summary>
	float[] m_fDiamonBuyCost = { 0.99f, 4.99f };
	int[] m_iDiamonBuyGet = { 99, 700 };

	/// <summary>
	/// Must not exceed the number of kinds in rocketUpgradeValue, m_dRocketCost, rocketSprite,
	/// rocketBoxCols and the shop-icon arrays.
	/// </summary>
	int m_iRocketMax =7;

    /// <summary>
    /// Indexed by item-3 level 0..lvMax, so it needs lvMax+1 entries.
    /// </summary>
    float[] magnetGab = { 0, 1.3f, 2.3f, 3.3f, 4.3f, 5.3f, 6.3f, 7.3f, 8.3f, 9.3f, 10.3f };
	
	/// <summary>
	/// Indexed by item-1 level 0..lvMax, the same way as magnetGab.
	/// </summary>
	int[] laserCnt = { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 };

	/// <summary>
	/// The tables must be filled before LoadRocketData, because loading calls ChangeRocketSprite,
	/// which reads rocketUpgradeValue[kind]. The gold pack text comes after loading because it
	/// depends on the stage that loading sets.
	/// </summary>
	void Awake()
	{
		instance = this;
		SetBaseUpgradeValues ();
		LoadRocketData ();
		
		SetDimainText ();
		SetGoldBuyGetText ();
		
		TextManager.instance.LoadText ();
	}
	
	/// <summary>
	/// Clears the list first, so calling this again rebuilds the rows instead of appending to them.
	/// Row i is the table for kind i.
	/// </summary>
	void SetBaseUpgradeValues()
	{
		rocketUpgradeValue.Clear ();
		rocketUpgradeValue.Add(new double[]{5,1,60,1.7,0.1,1,65,1.8,1,1,70,1.8,3.8,0.25,55,1.7,18,0.6,50,1.6,0,2,40,1.5,0.05,0.025,45,1.6});
		rocketUpgradeValue.Add(new double[]{9,1,4000,1.6,9,10,4500,1.7,3,1,5000,1.7,5,0.25,3500,1.6,22,0.6,3000,1.6,15,2,2000,1.5,0.3,0.03,2500,1.6});
		rocketUpgradeValue.Add(new double[]{13,1,60000,1.5,25,100,65000,1.6,5,1,70000,1.6,6.5,0.25,55000,1.5,26,0.6,50000,1.5,25,2,40000,1.5,0.6,0.03,45000,1.5});
		rocketUpgradeValue.Add(new double[]{17,1,800000,1.4,50,1000,850000,1.5,6,1,900000,1.5,8,0.25,750000,1.4,30,0.6,700000,1.4,35,2,600000,1.4,0.9,0.03,650000,1.4});
		rocketUpgradeValue.Add(new double[]{21,1,10000000,1.3,80,10000,10500000,1.4,7,1,11000000,1.4,9.5,0.25,9500000,1.3,34,0.6,9000000,1.3,45,2,8000000,1.3,1.2,0.03,8500000,1.3});
		rocketUpgradeValue.Add(new double[]{25,1,300000000,1.2,120,100000,350000000,1.3,9,1,400000000,1.3,11,0.25,250000000,1.2,38,0.6,200000000,1.2,55,2,100000000,1.2,1.5,0.03,150000000,1.2});
		rocketUpgradeValue.Add(new double[]{29,1,3500000000,1.1,180,1000000,4000000000,1.2,10,1,4500000000,1.2,12.5,0.25,3000000000,1.1,42,0.6,2500000000,1.1,65,2,1500000000,1.1,1.8,0.03,2000000000,1.1});
	}
	
	/// <summary>
	/// Rebuilds arRocket from PlayerPrefs and restores GameManager's gold, diamonds, stage, sound,
	/// best score and radar position, plus the three item levels.
	/// </summary>
	void LoadRocketData()
	{
		arRocket.Clear ();
		
		GameManager.instance.SetTutorialComplete (PlayerPrefs.GetInt ("tutorial"));

		for (int i = 0; i < m_iRocketMax; i++) {
			Rocket item = new Rocket();
			item.lvHull = PlayerPrefs.GetInt("lvHull"+i,0);
			item.lvArmor = PlayerPrefs.GetInt("lvArmor"+i,0);
			item.lvEngine = PlayerPrefs.GetInt("lvEngine"+i,0);
			item.lvWings = PlayerPrefs.GetInt("lvWings"+i,0);
			item.lvOliTank = PlayerPrefs.GetInt("lvOliTank"+i,0);
			item.lvEarnings = PlayerPrefs.GetInt("lvEarnings"+i,0);
			item.lvBoosters = PlayerPrefs.GetInt("lvBoosters"+i,0);
			// On a fresh save, rocket 0 defaults to in use and every other kind to not bought.
			if(i ==0)
				item.buy = PlayerPrefs.GetInt("rocketBuy"+i,ROCKET_USE);
			else
				item.buy = PlayerPrefs.GetInt("rocketBuy"+i,ROCKET_NOT_BUY);
			arRocket.Add(item);
		}

		// Restores the last shown kind. ChangeRocketSprite then applies that rocket's levels,
		// which also pushes its stats into GameManager.
		kind = PlayerPrefs.GetInt ("rocketKind",0);
		ChangeRocketSprite (kind);

		GameManager.instance.SetDay (PlayerPrefs.GetFloat ("Day", 0f));
		// Gold and best score are stored as strings because PlayerPrefs has no double type;
		// SaveDate writes them back the same way.
		GameManager.instance.ChangeGold (double.Parse(PlayerPrefs.GetString ("gold","0")));
		GameManager.instance.ChangeDiamon (PlayerPrefs.GetInt ("diamon", 0));
		GameManager.instance.SetStage (PlayerPrefs.GetInt ("stage", 0));
		GameManager.instance.SetSoundOnOff (PlayerPrefs.GetInt ("sound"));
		GameManager.instance.SetBestScore (double.Parse(PlayerPrefs.GetString ("bestScore","0")));
		GameManager.instance.radarManager.setLoadBestPos (PlayerPrefs.GetFloat ("bestPos"));
		// These keys hold raw item levels, with item2 being the radar level. They default to 0.
		SetItem1Lv (PlayerPrefs.GetInt ("item1"));
		SetRadarLv (PlayerPrefs.GetInt ("item2"));
		SetItem3Lv (PlayerPrefs.GetInt ("item3"));
		
		GameManager.instance.SetReviewState(PlayerPrefs.GetInt ("review"));
	}

	/// <summary>
	/// Writes every value that LoadRocketData reads, under the same keys, then flushes them.
	/// </summary>
	public void SaveDate()
	{
		// PlayerPrefs has no bool type, so the tutorial flag is stored as 1 or 0.
		if(GameManager.instance.IsTutorialComplete())
		{
			PlayerPrefs.SetInt ("tutorial", 1);
		}else{
			PlayerPrefs.SetInt ("tutorial", 0);
		}

		for(int i = 0; i < m_iRocketMax; i++)
		{
			Rocket item = arRocket[i];
			PlayerPrefs.SetInt ("lvHull"+i, item.lvHull);
			PlayerPrefs.SetInt ("lvArmor"+i, item.lvArmor);
			PlayerPrefs.SetInt ("lvEngine"+i, item.lvEngine);
			PlayerPrefs.SetInt ("lvWings"+i, item.lvWings);
			PlayerPrefs.SetInt ("lvOliTank"+i, item.lvOliTank);
			PlayerPrefs.SetInt ("lvEarnings"+i, item.lvEarnings);
			PlayerPrefs.SetInt ("lvBoosters"+i, item.lvBoosters);
			PlayerPrefs.SetInt ("rocketBuy"+i, item.buy);
		}


		PlayerPrefs.SetInt("rocketKind",kind);
		PlayerPrefs.SetFloat ("Day", GameManager.instance.GetDay());
		PlayerPrefs.SetString ("gold", GameManager.instance.GetCurGold()+"");
		PlayerPrefs.SetInt ("diamon", GameManager.instance.GetCurDiamon());
		PlayerPrefs.SetInt ("stage", GameManager.instance.GetStage());
		PlayerPrefs.SetInt ("sound", GameManager.instance.GetSoundOnOff ());
		PlayerPrefs.SetString ("bestScore", GameManager.instance.GetBestScore()+"");
		PlayerPrefs.SetFloat ("bestPos", GameManager.instance.radarManager.GetBastPos ());
		PlayerPrefs.SetInt ("item1", m_iItem1Lv);
		PlayerPrefs.SetInt ("item2", m_iRadarLv);
		PlayerPrefs.SetInt ("item3", m_iItem3Lv);
		
		PlayerPrefs.SetInt ("review", GameManager.instance.GetReviewState());
		// Writes the preferences to disk right away instead of waiting for the application to
		// quit.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Maps a level to its sprite in the flat per-kind sprite arrays. For example, kind 2 at level
	/// 3 gives 2*10+3 = 23.
	/// </summary>
	int getSpriteIdx(int lv)
	{
		if(kind >= m_iRocketMax)
			return lv;
		
		return kind * lvMax + lv;
	}

	/// <summary>
	/// lv is zero-based, so the top is lv 9. slot is the UI slot, one of the SELECT_ values.
	/// </summary>
	void CheckMax(int lv, int slot)
	{
		// Only the top level, index lvMax-1 = 9, switches the slot to its max label.
		if(lv+1 == lvMax)
		{
			lvUI[slot].SetActive(false);
			buyBtn[slot].SetActive(false);
			textMax[slot].SetActive(true);
		}else
		{
			lvUI[slot].SetActive(true);
			buyBtn[slot].SetActive(true);
			textMax[slot].SetActive(false);
		}
		
	}

	/// <summary>
	/// Shows only the chosen rocket object and copies that kind's collider shape onto the base
	/// collider.
	/// </summary>
	public void ChangeKind(int setKind)
	{
		kind = setKind;
		for(int i= 0; i<rocketSprite.Length; i++)
		{
			rocketSprite[i].rocketObj.SetActive(false);
		}
		
		rocketSprite [kind].rocketObj.SetActive (true);
		rocketBoxColBase.size = rocketBoxCols [kind].size;
		rocketBoxColBase.offset = rocketBoxCols [kind].offset;
		
		// Adjusts the flame size and position for each hull. A kind outside 0..6 leaves the flame
		// as it was.
		switch (kind) {
		case 0:
			fire.localScale = Vector3.one;
			fire.localPosition = Vector3.zero;
			break;
			
		case 1:
			fire.localScale = new Vector3(1f, 1.3f, 1f);
			fire.localPosition = Vector3.zero;
			break;
			
		case 2:
			fire.localScale = new Vector3(1.3f, 1.3f, 1f);
			fire.localPosition = Vector3.zero;
			break;
			
		case 3:
			fire.localScale = new Vector3(0.7f, 1.4f, 1f);
			fire.localPosition = new Vector3(0, 0.15f, 0);
			break;
			
		case 4:
			fire.localScale = new Vector3(1.3f, 3f, 1f);
			fire.localPosition = new Vector3(0, 0.79f, 0);
			break;
			
		case 5:
			fire.localScale = new Vector3(1.3f, 1.5f, 1f);
			fire.localPosition = new Vector3(0, 0.15f, 0);
			break;
			
		case 6:
			fire.localScale = new Vector3(1.4f, 1.8f, 1f);
			fire.localPosition = new Vector3(0, 0.2f, 0);
			break;
		}
	}

	/// <summary>
	/// Looks at ownership state, not at the kind field. It returns the last index marked
	/// ROCKET_USE, or 0 if none is.
	/// </summary>
	public int GetRocketKind()
	{
		int kind = 0;
		for (int i = 0; i < m_iRocketMax; i++) {
			if(arRocket[i].buy == ROCKET_USE)
			{
				kind = i;
			}
		}
		return kind;
	}

	/// <summary>
	/// Spends gold if the player has enough, otherwise shows the not-enough-gold alarm. Returns
	/// whether the gold was spent.
	/// </summary>
	public bool useGold(double dVal)
	{
		bool isOk = false;
		// Prices below 10000 are floored through float, so 45.6 is charged as 45. Larger prices
		// are charged unrounded.
		if(dVal < 10000)
		{
			float val = (float)dVal;
			val = Mathf.Floor(val);
			dVal = val;
		}
		if(GameManager.instance.GetCurGold() >= dVal)
		{
			GameManager.instance.ChangeGold(-dVal);
			isOk = true;
		}else{
			TextManager.instance.ShowAlarm(TextManager.alarmKind.GOLD_NOT_ENOUGH);
		}
		return isOk;
	}

	/// <summary>
	/// Spends diamonds only if the balance covers val; otherwise it shows the alarm and returns
	/// false.
	/// </summary>
	public bool useDiamon(int val)
	{
		bool isOk = false;
		if(GameManager.instance.GetCurDiamon() >= val)
		{
			GameManager.instance.ChangeDiamon(-val);
			isOk= true;
		}else{
			TextManager.instance.ShowAlarm(TextManager.alarmKind.DIAMON_NOT_ENOUGH);
		}
		return isOk;
	}

	/// <summary>
	/// Applies hull level lv to the current kind: stores it, swaps the sprite, shows lv+1 on the
	/// slider, updates the max UI, sends the resistance value to GameManager and shows the price of
	/// the next level.
	/// </summary>
	public void ChangeHull(int lv)
	{
		Rocket item = arRocket[kind];
		item.lvHull = lv;
		arRocket[kind] = item;

		rocketSprite [kind].sprHull.sprite = spHull[getSpriteIdx (lv)];
		sliderHull.value = lv+1;
		
		CheckMax (lv, SELECT_HULL);

		// For kind 0 at lv 0, this is 0.05 + 1*0.025 = 0.075; at lv 9 it is 0.05 + 10*0.025 = 0.3.
		GameManager.instance.ChangeResistPer (CalcUpgradeVal(BASE_HULL, lv));
		// This is exactly the price OnClickUpgrade charges to go from lv to lv+1.
		textBuyCost [SELECT_HULL].text 	= GameManager.instance.GetNumber (CalcUpgradeGold (BASE_HULL_COST, lv));
				
	}

	/// <summary>
	/// Same steps as ChangeHull, using the armor sprite, slider, slot and table values.
	/// </summary>
	public void ChangeArmor(int lv)
	{
		Rocket item = arRocket[kind];
		item.lvArmor = lv;
		arRocket[kind] = item;

		rocketSprite [kind].sprArmor.sprite = spArmor[getSpriteIdx (lv)];
		
		sliderArmor.value = lv+1;
		
		CheckMax (lv, SELECT_ARMOR);

		GameManager.instance.ChangeArmor (CalcUpgradeVal(BASE_ARMOR, lv));
		textBuyCost [SELECT_ARMOR].text 	= GameManager.instance.GetNumber (CalcUpgradeGold (BASE_ARMOR_COST, lv));
		
	}

	/// <summary>
	/// Same steps as ChangeHull, using the engine sprite, slider, slot and table values.
	/// </summary>
	public void ChangeEngine(int lv)
	{
		Rocket item = arRocket [kind];
		item.lvEngine = lv;
		arRocket [kind] = item;

		rocketSprite [kind].sprEngine.sprite = spEngine[getSpriteIdx (lv)];
		
		sliderEngine.value = lv + 1;
		
		CheckMax (lv, SELECT_ENGINE);

		GameManager.instance.ChangeEngine (CalcUpgradeVal(BASE_ENGINE, lv));
		textBuyCost [SELECT_ENGINE].text 	= GameManager.instance.GetNumber (CalcUpgradeGold (BASE_ENGINE_COST, lv));
		
	}

	/// <summary>
	/// Same steps as ChangeHull. Both wings share the single spWings sprite for the level.
	/// </summary>
	public void ChangeWings(int lv)
	{
		Rocket item = arRocket [kind];
		item.lvWings = lv;
		arRocket [kind] = item;

		rocketSprite [kind].sprWingsL.sprite = spWings [getSpriteIdx (lv)];
		rocketSprite [kind].sprWingsR.sprite = spWings [getSpriteIdx (lv)];
		
		sliderWings.value = lv + 1;
		
		CheckMax (lv, SELECT_WINGS);

		GameManager.instance.ChangeWings (CalcUpgradeVal(BASE_WINGS, lv));
		textBuyCost [SELECT_WINGS].text 	= GameManager.instance.GetNumber (CalcUpgradeGold(BASE_WINGS_COST, lv));
		
	}
	
	/// <summary>
	/// Has no sprite or slider. The label shows the level one-based, and the max oil value is
	/// truncated to int.
	/// </summary>
	public void ChangeOliTank(int lv)
	{
		Rocket item = arRocket [kind];
		item.lvOliTank = lv;
		arRocket [kind] = item;

		textUpgradeOliTank.text = "LV." + (arRocket [kind].lvOliTank + 1);
		// For kind 0 at lv 0, this is 5 + (1*1 - 1) = 5; at lv 9 it is 5 + (10 - 1) = 14.
		int val = (int)CalcUpgradeValOB (BASE_OLITANK, lv);
				
		GameManager.instance.ChangeMaxOil (val);
		
		textBuyCost [SELECT_OLITANK].text 	= GameManager.instance.GetNumber (CalcUpgradeGold (BASE_OLITANK_COST, lv));

		CheckMax (lv, SELECT_OLITANK);	
	}
	
	/// <summary>
	/// Same pattern, driving the label, the max UI and GameManager's earnings value.
	/// </summary>
	public void ChangeEarnings(int lv)
	{
		Rocket item = arRocket [kind];
		item.lvEarnings = lv;
		arRocket [kind] = item;

		textUpgradeEarnings.text = "LV." + (arRocket [kind].lvEarnings + 1);

		CheckMax (lv, SELECT_EARNINGS);
		
		GameManager.instance.ChangeEarnings (CalcUpgradeVal(BASE_EARNINGS, lv));
		textBuyCost [SELECT_EARNINGS].text 	= GameManager.instance.GetNumber (CalcUpgradeGold (BASE_EARNINGS_COST, lv));
				
	}
	
	/// <summary>
	/// Same pattern as ChangeOliTank, using the offset formula truncated to int. Kind 0 gives 1
	/// booster at lv 0 and 10 at lv 9.
	/// </summary>
	public void ChangeBoosters(int lv)
	{
		Rocket item = arRocket [kind];
		item.lvBoosters = lv;
		arRocket [kind] = item;

		textUpgradeBoosters.text = "LV." + (arRocket [kind].lvBoosters + 1);
		int val = (int)CalcUpgradeValOB (BASE_BOOSTERS, lv);
		

		GameManager.instance.ChangeBooster (val);
		
		textBuyCost [SELECT_BOOSTERS].text 	= GameManager.instance.GetNumber(CalcUpgradeGold(BASE_BOOSTERS_COST, lv));
				
		CheckMax (lv, SELECT_BOOSTERS);		
	}

	/// <summary>
	/// A linear stat: base + (lv+1)*step, so level 0 already includes one step.
	/// </summary>
	double CalcUpgradeVal(int valKind, int lv)
	{
		double dLv = lv + 1;
		return rocketUpgradeValue[kind][valKind] + (dLv * rocketUpgradeValue [kind][valKind + 1]);
	}

	/// <summary>
	/// Like CalcUpgradeVal, but subtracts 1 inside the step term. With a step of 1, level 0 returns
	/// exactly the base.
	/// </summary>
	double CalcUpgradeValOB(int valKind, int lv)
	{
		double dLv = lv + 1;
		return rocketUpgradeValue[kind][valKind] + (dLv * rocketUpgradeValue [kind][valKind + 1] -1);
	}

	/// <summary>
	/// Sum of a geometric series, base*(r^(lv+1)-1)/(r-1). For the kind 0 hull (45 and 1.6), lv 0
	/// costs 45 and lv 1 costs 45*(2.56-1)/0.6 = 117. The ratio must not be 1, or this divides by
	/// zero.
	/// </summary>
	double CalcUpgradeGold(int valKind, int lv)
	{
		double dLv = lv + 1;
		return rocketUpgradeValue[kind][valKind] * (DoublePow (rocketUpgradeValue [kind][valKind + 1], dLv) - 1) / (rocketUpgradeValue [kind][valKind + 1] - 1);
	}

	/// <summary>
	/// Multiplies dVal by itself until the loop counter reaches powLv, so whole-number powers come
	/// out as dVal^powLv. A power of 0 is forced to 1.
	/// </summary>
	double DoublePow(double dVal, double powLv)
	{
		double dResult = dVal;
		for (int i = 1; i < powLv; i++) {
			dResult *= dVal;
		}
		if(powLv == 0)
			dResult = 1;
		return dResult;
	}

	/// <summary>
	/// Clamps lv to lvMax, switches to kind 0 and sets its four visual parts to level
	/// tempRocketLv-1. Because the Change* methods write into arRocket[0], the next SaveDate stores
	/// these levels.
	/// </summary>
	public void TempChangeRcoket(int lv)
	{
		if(lv>lvMax)
			lv = lvMax;
		tempRocketLv = lv;
		ChangeKind (0);
		ChangeHull (tempRocketLv-1);
		ChangeArmor (tempRocketLv-1);
		ChangeEngine (tempRocketLv-1);
		ChangeWings (tempRocketLv-1);	
	}

	/// <summary>
	/// Steps back with wraparound: adding m_iRocketMax-1 avoids a negative remainder, so kind 0
	/// goes to 6.
	/// </summary>
	public void ChangeRocketLeft()
	{
		kind = (kind + (m_iRocketMax-1)) % m_iRocketMax;
		ChangeRocketSprite (kind);
	}

	/// <summary>
	/// Steps forward with wraparound, so kind 6 goes to 0.
	/// </summary>
	public void ChangeRocketRight()
	{
		kind = (kind + 1) % m_iRocketMax;
		ChangeRocketSprite (kind);
	}

	Color ChangeColorAlpha(Color mColor, float a)
	{
		mColor.a = a;
		return mColor;
	}

	/// <summary>
	/// Uses btnBuys.Length for both arrays, so objBuys must be at least as long.
	/// </summary>
	void ShowBuybtn(bool isShow)
	{
		for(int i  = 0; i< btnBuys.Length; i++)
		{
			objBuys[i].SetActive(isShow);
			btnBuys[i].interactable = isShow;
		}
	}

	/// <summary>
	/// Shows rocket spKind with all of its saved levels, then sets the buy, use or locked button
	/// from its ownership state.
	/// </summary>
	public void ChangeRocketSprite(int spKind)
	{
		ShowBuybtn (true);

		Rocket item = arRocket [spKind];
		ChangeKind (spKind);

		ChangeHull (item.lvHull);
		ChangeArmor (item.lvArmor);
		ChangeEngine (item.lvEngine);
		ChangeWings (item.lvWings);
		ChangeOliTank (item.lvOliTank);
		ChangeEarnings (item.lvEarnings);
		ChangeBoosters (item.lvBoosters);



		// btnBuyUse[0] is the priced buy button, [1] the use button and [2] the locked state.
		switch (item.buy) {
		case ROCKET_NOT_BUY:
			// A rocket is locked while stage+1 < kind. At stage 2, kind 4 is locked and kind 3 can
			// be bought.
			if(GameManager.instance.GetStage() + 1 < kind)
			{
				btnBuyUse[0].SetActive(false);
				btnBuyUse[1].SetActive(false);
				btnBuyUse[2].SetActive(true);
				ShowBuybtn (false);
			}else{
				btnBuyUse[0].SetActive(true);
				btnBuyUse[1].SetActive(false);
				btnBuyUse[2].SetActive(false);
				btnBuyUse[0].transform.GetChild(0).GetComponent<Text>().text = GameManager.instance.GetNumber(m_dRocketCost[kind]);
			}
			break;
			
		case ROCKET_BUY:
			btnBuyUse[0].SetActive(false);
			btnBuyUse[1].SetActive(true);
			btnBuyUse[2].SetActive(false);

			// An owned rocket that is not in use gets a fully opaque, clickable use button.
			btnBuyUse[1].GetComponent<Image>().color = ChangeColorAlpha(btnBuyUse[1].GetComponent<Image>().color,1);
			btnBuyUse[1].transform.GetChild(0).GetComponent<Text>().color = ChangeColorAlpha(btnBuyUse[1].transform.GetChild(0).GetComponent<Text>().color, 1f);
			// The label needs at least two Outline components; both get the same alpha.
			Outline[] outlines = btnBuyUse[1].transform.GetChild(0).GetComponents<Outline>();
			outlines[0].effectColor = ChangeColorAlpha(outlines[0].effectColor, 1f);
			outlines[1].effectColor = ChangeColorAlpha(outlines[1].effectColor, 1f);
			btnBuyUse[1].GetComponent<Button>().interactable = true;
			break;
			
		// The rocket in use gets the same button at half alpha and not clickable.
		case ROCKET_USE:
			btnBuyUse[0].SetActive(false);
			btnBuyUse[1].SetActive(true);
			btnBuyUse[2].SetActive(false);

			btnBuyUse[1].GetComponent<Image>().color = ChangeColorAlpha(btnBuyUse[1].GetComponent<Image>().color,0.5f);
			btnBuyUse[1].transform.GetChild(0).GetComponent<Text>().color = ChangeColorAlpha(btnBuyUse[1].transform.GetChild(0).GetComponent<Text>().color, 0.5f);
			Outline[] outlines2 = btnBuyUse[1].transform.GetChild(0).GetComponents<Outline>();
			outlines2[0].effectColor = ChangeColorAlpha(outlines2[0].effectColor, 0.5f);
			outlines2[1].effectColor = ChangeColorAlpha(outlines2[1].effectColor, 0.5f);
			btnBuyUse[1].GetComponent<Button>().interactable = false;
			break;
		}
	}

	/// <summary>
	/// Among owned rockets, marks chKind in use and all others owned. Rockets not bought are
	/// untouched. If chKind itself is not owned, kind stays unchanged.
	/// </summary>
	public void ChangeUseRocket(int chKind)
	{
		for(int i = 0; i< m_iRocketMax; i++)
		{
			Rocket item = arRocket[i];
			if(item.buy > ROCKET_NOT_BUY)
			{
				if(i == chKind)
				{
					kind = i;	
					item.buy = ROCKET_USE;
				}else{
					item.buy = ROCKET_BUY;
				}
			}
			arRocket[i] = item;
		}
	}

	/// <summary>
	/// The seven part upgrades are refused, with system text 21, while the shown rocket is not
	/// owned.
	/// </summary>
	bool CheckBuyRocket()
	{
		bool isBuy = true;
		if (arRocket [kind].buy == ROCKET_NOT_BUY) {
			isBuy = false;
			GameManager.instance.SetTextBox(TextManager.instance.GetSystemText (21));
		}
		return isBuy;
	}

	/// <summary>
	/// Handles shop buttons by name. Any path that sets isComplete is saved and plays the buy sound
	/// at the end.
	/// </summary>
	public void OnClickUpgrade(string name)
	{
		// Ignores every tap while the help animation state is not 0.
		if (GameManager.instance.animCanvas.GetInteger ("helpState") != 0)
			return;
		bool isComplete = false;
		switch (name) {
		case "BUYROCKET":
			// Uses the same lock rule as ChangeRocketSprite.
			if(GameManager.instance.GetStage() + 1 < kind)
			{
				if(m_iKind_MsgBuy==0)
				{
					GameManager.instance.SetTextBox(TextManager.instance.GetSystemText (22));
					m_iKind_MsgBuy = 1;
				}else{
					GameManager.instance.SetTextBox(TextManager.instance.GetSystemText (23));
					m_iKind_MsgBuy=0;
				}
				return;
			}
			
			// After payment, the rocket is marked owned and then made the one in use. isComplete
			// also causes the second save and the fx_buy sound after this fx_select.
			if(useGold(m_dRocketCost[kind]))
			{
				isComplete = true;
				Rocket item = arRocket [kind];
				item.buy = ROCKET_BUY;
				arRocket [kind] = item;
				ChangeUseRocket (kind);
				ChangeRocketSprite(kind);
				SaveDate();
				SoundManager.instance.PlayEffect(SoundManager.EffectKind.fx_select);
				
				if(kind == 1)
					SocialManager.instance.UnlockAchievement(3);
			}
			break;

		case "USEROCKET":
			ChangeUseRocket (kind);
			ChangeRocketSprite (kind);
			SaveDate();
			SoundManager.instance.PlayEffect(SoundManager.EffectKind.fx_select);

			if(kind == 1)
				SocialManager.instance.UnlockAchievement(3);
			break;

		case "HULL":
			if(!CheckBuyRocket()) return;
			
			// Upgrades only below the top index 9. It charges CalcUpgradeGold at the current level
			// and then applies level+1. The other part cases follow the same steps.
			if (arRocket [kind].lvHull < lvMax -1) 
			{	
				int lv = arRocket[kind].lvHull;
				double goldVal = CalcUpgradeGold(BASE_HULL_COST, lv);
				if(useGold (goldVal))
				{
					isComplete = true;
					ChangeHull(lv+1);
					CheckUpgradMaxAlram(kind);
				}


			}
			break;

		case "ARMOR":
			if(!CheckBuyRocket()) return;
			
			if (arRocket [kind].lvArmor < lvMax -1) 
			{
				int lv = arRocket[kind].lvArmor;
				double goldVal = CalcUpgradeGold(BASE_ARMOR_COST, lv);
				if(useGold (goldVal))
				{
					isComplete = true;
					ChangeArmor(lv+1);
					CheckUpgradMaxAlram(kind);
				}
			}
			break;

		case "WINGS":
			if(!CheckBuyRocket()) return;
			
			if (arRocket [kind].lvWings < lvMax -1) 
			{
				int lv = arRocket[kind].lvWings;
				double goldVal = CalcUpgradeGold(BASE_WINGS_COST, lv);
				if(useGold (goldVal))
				{
					isComplete = true;
					ChangeWings(lv+1);
					CheckUpgradMaxAlram(kind);
				}
			}
			break;

		case "ENGINE":
			if(!CheckBuyRocket()) return;
			
			if (arRocket [kind].lvEngine < lvMax -1) 
			{
				int lv = arRocket[kind].lvEngine;
				double goldVal = CalcUpgradeGold(BASE_ENGINE_COST, lv);
				if(useGold (goldVal))
				{
					isComplete = true;
					ChangeEngine(lv+1);
					CheckUpgradMaxAlram(kind);
				}
			}
			break;

		case "OLITANK":
			if(!CheckBuyRocket()) return;
			
			if (arRocket [kind].lvOliTank < lvMax-1) 
			{
				int lv = arRocket[kind].lvOliTank;
				double goldVal = CalcUpgradeGold(BASE_OLITANK_COST, lv);
				if(useGold(goldVal))
				{
					isComplete = true;
					ChangeOliTank(lv+1);
					CheckUpgradMaxAlram(kind);
				}
			}
			break;

		case "EARNINGS":
			if(!CheckBuyRocket()) return;
			
			if (arRocket [kind].lvEarnings < lvMax -1) 
			{
				int lv = arRocket[kind].lvEarnings;
				double goldVal = CalcUpgradeGold(BASE_EARNINGS_COST, lv);
				if(useGold(goldVal))
				{
					isComplete = true;
					ChangeEarnings(lv+1);
					CheckUpgradMaxAlram(kind);
				}
			}
			break;

		case "BOOSTERS":
			if(!CheckBuyRocket()) return;
			
			if (arRocket [kind].lvBoosters < lvMax -1) 
			{
				int lv = arRocket[kind].lvBoosters;
				double goldVal = CalcUpgradeGold(BASE_BOOSTERS_COST, lv);
				if(useGold (goldVal))
				{
					isComplete = true;
					ChangeBoosters(lv+1);
					CheckUpgradMaxAlram(kind);
				}
			}
			break;

		case "ITEM1":
			// Item levels run to lvMax. The price is the float cost truncated to int; for item 1
			// at level 0 that is 30. useDiamon runs only after the level check passes.
			if(m_iItem1Lv < lvMax &&
			   useDiamon((int)(GetItemBuyCost(SELECT_ITEM1-SELECT_ITEM1))))
			{
				m_iItem1Lv++;
				if(m_iItem1Lv>lvMax)
					m_iItem1Lv = lvMax;
				SetItem1Lv(m_iItem1Lv);
				isComplete = true;
			}
			break;
		case "RADAR":
			if(m_iRadarLv < lvMax && 
			   useDiamon((int)(GetItemBuyCost(SELECT_ITEM2-SELECT_ITEM1))))
			{
				m_iRadarLv++;
				if(m_iRadarLv>lvMax)
					m_iRadarLv = lvMax;
				SetRadarLv(m_iRadarLv);
				isComplete = true;
			}
			break;
		case "ITEM3":
			if(m_iItem3Lv < lvMax && 
			   useDiamon((int)(GetItemBuyCost(SELECT_ITEM3-SELECT_ITEM1))))
			{
				m_iItem3Lv++;
				if(m_iItem3Lv>lvMax)
					m_iItem3Lv = lvMax;
				SetItem3Lv(m_iItem3Lv);
				isComplete = true;
			}
			break;

		// Browsing only changes the shown kind. Nothing is saved until a later purchase or use.
		case "ButtonL":
			ChangeRocketLeft();
			break;
		case "ButtonR":
			ChangeRocketRight();
			break;

		case "AD":
			ADMananger.instance.ShowAd(0);
			break;
		}
		// Saves after any successful purchase or upgrade, so a quit right after it does not lose
		// it.
		if (isComplete) {
			SaveDate();
			SoundManager.instance.PlayEffect (SoundManager.EffectKind.fx_buy);
		}
	}

	/// <summary>
	/// Gold packs are paid in diamonds here and saved at once.
	/// </summary>
	public void OnClickBuyGoldDiamon(string name)
	{
		bool isComplete = false;
		switch (name) {
		case "GOLD1":
			if(useDiamon(m_iGoldBuyCost[0]))
			{
				GameManager.instance.ChangeGold(GetGoldBuyGetVal(0));
				isComplete = true;
				SoundManager.instance.PlayEffect(SoundManager.EffectKind.fx_buy);
				TextManager.instance.ShowAlarm(TextManager.alarmKind.BUY_GOLD, GameManager.instance.GetNumber(GetGoldBuyGetVal(0)));
			}
			break;

		case "GOLD2":
			if(useDiamon(m_iGoldBuyCost[1]))
			{
				GameManager.instance.ChangeGold(GetGoldBuyGetVal(1));
				isComplete = true;
				SoundManager.instance.PlayEffect(SoundManager.EffectKind.fx_buy);
				TextManager.instance.ShowAlarm(TextManager.alarmKind.BUY_GOLD, GameManager.instance.GetNumber(GetGoldBuyGetVal(1)));
			}
			break;

		// Diamond packs are handed to InAppPurchaser by product ID. Nothing is credited or saved
		// in this method.
		case "DIAMON1":
			InAppPurchaser.instance.BuyProductID ("preusrocket_dia1");
			break;
			
		case "DIAMON2":
			InAppPurchaser.instance.BuyProductID ("preusrocket_dia2");
			break;
		}

		if (isComplete) {
			SaveDate();
		}
	}

	/// <summary>
	/// Item levels are raw, so the slider shows lv itself. Passing lv-1 to CheckMax makes level 10
	/// count as max; level 0 passes -1, which counts as not max.
	/// </summary>
	public void SetItem1Lv(int lv)
	{
		m_iItem1Lv = lv;
		sliderItem1.value = m_iItem1Lv;
		SetItemBuyText(SELECT_ITEM1-SELECT_ITEM1);
		CheckMax (lv - 1, SELECT_ITEM1);	
	}

	public int GetItem1Lv()
	{
		return m_iItem1Lv;
	}

	/// <summary>
	/// Same pattern as SetItem1Lv, for the radar slot.
	/// </summary>
	public void SetRadarLv(int lv)
	{
		m_iRadarLv = lv;
		sliderRadar.value = m_iRadarLv;
		SetItemBuyText(SELECT_ITEM2-SELECT_ITEM1);
		CheckMax (lv - 1, SELECT_ITEM2);
	}

	/// <summary>
	/// Direct lookup by item-1 level. At level 3 it returns 15.
	/// </summary>
	public int GetLaserCnt()
	{
		return laserCnt [m_iItem1Lv];
	}

	public int GetRadarLv()
	{
		return m_iRadarLv;
	}

	/// <summary>
	/// Same pattern as SetItem1Lv, for the third item.
	/// </summary>
	public void SetItem3Lv(int lv)
	{
		m_iItem3Lv = lv;
		sliderItem3.value = m_iItem3Lv;
		SetItemBuyText(SELECT_ITEM3-SELECT_ITEM1);
		CheckMax (lv - 1, SELECT_ITEM3);
	}

	public int GetItem3Lv()
	{
		return m_iItem3Lv;
	}

	/// <summary>
	/// Direct lookup by item-3 level. At level 2 it returns 2.3.
	/// </summary>
	public float GetMagnetGab()
	{
		return magnetGab [m_iItem3Lv];
	}

	/// <summary>
	/// Price of the next level of item idx (0..2) as a float geometric sum:
	/// 30*(1.1^(level+1)-1)/0.1. Level 0 gives 30, level 1 about 63.
	/// </summary>
	public float GetItemBuyCost(int idx)
	{
		int iLv = 0;
		switch (idx) {
			case 0:
				iLv = m_iItem1Lv+1;
				break;
			case 1:
				iLv = m_iRadarLv+1;
				break;
			case 2:
				iLv = m_iItem3Lv+1;
				break;
		}

		return m_fItemBuyCost [idx] * ( Mathf.Pow (m_fItemBuyCostAdd [idx], iLv) - 1) / (m_fItemBuyCostAdd [idx] - 1);
	}

	public void SetItemBuyText(int idx)
	{
		textItemBuy [idx].text = GameManager.instance.GetNumber(GetItemBuyCost (idx));
	}

	/// <summary>
	/// Gold paid by pack idx at the current stage. Pack 0 gives 10000*(11-1)/10 = 10000 at stage 0
	/// and 10000*(121-1)/10 = 120000 at stage 1.
	/// </summary>
	public double GetGoldBuyGetVal(int idx)
	{
		return m_dGoldBuyGetBase [idx] * ( DoublePow (m_dGoldBuyGetAdd [idx], GameManager.instance.GetStage()+1) - 1) / (m_dGoldBuyGetAdd [idx] - 1);
	}

	/// <summary>
	/// Awake calls this once after loading, so the gold amounts shown follow the stage at load
	/// time.
	/// </summary>
	public void SetGoldBuyGetText()
	{
		for (int i = 0; i < textGoldBuy.Length; i++) {
			textGoldBuy [i].text = m_iGoldBuyCost [i]+"";
			textGoldGet [i].text = GameManager.instance.GetNumber (GetGoldBuyGetVal (i));
		}
	}

	/// <summary>
	/// Loops over textDiamonBuy.Length, so the price and amount arrays need at least that many
	/// entries.
	/// </summary>
	public void SetDimainText()
	{
		for (int i = 0; i < textDiamonBuy.Length; i++) {
			textDiamonBuy[i].text = "$"+m_fDiamonBuyCost[i] + "";
			textDiamonGet [i].text = m_iDiamonBuyGet [i] + "";
		}
	}

	public int GetBuyDimaon(int idx)
	{
		return m_iDiamonBuyGet [idx];
	}

	/// <summary>
	/// True only at the top index lvMax-1, the same test CheckMax uses.
	/// </summary>
	bool isMax(int val)
	{
		bool maxLv = false;
		if (val + 1 == lvMax)
			maxLv = true;
		
		return maxLv;
	}

	/// <summary>
	/// True only when all seven parts of rocket idx are at the top level.
	/// </summary>
	bool isMaxUpgrade(int idx)
	{
		bool isMaxAll = false;
		Rocket item = arRocket [idx];
		if (isMax (item.lvHull) 
		    && isMax(item.lvArmor)
		    && isMax(item.lvEngine)
		    && isMax(item.lvWings)
		    && isMax(item.lvOliTank)
		    && isMax(item.lvEarnings)
		    && isMax(item.lvBoosters)
		    ) {
			isMaxAll = true;
		}
		
		return isMaxAll;
	}

	/// <summary>
	/// Called after each part upgrade. Once every part of rocket idx is maxed, it shows the alarm,
	/// unlocks achievement 2 for rocket 0 and refreshes the shop icons.
	/// </summary>
	public void CheckUpgradMaxAlram(int idx)
	{
		if (isMaxUpgrade (idx)) {
			TextManager.instance.ShowUpgradeMaxAlarm(idx);
			if(idx == 0)
				SocialManager.instance.UnlockAchievement(2);
			CheckUpgradeMaxShopUI();
		}
	}

	/// <summary>
	/// Needs m_iRocketMax entries in imageUpMax, sprUpMaxOn and sprUpMaxOff.
	/// </summary>
	public void CheckUpgradeMaxShopUI()
	{
		for (int i = 0; i < m_iRocketMax; i++) {
			if(isMaxUpgrade(i))
			{
				imageUpMax[i].sprite = sprUpMaxOn[i];
			}else{
				imageUpMax[i].sprite = sprUpMaxOff[i];
			}
		}
	}

	/// <summary>
	/// Recomputes the max-upgrade bonuses from scratch each time and passes the totals to
	/// GameManager.
	/// </summary>
	public void CheckUpgradeMax()
	{
		int rocketMaxCnt = 0;
		int giftOilTankPlus = 0;
		int giftBoosterPlus = 0;
		
		for (int i = 0; i < m_iRocketMax; i++) {
			if(isMaxUpgrade(i))
			{
				rocketMaxCnt += 1;
				// Kinds 0, 1 and 5 add oil capacity, kinds 2 to 4 add one booster, and kind 6 adds
				// two. If rockets 0 and 6 are maxed, the result is oil +1 and boosters +2.
				switch (i) {
				case 0:
				case 1:
				case 5:
					giftOilTankPlus += 1;
					break;
				case 2:
				case 3:
				case 4:
					giftBoosterPlus += 1;
					break;
				case 6:
					giftBoosterPlus += 2;
					break;
				}
			}
		}
		
		// Maxing every rocket adds 2 more oil, for a total of 3+2 = 5 oil and 5 boosters, and
		// unlocks achievement 4.
		if(rocketMaxCnt == m_iRocketMax)
		{
			giftOilTankPlus += 2;
			SocialManager.instance.UnlockAchievement(4);
		}
		GameManager.instance.ChangeMaxOilPlus (giftOilTankPlus);
		GameManager.instance.ChangeBoosterPlus (giftBoosterPlus);
	}

	/// <summary>
	/// Turns all rocketCam objects on or off together.
	/// </summary>
	public void ShowRocketCam(bool isShow)
	{
		for(int i = 0; i<rocketCam.Length; i++)
			rocketCam[i].SetActive(isShow);
	}
}
