/*
 * Provides an OnStoryClick(GameObject) handler whose body does nothing.
 */
using UnityEngine;

public class storyaction : MonoBehaviour {

	
	public void OnStoryClick(GameObject obj)
	{
	}
}
