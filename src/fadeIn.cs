/*
 * Fades a material's alpha: starting fadeDelay seconds after Start, each FixedUpdate moves
 * alphaVal by 0.01 × fadeSpeed toward targetAlpha, clamping at it, and writes it into _Color.
 * Going from 0 to 1 at fadeSpeed 1 takes 100 fixed steps.
 */
using UnityEngine;

public class fadeIn : MonoBehaviour 
{




	
	public float alphaVal = 1f;
	public float fadeSpeed = 1f;
	private float wakeTime;
	public float fadeDelay = 5f;
	public float targetAlpha;
	
	// Use this for initialization
	void Start () 
	{
		wakeTime = Time.time;
	}
	
	void FixedUpdate () 
	{
		if (Time.time > wakeTime + fadeDelay) 
		{
			if (alphaVal < targetAlpha) 
			{
				alphaVal += 0.01f * fadeSpeed;
				if (alphaVal > targetAlpha) 
				{
					alphaVal = targetAlpha;
				}
			} 
			else if (alphaVal > targetAlpha) 
			{
				alphaVal -= 0.01f * fadeSpeed;
				if (alphaVal < targetAlpha) 
				{
					alphaVal = targetAlpha;
				}
			}
			Color temp = gameObject.GetComponent<Renderer>().material.color;
			temp.a = alphaVal;
			gameObject.GetComponent<Renderer>().material.SetColor("_Color", temp);
		}
	}
}
