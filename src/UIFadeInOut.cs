/*
 * Fades UI in or out by tweening the alpha of every MaskableGraphic in a transform's subtree with
 * LeanTween. The one-argument overloads start from this object's transform, cached in Awake, and
 * the two-argument ones recurse through the children.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFadeInOut : MonoBehaviour {

    private Transform                   t;

	// Use this for initialization
	void Awake () {
        t = transform;
	}

    public void FadeOut(float time){
        FadeOut(time, t);
    }
    public void FadeOut(float time, Transform tr){
        // An inactive object and its whole subtree are skipped and keep their current alpha.
        if (tr.gameObject.activeSelf)
        {
            MaskableGraphic image = tr.GetComponent<MaskableGraphic>();
            if (image != null)
            {
                FadeObject(image, 1.0f, 0.0f, time);
            }
            for (int i = 0; i < tr.childCount; i++)
            {
                FadeOut(time, tr.GetChild(i));
            }
        }
    }
    public void FadeIn(float time){
        FadeIn(time, t);
    }
    public void FadeIn(float time, Transform tr){
        if (tr.gameObject.activeSelf)
        {
            MaskableGraphic image = tr.GetComponent<MaskableGraphic>();
            if (image != null)
            {
                FadeObject(image, 0.0f, 1.0f, time);
            }
            for (int i = 0; i < tr.childCount; i++)
            {
                FadeIn(time, tr.GetChild(i));
            }
        }
    }

    private void FadeObject(MaskableGraphic mg, float init, float end, float time){
        // Each update copies the current color and replaces only its alpha, so RGB changes made
        // during the fade are kept.
        LeanTween.value(init, end, time).setOnUpdate((float val) =>{
            Color color = mg.color;
            color.a = val;
            mg.color = color;
        });
    }
}
