/*
 * Passes OnAnimationFinish, which an animation event can call, to smanager.NextScene.
 */
using UnityEngine;

public class SWTextAnimation : MonoBehaviour {

    public ScreensManager                   smanager;

	// Use this for initialization
	void Start () {
	    
	}

    public void OnAnimationFinish()
    {
        smanager.NextScene();
    }
}
