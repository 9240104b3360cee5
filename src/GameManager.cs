using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// The game's state: saved progress, gold and diamonds, the shown rocket's stats and the stage
/// table.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public Transform rocket;
	public Animator animCanvas;
	public RadarManager radarManager;

	public Text textGold;
	public Text textDiamon;
	public Text textBox;

	// The shown rocket's stats and the gifts of fully upgraded rockets, as the shop last sent them.
	public double resistPer;
	public double armor;
	public double engine;
	public double wings;
	public double earnings;
	public int maxOil;
	public int booster;
	public int maxOilPlus;
	public int boosterPlus;

	private int m_iStage;
	private float m_fDay;
	private int m_iSound;
	private double m_dBestScore;
	private int m_iReview;
	private int m_iTutorial;
	private double m_dGold;
	private int m_iDiamon;

	/// <summary>
	/// One row per stage 0 to 7: the length over which objects are laid, then stage value 3 (the
	/// distance between rows of objects) and stage value 4 (the number of objects in a row).
	/// </summary>
	float[,] stageTable = new float[,] {
		{200, 10, 1},
		{300, 10, 1},
		{400, 11, 2},
		{500, 11, 2},
		{600, 12, 2},
		{700, 12, 3},
		{800, 13, 3},
		{900, 13, 3},
	};

	void Awake () {
		instance = this;
	}

	public void ChangeState(int state){
		animCanvas.SetInteger ("state", state);
	}

	public float GetMaxDistance(){
		return stageTable [m_iStage, 0];
	}

	/// <summary>
	/// The code reads stage values 3 and 4 only, which stand in columns 1 and 2.
	/// </summary>
	public float GetStageValue(int i){
		return stageTable [m_iStage, i - 2];
	}

	public void SetStage(int stage){
		m_iStage = stage;
	}

	public int GetStage(){
		return m_iStage;
	}

	public void SetDay(float day){
		m_fDay = day;
	}

	public float GetDay(){
		return m_fDay;
	}

	/// <summary>
	/// 0, a new save's value, is sound on.
	/// </summary>
	public void SetSoundOnOff(int sound){
		m_iSound = sound;
	}

	public int GetSoundOnOff(){
		return m_iSound;
	}

	public void SetBestScore(double score){
		m_dBestScore = score;
	}

	public double GetBestScore(){
		return m_dBestScore;
	}

	public void SetReviewState(int state){
		m_iReview = state;
	}

	public int GetReviewState(){
		return m_iReview;
	}

	public void SetTutorialComplete(int complete){
		m_iTutorial = complete;
	}

	public bool IsTutorialComplete(){
		return m_iTutorial == 1;
	}

	/// <summary>
	/// Adds val, negative for a cost, and shows the new balance.
	/// </summary>
	public void ChangeGold(double val){
		m_dGold += val;
		textGold.text = GetNumber (m_dGold);
	}

	public double GetCurGold(){
		return m_dGold;
	}

	public void ChangeDiamon(int val){
		m_iDiamon += val;
		textDiamon.text = GetNumber (m_iDiamon);
	}

	public int GetCurDiamon(){
		return m_iDiamon;
	}

	/// <summary>
	/// The whole number with thousands separators, the same on every machine: 1500000 gives
	/// "1,500,000".
	/// </summary>
	public string GetNumber(double val){
		return System.Math.Floor (val).ToString ("#,##0", CultureInfo.InvariantCulture);
	}

	public void ChangeResistPer(double val){
		resistPer = val;
	}

	public void ChangeArmor(double val){
		armor = val;
	}

	public void ChangeEngine(double val){
		engine = val;
	}

	public void ChangeWings(double val){
		wings = val;
	}

	public void ChangeEarnings(double val){
		earnings = val;
	}

	public void ChangeMaxOil(int val){
		maxOil = val;
	}

	public void ChangeBooster(int val){
		booster = val;
	}

	public void ChangeMaxOilPlus(int val){
		maxOilPlus = val;
	}

	public void ChangeBoosterPlus(int val){
		boosterPlus = val;
	}

	public void SetTextBox(string text){
		textBox.text = text;
		textBox.gameObject.SetActive (true);
	}
}
