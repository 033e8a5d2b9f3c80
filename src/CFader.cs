/*
 * Draws a full-screen colored overlay in OnGUI whose alpha first rises, then falls, after which
 * the object destroys itself. Callers set start, fadeDamp, alpha and fadeColor. endOfFadeOut fires
 * when alpha reaches 1, midOfFadeIn fires once at 0.75, and endOfFadeIn fires at 0.
 */
using UnityEngine;

public class CFader : MonoBehaviour {

	public delegate void FadeEvent();
	
	[HideInInspector] public bool start;
	
	[HideInInspector] public float fadeDamp;
	
	[HideInInspector] public float alpha;
	
	[HideInInspector] public Color fadeColor;
	
    [HideInInspector] public bool isFadeIn;

    protected bool isMidFadeInEvent;
	
	public event FadeEvent endOfFadeOut;
	
	public event FadeEvent endOfFadeIn;

    public event FadeEvent midOfFadeIn;


    void OnGUI()
    {
		if(!start)
			return;

		GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
		
		// A new texture is created on every OnGUI call and destroyed once drawn.
		Texture2D tex = new Texture2D(1,1);
		
		tex.SetPixel(0,0,fadeColor);
		
		tex.Apply();

		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),tex);

		Destroy(tex);
		
		if(isFadeIn)
			alpha = Mathf.Lerp(alpha, -0.1f, fadeDamp * Time.deltaTime);
		else
			alpha = Mathf.Lerp(alpha, 1.1f, fadeDamp * Time.deltaTime);
			
		if(alpha >= 1 && !isFadeIn)
		{
            isFadeIn = true;

            if (endOfFadeOut != null)
                endOfFadeOut();
		}
			
		// Because of the else, endOfFadeIn cannot fire on the same frame as midOfFadeIn.
		if( alpha <=0.75 && isFadeIn && !isMidFadeInEvent)
		{
            if(midOfFadeIn != null)
                midOfFadeIn();

            isMidFadeInEvent = true;
		}
		else if( alpha <= 0 && isFadeIn )
		{
            if (endOfFadeIn != null)
                endOfFadeIn();

            Destroy(gameObject);
		}		
		
	}
}
