/*
 * Fires the Animator trigger SpikeIn when SpikeIn is called.
 */
using UnityEngine;

public class SpikeTrigger : MonoBehaviour {

    public Animator anim;

	public void SpikeIn () {
        anim.SetTrigger("SpikeIn");
	}
	
}
