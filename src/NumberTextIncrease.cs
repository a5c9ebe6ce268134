/*
 * Counts a Text label up from zero to a rounded total with a LeanTween value tween, padding with
 * leading zeros so the label never gets shorter than its starting width.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberTextIncrease : MonoBehaviour {

    private Text                text;
    private float               total;

	// Use this for initialization
	void Start () {
	    
	}

    /// <summary>
    /// The tween lasts total/100 seconds, so 250 counts up in 2.5 s. The label starts as length
    /// zeros.
    /// </summary>
    public void StartCountUp(float pTotal, int length = 3){
        // Text is fetched on each call, so this object needs a Text component.
        text = GetComponent<Text>();
        total = Mathf.Round(pTotal);
        string word = string.Empty;
        for (int i = 0; i < length; i++)
        {
            word += "0";
        }
        text.text = word;
        LeanTween.value(0, total, total / 100.0f).setOnUpdate((float tVal) =>{
            float val = Mathf.Round(tVal);
            string finalWord = val.ToString();
            
            // Pads to the current label width, which only grows: with length 3, value 42 shows
            // "042", and past 999 the label widens, for example to "1234".
            if (text.text.Length > finalWord.Length)
            {
                int finalWordLength = text.text.Length - finalWord.Length;
                word = string.Empty;
                for (int i = 0; i < finalWordLength; i++)
                {
                    word += "0";
                }
                word += finalWord;
                text.text = word;
            }else{
                text.text = finalWord;
            }
        });
    }
}
