/*
 * Reacts to trigger contacts by changing static counters on gamePlay according to the other
 * collider's tag. Pickups are moved 100 units back along z rather than destroyed, and some are
 * retagged "used".
 */
using UnityEngine;

[System.Serializable]
public class carcollide : MonoBehaviour
{
	public carcollide ()
	{
	}

	// Use this for initialization
	public virtual void Start ()
	{
	}

	// Update is called once per frame
	public virtual void Update ()
	{
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Gold") {
			gamePlay.goldCollected++;
			// While is2xEnabled is above zero, each gold adds 2 instead of 1.
			if (gamePlay.is2xEnabled > 0) {
				gamePlay.goldCollected++;
			}
			Vector3 pos = other.gameObject.transform.position;
			pos.z = pos.z - 100;
			other.gameObject.transform.position = pos;
		} else {
			if (other.gameObject.tag == "enemyCar") {
				gamePlay.hitRemains--;
				// The "used" tag matches no branch, so later contacts with this car are ignored.
				other.gameObject.tag = "used";
			} else {
				if (other.gameObject.tag == "heart") {
					gamePlay.hitRemains++;
					other.gameObject.tag = "used";
					Vector3 pos = other.gameObject.transform.position;
					pos.z = pos.z - 100;
					other.gameObject.transform.position = pos;
				} else if (other.gameObject.tag == "magnet" || other.gameObject.tag == "magnet1") {
					// This assigns rather than adds, so another magnet resets the count to 710
					// instead of extending it.
					gamePlay.myMagnetCount = 710;
					other.gameObject.tag = "used";
					Vector3 pos = other.gameObject.transform.position;
					pos.z = pos.z - 100;
					other.gameObject.transform.position = pos;
				} else if (other.gameObject.tag == "2x") {
					gamePlay.is2xEnabled = 1500;
					Vector3 pos = other.gameObject.transform.position;
					pos.z = pos.z - 100;
					other.gameObject.transform.position = pos;
				}
			}
		}
	}

	public virtual void Main ()
	{
	}
}
