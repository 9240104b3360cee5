using UnityEngine;

/// <summary>
/// The radar's best-height mark, kept in the save.
/// </summary>
public class RadarManager : MonoBehaviour {

	private float m_fBestPos;

	public void setLoadBestPos(float pos){
		m_fBestPos = pos;
	}

	public float GetBastPos(){
		return m_fBestPos;
	}
}
