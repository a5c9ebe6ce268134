/*
 * Counts effectDuration down from each enable, then stops the particle system and its children and
 * disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    /// <summary>
    /// A negative value keeps Update idle until OnEnable arms the countdown.
    /// </summary>
    private float timeLeft = -1;

    void OnEnable()
    {
        timeLeft = effectDuration;
    }

    void Update()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);

                CFX_Demo_Translate demoTranslate = gameObject.GetComponent<CFX_Demo_Translate>();
                if (demoTranslate != null)
                    demoTranslate.enabled = false;
                    
            }
        }
    }
}
