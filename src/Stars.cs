/*
 * Fades in three star images and schedules one star sound for each of three further tweens, timed
 * to each tween's end plus the third tween's delay; tween order follows the child hierarchy.
 */
using UnityEngine;
using System.Collections;

public class Stars : MonoBehaviour {
    public void PlayStars()
    {
        GetComponentsInChildren<TweenAlpha>()[0].PlayForward();
        GetComponentsInChildren<TweenAlpha>()[1].PlayForward();
        GetComponentsInChildren<TweenAlpha>()[2].PlayForward();
        // With tween 2 delay 0.5, tween 3 delay 0.2 and duration 0.4, the first sound plays 1.1
        // seconds after the call; at least six TweenAlpha children are needed.
        StartCoroutine(Sound(GetComponentsInChildren<TweenAlpha>()[2].delay + GetComponentsInChildren<TweenAlpha>()[3].delay + GetComponentsInChildren<TweenAlpha>()[3].duration));
        StartCoroutine(Sound(GetComponentsInChildren<TweenAlpha>()[2].delay + GetComponentsInChildren<TweenAlpha>()[4].delay + GetComponentsInChildren<TweenAlpha>()[4].duration));
        StartCoroutine(Sound(GetComponentsInChildren<TweenAlpha>()[2].delay + GetComponentsInChildren<TweenAlpha>()[5].delay + GetComponentsInChildren<TweenAlpha>()[5].duration));
    }
    IEnumerator Sound(float delayTime)
    {      
        yield return new WaitForSeconds(delayTime);
        SoundsManager.Instance.Star();
    }
    void Start () {
	
	}
	void Update () {
	
	}
}
