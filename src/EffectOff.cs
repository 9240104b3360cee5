/*
 * Deactivates the GameObject carrying this component whenever Off is called.
 */
using UnityEngine;

public class EffectOff : MonoBehaviour {

	public void Off(){
		this.gameObject.SetActive (false);
	}
}
