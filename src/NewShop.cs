/*
 * A component with no behaviour; its Start and Update are empty.
 */
using UnityEngine;
using Stores;
using TouchScript.Gestures;

public class NewShop : MonoBehaviour {

	private void Start () {
	}

	private void Update () {
		
	}

}
