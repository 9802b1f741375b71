/*
 * Removes this object when a stored BestScore above zero exists.
 */
using UnityEngine;

public class levelModeLock : MonoBehaviour {

	void Start () {
		if(PlayerPrefs.GetInt("BestScore",0)>0)
			Destroy(gameObject);
	}
}
