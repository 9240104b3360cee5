/*
 * Drives the ending animation through a step counter shared by NextStep and TouchEnding; touches
 * act only at steps 1 and 5, and step 7 calls ChangeState(1).
 */
using UnityEngine;

public class EndingManager : MonoBehaviour {

	public Animator animEnding;
	private int m_iStep;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void NextStep(){


		m_iStep++;
		if (m_iStep == 3) {
			m_iStep++;
			animEnding.SetInteger ("state", 2);
		} else if (m_iStep == 7) {
			GameManager.instance.ChangeState (1);
		}
	}

	public void TouchEnding(){
		if (m_iStep == 1) {
			m_iStep++;
			animEnding.SetInteger ("state", 1);
		} else if (m_iStep == 5) {
			m_iStep++;
			animEnding.SetInteger ("state", 3);
		}

	}

}
