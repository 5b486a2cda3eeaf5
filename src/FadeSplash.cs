using UnityEngine;


/// <summary>
/// Draws a splash texture in OnGUI, raises its alpha, waits, then lowers it again and loads
/// levelToLoad (before the fade-out or after it, by splashType).
/// </summary>
public class FadeSplash : MonoBehaviour {
	
	
	public int guiDepth;
	private Texture2D splashLogo; 
	public string levelToLoad=string.Empty;
	public float fadeSpeed=0.3f;
	public float waitTime=0.5f;
	public bool waitForInput=false;
	public bool startAutomatically=true;
	
	private float timeFadingInFinished; 
	public Texture2D iPadSplash,iPhoneSplash,iPhone5Splash;
	
	public enum SplashType {LoadNextLevelThenFadeOut, FadeOutThenLoadNextLevel};
	public SplashType splashType;
	
	private enum FadeStatus {Paused, FadeIn, FadeWaiting, FadeOut};
	private FadeStatus status=FadeStatus.FadeIn;

	
	
	// Position of the splash screen logo
	public enum LogoPositioning {Centered, Stretched};
	public LogoPositioning logoPositioning;
	
	private float alpha=0; 
	private Rect splashLogoPos=new Rect();
	private float scalFactor=1.0f;
	
	
	void Start () {
		float ratio=(float)Screen.width/(float)Screen.height;
		// Aspect ratio picks the artwork. Exactly 1.5 (960x640) uses iPhoneSplash, narrower
		// (1024x768, 1.33) uses iPadSplash, and wider (1136x640, about 1.78) uses iPhone5Splash.
		if(ratio==1.5f)
		{
			splashLogo=iPhoneSplash;
		}
		else if(ratio<1.5f)
		{
			splashLogo=iPadSplash;
		}
		else if(ratio>1.5f)
		{
			splashLogo=iPhone5Splash;
		}
		
		// Paused does nothing in Update until StartSplash sets FadeIn.
		if(startAutomatically)
		{
			status=FadeStatus.FadeIn;
		}
		else
		{
			status=FadeStatus.Paused;
		}
		oldCam=Camera.main;
		oldCamGO=Camera.main.gameObject;
		if(logoPositioning==LogoPositioning.Centered)
		{
			// The logo is scaled to full screen height. A 384-high logo on a 768-high screen gets
			// factor 2.
			scalFactor=(float)Screen.height/(float)splashLogo.height;
			widthOfset=(Screen.width-(splashLogo.width*scalFactor))/2;
			// This works out to x equal to widthOfset, which centres the logo horizontally; y
			// comes out as 0.
			splashLogoPos.x=Screen.width-splashLogo.width*scalFactor-widthOfset;
			splashLogoPos.y=Screen.height-splashLogo.height*scalFactor;
			splashLogoPos.width=splashLogo.width*scalFactor;
			splashLogoPos.height=splashLogo.height*scalFactor;
		}
		else
		{
			splashLogoPos.x=0;
			splashLogoPos.y=0;
			splashLogoPos.width=Screen.width;
			splashLogoPos.height=Screen.height;
		}
		
		if(splashType==SplashType.LoadNextLevelThenFadeOut)
		{
			// If we are loading the next level, then the screen faded 
			// must be persistent and also darken the next screen (which
			// is what we do by preserving the main camera).
			DontDestroyOnLoad(this);
			DontDestroyOnLoad(Camera.main);
		}
		
		if (Application.levelCount<=1 || levelToLoad==string.Empty)
			Debug.LogWarning("Invalid levelToLoad value.");
		
	}

	// You can start the FadeSplash screen at any time.
	// This function is public.
	public void StartSplash()
	{
		status=FadeStatus.FadeIn;
	}
	
	void Update()
	{
		switch(status)
		{
		case FadeStatus.FadeIn:
			// Alpha may pass 1 here, and OnGUI uses that to end the fade-in. At 0.3 per second
			// this takes about 3.3 seconds.
			alpha+=fadeSpeed*Time.deltaTime;
			break;
			
		case FadeStatus.FadeWaiting:
			// Without waitForInput it waits waitTime seconds after the fade-in; with it, any key
			// continues.
			if((!waitForInput && (Time.time>=(timeFadingInFinished+waitTime))) || (waitForInput && (Input.anyKey)) )
				status=FadeStatus.FadeOut;
			break;
			
		case FadeStatus.FadeOut:
			alpha-=fadeSpeed*Time.deltaTime;
			break;
		}
	}


	void OnGUI()
	{
		GUI.depth=guiDepth;
		
		if(splashLogo!=null)
		{
			// Clamp keeps the drawn colour in 0..1 while alpha itself overshoots.
			GUI.color=new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01(alpha));
			
			GUI.DrawTexture(splashLogoPos,splashLogo);
			if(alpha>1)
			{
				status=FadeStatus.FadeWaiting;
				timeFadingInFinished=Time.time;
				alpha=1f;
				
				// If we load the next level here, while the splash screen
				// is waiting (with its logo picture showing) then we know
				// that we cannot fade back to the splashed screen and we must 
				// fade to the next level that we just loaded (this screen itself
				// will fade into that screen)
				if(splashType==SplashType.LoadNextLevelThenFadeOut)
				{
					// The preserved camera is pushed far below, so cameras in the loaded level
					// draw over it.
					oldCam.depth=-1000;
					loadingNextLevel=true;
					// If possible, we will load the next screen here and the
					// visuals of this splash screen will fade onto it.
					if (Application.levelCount>=1 && levelToLoad!=string.Empty)
						Application.LoadLevel(levelToLoad);
				}
				
			}
			else if(alpha<0.0f)
			{
				if(splashType==SplashType.FadeOutThenLoadNextLevel)
				{
					if (Application.levelCount>=1 && levelToLoad!=string.Empty)
						Application.LoadLevel(levelToLoad);
				}
				else
				{
					Destroy(oldCamGO);
					Destroy(this);	
				}
			}
		}
	}
	
	private bool loadingNextLevel=false;
	private Camera oldCam;
	private GameObject oldCamGO;
	private float widthOfset;
	/// <summary>
	/// After a load started during fade-in, the kept camera's AudioListener and GUILayer are
	/// removed, so the new scene's own are not duplicated.
	/// </summary>
	void OnLevelWasLoaded(int lvlIdx)
	{
		if(loadingNextLevel)
		{
			Destroy(oldCam.GetComponent<AudioListener>());
			Destroy(oldCam.GetComponent<GUILayer>());
		}
	}
	
}
