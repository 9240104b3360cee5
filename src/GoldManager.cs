using UnityEngine;

/// <summary>
/// A gold pickup. Once the magnet has caught it, it flies toward the target every frame.
/// </summary>
public class GoldManager : MonoBehaviour {

	public float speed = 10f;
	private Transform m_target;

	void Update () {
		if (m_target != null)
			transform.position = Vector3.MoveTowards (transform.position, m_target.position, speed * Time.deltaTime);
	}

	public void SetItem3(Transform target){
		m_target = target;
	}

	public bool GetItem3ON(){
		return m_target != null;
	}
}
