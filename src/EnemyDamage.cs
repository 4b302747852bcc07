/*
 * Flashes this object's SpriteRenderer white and fades it out over a given number of steps; two
 * setters give full or zero alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDamage : MonoBehaviour
{
    public void DamageAnimation(int animationFlame)
    {
        StartCoroutine(DamageAnimationCoroutine(animationFlame));
    }

    public IEnumerator DamageAnimationCoroutine(int animationFlame)
    {
        float maxAlpha = 0.7f;

        this.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, maxAlpha);

        // Example: animationFlame = 10 gives a step of 0.07, so the loop writes 0.7, 0.63 … 0.07,
        // yielding a WaitForFrame(1) between writes, and then sets alpha to 0.
        float alphaPerFlame = maxAlpha / animationFlame;
        for(int i = 0; i < animationFlame; i++)
        {
            this.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, maxAlpha - (alphaPerFlame * i));
            yield return new WaitForFrame(1);
        }

        this.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }
    public void AlphaZero()
    {
        this.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    public void Alpha255()
    {
        this.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }
}
