/*
 * Builds GET request URLs for account and device calls, sends them through ServiceResult.GetData
 * and turns the returned key-value set into an integer status. Start must run first: it fills the
 * static URL templates from BasicServiceURL and ServiceKey, and every static method formats one of
 * those templates, so calls made earlier format an empty template. Each method URL-escapes its
 * arguments, writes the URL into the shared getURL, reads "code" or "message" from the result,
 * clears getURL and returns -1 when neither gives a number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JsonServiceParser;
using UnityEngine;
using IxlaVel.Gaming.Engine;
using Prime31;

namespace IxlaVel.Gaming.Engine.GoKart
{
	public abstract class _WebServiceManagerBase : MonoBehaviour
	{
        #region STATIC_STRING
        /// <summary>
        /// Templates are static so the static request methods can read them; because Start assigns
        /// them, the last instance to start decides the base URL and key.
        /// </summary>
        private static string curPlatform = string.Empty;
        private static string userExists = string.Empty;
        private static string userVerification = string.Empty;
        private static string resendVerificationLink = string.Empty;
        private static string userLogin = string.Empty;
        private static string userRegistration = string.Empty;
        private static string userUpdateProfile = string.Empty;
        private static string userForgetPassword = string.Empty;
        private static string userChangePassword = string.Empty;
        private static string userDeviceDetail = string.Empty;
        /// <summary>
        /// Holds the URL of the request in progress; every method overwrites it and resets it to
        /// empty before returning.
        /// </summary>
        private static string getURL = string.Empty;
		#endregion

        /// <summary>
        /// BasicServiceURL is followed directly by "?Key=", so it is expected to carry no query
        /// string of its own.
        /// </summary>
        public string BasicServiceURL = string.Empty;
        public string ServiceKey = string.Empty;

        void Start()
        {            
            // Placeholder {0} is always the action name given by the calling method; later indices
            // follow each template's own order, which the Format calls below must match.
            userExists = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";            
            userVerification = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";            
            resendVerificationLink = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";            
            userLogin = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}";
            userRegistration = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}&Firstname={3}&Lastname={4}&ProfileType={5}";
            userUpdateProfile = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Firstname={2}&Lastname={3}&UserID={4}";
            userForgetPassword = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";
            userChangePassword = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Current={2}&New={3}&UserID={4}";
            userDeviceDetail = BasicServiceURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Language={2}&Country={3}&UDID={4}&Platform={5}&GameID={6}&MacAddress={7}&IP={8}";
            // Fixed value; RegisterDevice escapes it and sends it as the Platform parameter.
            curPlatform = "Android";
        }

		#region METHOD( s ) FOR WEB-SERVICE
		
        /// <summary>
        /// Returns the parsed "code" value, or -1 when the response has no "code" key; a "code"
        /// that is not an integer makes int.Parse throw.
        /// </summary>
        public static int IsUserExists ( string eMail )
		{
			int result = -1;
            eMail = WWW.EscapeURL(eMail);            
            getURL = string.Format(userExists, "check_user", eMail);
            Debug.Log("URL: " + getURL);
            IDictionary<string, string> dicResultSet = ServiceResult.GetData(getURL);
            if (dicResultSet.ContainsKey ("code")) {                
                result = int.Parse (dicResultSet ["code"]);
            }
            Debug.Log("asuhdgvajshvjadvuvcwdvchsvcvcvcwvcvwvcghsdvbcjsdcsdcj ----- " + result);
            getURL = string.Empty;
			return result;
		}

        /// <summary>
        /// Checks "code" first, then "message"; a message containing "time" is skipped and leaves
        /// -1, and any other message must parse as an integer. The whole response is handed back
        /// through result whatever the outcome, so callers can read further fields.
        /// </summary>
        public static int IsUserVerified(string eMail, ref IDictionary<string, string> result)
		{
			int r = -1;
			eMail = WWW.EscapeURL (eMail);
            getURL = string.Format(userVerification, "user_verification", eMail);			
			IDictionary<string, string> dicResultSet = ServiceResult.GetData (getURL);			
			if (dicResultSet.ContainsKey ("code")) {				
				r = int.Parse (dicResultSet ["code"]);
			} else if(dicResultSet.ContainsKey ("message")){
                if (!dicResultSet["message"].Contains("time"))
                    r = int.Parse(dicResultSet["message"]);
            }
            result = dicResultSet;
            getURL = string.Empty;
			return r;
        }

        /// <summary>
        /// Same code-then-message parsing as IsUserVerified, but the response itself is not handed
        /// back.
        /// </summary>
        public static int ResendVerification(string eMail)
        {
            int r = -1;
            eMail = WWW.EscapeURL(eMail);
            getURL = string.Format(resendVerificationLink, "resend_verifcation", eMail);
            IDictionary<string, string> dicResultSet = ServiceResult.GetData(getURL);
            if (dicResultSet.ContainsKey("code"))
            {
                r = int.Parse(dicResultSet["code"]);
            }
            else if (dicResultSet.ContainsKey("message"))
            {
                if (!dicResultSet["message"].Contains("time"))
                    r = int.Parse(dicResultSet["message"]);
            }
            getURL = string.Empty;
            return r;
        }

        /// <summary>
        /// result is assigned before parsing, so the caller gets the raw response even on failure.
        /// A "code" key wins; otherwise a "UserID" key is reported as 100; with neither the result
        /// is -1.
        /// </summary>
        public static int LoginUser(string eMail, string password, ref IDictionary<string, string> result)
		{
			int r = -1;
			eMail = WWW.EscapeURL (eMail);
			// Only the output of Encryption.PHPMd5Sum goes into the URL, not the typed password;
			// CreateProfile and ChangePassword do the same.
			password = Encryption.PHPMd5Sum (password);
            getURL = string.Format(userLogin, "authentication", eMail, password);
			IDictionary<string, string> dicResultSet = ServiceResult.GetData (getURL);
            result = dicResultSet;			
			if (dicResultSet.ContainsKey ("code")) {				
				r = int.Parse (dicResultSet ["code"]);
			} else if(dicResultSet.ContainsKey("UserID")){
                r = 100;
            }
            getURL = string.Empty;
			return r;
		}
		
		/// <summary>
		/// Unlike the verification calls, this and the following methods check "message" before
		/// "code": if both are present the message wins, and a message containing "time" yields -1
		/// even when a code exists.
		/// </summary>
		public static int CreateProfile( string firstName, string lastName, string eMail, string password, string profileType)
		{			
			int r = -1;
			firstName = WWW.EscapeURL (firstName);
			lastName = WWW.EscapeURL (lastName);
			eMail = WWW.EscapeURL (eMail);
			password = Encryption.PHPMd5Sum (password);
			profileType = WWW.EscapeURL (profileType);
            // Arguments follow the template order (email, password digest, first name, last name,
            // profile type), not this method's parameter order.
            getURL = string.Format(userRegistration, "registration", eMail, password, firstName, lastName, profileType);
			IDictionary<string, string> dicResultSet = ServiceResult.GetData (getURL);
            
			if (dicResultSet.ContainsKey ("message")) {
                if (!dicResultSet["message"].Contains("time"))
                    r = int.Parse(dicResultSet["message"]);
            } else if(dicResultSet.ContainsKey("code")){
                r = int.Parse(dicResultSet["code"]);
            }
            getURL = string.Empty;
			return r;			
		}
        
		/// <summary>
		/// All four fields are escaped, so names with spaces or ampersands stay inside their own
		/// parameter.
		/// </summary>
		public static int UpdateProfile( string firstName, string lastName, string eMail, string userID)
		{
			int r = -1;
			firstName = WWW.EscapeURL (firstName);
			lastName = WWW.EscapeURL (lastName);
			eMail = WWW.EscapeURL (eMail);
			userID = WWW.EscapeURL (userID);
            getURL = string.Format(userUpdateProfile, "profile_update", eMail, firstName, lastName, userID);
            Debug.Log("URL: " + getURL);
			IDictionary<string, string> dicResultSet = ServiceResult.GetData (getURL);
			if (dicResultSet.ContainsKey ("message")) {
                if (!dicResultSet["message"].Contains("time"))
                    r = int.Parse(dicResultSet["message"]);
            } else if(dicResultSet.ContainsKey("code")){
                r = int.Parse(dicResultSet["code"]);
            }
            getURL = string.Empty;
			return r;
		}

		public static int ForgetPassword( string eMail)
		{
			int r = -1;
			eMail = WWW.EscapeURL (eMail);
            getURL = string.Format(userForgetPassword, "forgot_password", eMail);
            Debug.Log("URL: " + getURL);
			IDictionary<string, string> dicResultSet = ServiceResult.GetData (getURL);
			if (dicResultSet.ContainsKey ("message")) {
                if (!dicResultSet["message"].Contains("time"))
                    r = int.Parse(dicResultSet["message"]);
            } else if(dicResultSet.ContainsKey("code")){
                r = int.Parse(dicResultSet["code"]);
            }
            getURL = string.Empty;
			return r;
		}
		
		/// <summary>
		/// Both passwords pass through Encryption.PHPMd5Sum, so neither typed password appears in
		/// the URL; userID fills template index 4.
		/// </summary>
		public static int ChangePassword( string eMail, string oldPassword, string newPassword, string userID)
		{
            int r = -1;
			eMail = WWW.EscapeURL (eMail);
			oldPassword = Encryption.PHPMd5Sum (oldPassword);
			newPassword = Encryption.PHPMd5Sum (newPassword);
			userID = WWW.EscapeURL (userID);
            getURL = string.Format(userChangePassword, "change_password", eMail, oldPassword, newPassword, userID);
			IDictionary<string, string> dicResultSet = ServiceResult.GetData (getURL);
			if (dicResultSet.ContainsKey ("message")) {
                if (!dicResultSet["message"].Contains("time"))
                    r = int.Parse(dicResultSet["message"]);
            } else if(dicResultSet.ContainsKey("code")){
                r = int.Parse(dicResultSet["code"]);
            }
            getURL = string.Empty;
			return r;
		}
		
		/// <summary>
		/// Parameters arrive as email, gameID, uniqueID, mac, ip, country, language but are
		/// formatted as email, language, country, uniqueID, platform, gameID, mac, ip to match
		/// template indices 1 to 8. Platform comes from curPlatform, which is empty until Start has
		/// run.
		/// </summary>
		public static int RegisterDevice( string email, string gameID, 
								  string uniqueID, string mac, string ip, string country, string language)
		{
			int r = -1;			
			string platform = WWW.EscapeURL (curPlatform);
			email = WWW.EscapeURL (email);
			gameID = WWW.EscapeURL (gameID);
			uniqueID = WWW.EscapeURL (uniqueID);
			mac = WWW.EscapeURL (mac);
			ip = WWW.EscapeURL (ip);
			country = WWW.EscapeURL (country);
			language = WWW.EscapeURL (language);
            getURL = string.Format(userDeviceDetail, "device_details", email, language, country, uniqueID, platform, gameID, mac, ip);
			IDictionary<string, string> dicResultSet = ServiceResult.GetData (getURL);
            Debug.Log("URL: " + getURL);
			if (dicResultSet.ContainsKey ("message")) {
                if (!dicResultSet["message"].Contains("time"))
                    r = int.Parse(dicResultSet["message"]);
            } else if(dicResultSet.ContainsKey("code")){
                r = int.Parse(dicResultSet["code"]);
            }
            getURL = string.Empty;
			return r;
		}
		
		/// <summary>
		/// Requests the given full URL as is, without key or action. Key "ip" returns the "query"
		/// field and key "country" the "country" field; any other key, or a missing field, returns
		/// an empty string.
		/// </summary>
		public static string IPAddressFromURL( string url, string key)
		{
			IDictionary<string, string> dicResultSet;			
			string rValue = string.Empty;
			dicResultSet = ServiceResult.GetData (url, 30000);			
			if(key == "ip")
			{
				if (dicResultSet.ContainsKey("query")) {
					rValue = dicResultSet["query"];
				}
			}
			else if(key == "country")
			{
				if (dicResultSet.ContainsKey("country")) {
					rValue = dicResultSet["country"];
				}
			}
			Utils.logObject(dicResultSet);
			return rValue;
		}
		#endregion
	}	
}
