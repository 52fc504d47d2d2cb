using UnityEngine;

/// <summary>
/// Holds only an unused volume field and an empty Start; it has no behaviour.
/// </summary>
public class InteractiveGrass : MonoBehaviour {

	float vol;
	// Use this for initialization
	void Start () {
	}
}
