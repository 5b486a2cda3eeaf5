using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using System.Collections;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Social share manager: shows the share menu and posts messages to Facebook, Twitter or mail.
	/// </summary>
	public abstract class _SocialShare : MonoBehaviour 
	{
		#region -------- Variables ---------
		/// <summary>The twitter key.</summary>
		public string TwitterKey;
		/// <summary>The twitter secret.</summary>
		public string TwitterSecret;
		private Vector3 hideLocation;
		private bool isShown;
		private string lastLayer;
		private static string messageLink;
		private static string messageText;
		private static string messageIconLink;
		private static string messageLinkText = "Go Karts";
		private GameObject background;
		private float backYSize;
		private float hideY;   
		private Camera guiCam;
		private Vector3 showLocation;
		private float showY;
		public static bool isShareOn;
		public GameObject FBTint;
		public GameObject TweetTint;
		public BoxCollider FBBut;
		public BoxCollider TweetBut;
		public GameObject ShareObject;
		private bool isTwitter;
		private bool isPostOn; 
		private bool isShareClicked;                  
		#endregion
		
		#region -------- Events ---------
		/// <summary>
		/// Awake is called when the script instance is being loaded.
		/// </summary>
		void Awake()
		{
	        // Lets other scripts open or drive the share menu by posting a SocialEvent
	        // notification.
	        NotificationCentre.AddObserver(this,"SocialEvent"); // Register notification for change the layer for game play
		}
		
	    void OnEnable()
		{
			// Every handler added here is removed in OnDisable, so a disabled menu never reacts to
			// composer or Twitter results.
			FacebookManager.facebookComposerCompletedEvent += ComposerCompletedFB;	
			TwitterManager.tweetSheetCompletedEvent += ComposerCompletedTweeter;
			
			TwitterManager.loginSucceededEvent += loginSucceeded;
			TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
			TwitterManager.requestDidFailEvent += requestDidFailEvent;
		}
		
			
		/// <summary>
		/// This function is called when the behaviour becomes disabled or inactive.
		/// </summary>
	    void OnDisable()
		{
			FacebookManager.facebookComposerCompletedEvent -= ComposerCompletedFB;	
			TwitterManager.tweetSheetCompletedEvent -= ComposerCompletedTweeter;
			
			// Remove event handlers
			TwitterManager.loginSucceededEvent -= loginSucceeded;
			TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
			TwitterManager.requestDidFailEvent -= requestDidFailEvent;
		}
		
		/// <summary>
		/// Call when color composure is over.
		/// </summary>
		void ComposerCompletedFB( bool isSuccess )
		{
			// Only a post started from this menu counts, so unrelated composer results raise no
			// alert and record no share event.
			if(isPostOn && isSuccess && GameEngine.IsInternetConnection())
			{
				EtceteraAndroid.showAlert( "Go Karts", "Message successfully posted","OK");
				Hashtable param = new Hashtable();
				param.Add("Shared", "Facebook");
				FuseAPI.RegisterEvent("ShareData", param);	
			}
			// Cleared on success and on failure, so each result is handled at most once per post.
			isPostOn=false;
		}
		
		void ComposerCompletedTweeter( bool isSuccess )
		{
			if(isPostOn && isSuccess)
			{
				EtceteraAndroid.showAlert( "Go Karts", "Message successfully posted","OK");
				Hashtable param = new Hashtable();
				param.Add("Shared", "Twitter");
				FuseAPI.RegisterEvent("ShareData", param);	
			}
			
			isPostOn=false;
		}
		
		void requestDidFinishEvent( object result )
		{
			if( result != null )
			{
				Prime31.Utils.logObject( result );
				EtceteraAndroid.showAlert( "Go Karts", "Message successfully posted","OK");
			}
		}
		
		void loginSucceeded( string username )
		{
			Debug.Log( "Twitter Login Suceed" );
			// Called after the login dialog succeeds; the tweet is posted only if this menu asked
			// for the login.
			PostTwitter();
		}
		
		void requestDidFailEvent( string error )
		{
			Debug.Log( "Twitter requestDidFailEvent: " + error );
		}
		
		void PostTwitter()
		{
			// tweet message if user is login to twitter
			if(isTwitter)
			{
				Debug.Log( "Successfully logged in to twitter" );
				if(!string.IsNullOrEmpty(messageLink))
				{
					TwitterAndroid.postStatusUpdate(messageText + ", " + messageLink);
				}
				else
				{
					TwitterAndroid.postStatusUpdate(messageText);
				}
			}
			// Cleared even when no tweet was sent, so a later login does not post an old message.
			isTwitter=false;
		}
		
		void sessionOpenedEvent()
		{
			Debug.Log( "Successfully logged in to Facebook" );
		}
		
		/// <summary>
		/// Start is called just before any of the Update methods is called the first time.
		/// </summary>
		void Start()
		{
			// disable both share tint and enable facebook and tweeter button
			FBTint.SetActive(false);
			TweetTint.SetActive(false);
			TweetBut.enabled=true;
			FBBut.enabled=true;
			
			// Taps are raycast through this camera, so a camera tagged "Sharecam" must exist when
			// Start runs.
			guiCam = GameObject.FindWithTag("Sharecam").camera;
			if(!string.IsNullOrEmpty(TwitterKey) && !string.IsNullOrEmpty(TwitterSecret))
				TwitterAndroid.init(TwitterKey , TwitterSecret);
		}
		
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{
			// Input is read only while the menu is open, so taps during play never hit share
			// buttons.
			if(!isShareOn) return;
			
			Ray ray = guiCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;   
			if(Input.GetMouseButtonUp(0) && Physics.Raycast (ray,out hit))
			{
				// The tag of the tapped collider picks the action, so button tags must match the
				// case names below (any letter case).
				StartCoroutine(SocialEvent (hit.collider.tag));
			}
			
			// when menu is shown then set game status in Social mode.
			if(isShown)
				GameEngine.CurrentLayer = "Social";
		}    
		#endregion
		
		#region  -------- User Method -----------
		/// <summary>
		/// set simple message for sharing in various social media
		/// </summary>
		public void Share(string message)
		{
			Share(message, string.Empty,string.Empty,string.Empty );
		}
		
		/// <summary>
		/// set message and url for sharing in various social media
		/// </summary>
		public void Share(string message, string link)
		{
			// Uses the fixed text "App URL" for the link and "iconLink" as the icon; Share then
			// replaces the icon with a fixed URL.
			Share(message,link,"App URL","iconLink" );
		}
		
		/// <summary>
		/// set message for sharing in various social media
		/// </summary>
		public void Share(string message, string link, string linkText, string iconLink)
		{
			messageText = message;
			messageLink = link;
			messageLinkText = linkText;
			
			// The iconLink argument is ignored; every share uses this icon URL.
			messageIconLink = "http://goo.gl/yvJZHw"; // url for Go Karts icon
			messageText = message;
			messageLink = link;
			StartCoroutine(SocialEvent("open"));
		}
		#endregion
		
		#region ------ Invoke Functions -------
		/// <summary>
		/// Fired SocialEvent event is called this function to process events based parameter
		/// </summary>
		private IEnumerator SocialEvent ( string event_Name )
		{
			// Lower-cased so that tags or names in any letter case reach the same case.
			string eventName = event_Name.ToLower();        
					
			switch(eventName)
			{
				case "open":
					isShareOn=true;
					// set last set to go back at back button 
					lastLayer = GameEngine.CurrentLayer;
					isShown = true;
					GameEngine.PauseGame();
					// ignoretimescale keeps the slide moving while the game is paused just above.
					iTween.MoveTo(ShareObject,iTween.Hash("Name","SocialMove","ignoretimescale",true,"y",0,"time",1f));  
					NotificationCentre.PostNotification(new Notification(this, "DisableButtons"));
					break;

			
				case "facebook":
					if(GameEngine.IsInternetConnection())
					{
					#region --- Facebook ---
					var parameters = new Dictionary<string,object>();
					
					parameters.Add( "link", messageLink );
					parameters.Add( "name", messageLinkText );
					parameters.Add( "picture", messageIconLink );
					parameters.Add( "caption", messageText);
					
					FacebookAndroid.showFacebookShareDialog (parameters);
					// Set only after the dialog opens, so ComposerCompletedFB reacts only to posts
					// from this menu.
					isPostOn=true;
					#endregion
					}
					else{
						EtceteraAndroid.showAlert( messageLinkText, "Internet connection not available" ,"OK");
					}
					break;
					
			
				case "twitter":
					if(GameEngine.IsInternetConnection())
					{
						if(TwitterAndroid.isLoggedIn())
							TwitterAndroid.postStatusUpdate( string.IsNullOrEmpty(messageLink) ? messageText : messageText + ", " + messageLink );
						else
						{
							TwitterAndroid.showLoginDialog();
							// Tells the login handler to post once the login succeeds.
							isTwitter =true;
						}
						isPostOn=true;
					}
					else{
						EtceteraAndroid.showAlert( messageLinkText, "Internet connection not available" ,"OK");
					}
				break;
				
			
				case "mail":
				if(GameEngine.IsInternetConnection())
				{
					// The message and link go into the body as HTML with a line break between
					// them.
					EtceteraAndroid.showEmailComposer("", messageLinkText ,messageText + "<br/>url : "+ messageLink, true );
				}
				else{
					EtceteraAndroid.showAlert( messageLinkText, "Internet connection not available" ,"OK");
				}
				break;
				
			
				case "back":
					GameEngine.UnPauseGame();  
					iTween.MoveTo(ShareObject,iTween.Hash("Name","SocialMove","ignoretimescale",true,"y",-150f,"isLocal",true,"time",.3f));
					// Waits for the 0.3 s slide-out to end before the menu counts as hidden and
					// buttons come back.
					yield return StartCoroutine(GameEngine.Wait(0.3f));
					isShown = false;
					// Restored after the wait, because Update sets the layer to "Social" for as
					// long as isShown is true.
					GameEngine.CurrentLayer = lastLayer;
					isShareOn = false; 
					isPostOn=false;
					isShareClicked = false;
					NotificationCentre.PostNotification(new Notification(this, "EnableButtons"));
				break;
			}
		}
		#endregion
	}
}  
