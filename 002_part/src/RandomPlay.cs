/*
 * Starts each animation clip at a random time within its length, then plays.
 */
using UnityEngine;

public class RandomPlay : MonoBehaviour {

	void Start () {
		foreach (AnimationState state in animation)
		{
  			state.time = ((int)(Random.value*100)) % state.length;
		}
		animation.Play();
	}
	
}
