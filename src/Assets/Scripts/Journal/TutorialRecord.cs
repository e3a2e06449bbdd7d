/*
 * Collects the active child tutorial content markers when the object wakes.
 */
using UnityEngine;

public class TutorialRecord : MonoBehaviour
{
	private TutorialContentMarker[] tutorialContentList;

	private void Awake(){
		tutorialContentList = GetComponentsInChildren<TutorialContentMarker> ();

	}
}
