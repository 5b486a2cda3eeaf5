/// <summary>
/// Runs a tap-to-edit form whose text fields are TextMesh labels: five sign-up fields (first name,
/// last name, email, password, retype password) and two sign-in fields (email, password). On each
/// press, Update casts a ray from ProfileCam and closes whatever field was being edited, putting
/// back its placeholder text and the idle material. If the hit collider's name matches a field,
/// that field opens the shared TouchScreenKeyboard. While the keyboard is open, the active field
/// copies the keyboard text every frame, clips it to a length limit, adds a blinking cursor and
/// masks passwords. When the keyboard reports done, the final text goes into the public static
/// strings. While a field is active, the object's local Y eases toward a per-field target, and it
/// eases back to zero afterward.
/// </summary>
public class CreateProfile : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Holds one asterisk per typed character of whichever password field is active. It is rebuilt
    /// every frame, and on the next tap it redraws that field without the cursor before being
    /// cleared.
    /// </summary>
    string passwordMask = string.Empty;
    /// <summary>
    /// Static values typed into the fields, readable from other classes. EMailID is written by both
    /// email fields and Password by both the sign-up and sign-in password fields, so whichever
    /// field was edited last wins.
    /// </summary>
    public static string FirstName = string.Empty;
    public static string LastName = string.Empty;
    public static string EMailID = string.Empty;
    public static string Password = string.Empty;
    public static string RetypePassword = string.Empty;
    /// <summary>
    /// While true, Update eases the local Y toward camYOffset; while false, it eases Y back toward
    /// 0.
    /// </summary>
    public static bool IsMoveScreen = false;
    public UnityEngine.Camera ProfileCam;
    public UnityEngine.TextMesh FirstNameSU;
    public UnityEngine.TextMesh LastNameSU;
    public UnityEngine.TextMesh EMailIDSU;
    public UnityEngine.TextMesh PasswordSU;
    public UnityEngine.TextMesh RetypePasswordSU;
    public UnityEngine.TextMesh EMailIDLI;
    public UnityEngine.TextMesh PasswordLI;
    /// <summary>
    /// FontMat[0] is put on a field when it shows its placeholder, and FontMat[1] while it is being
    /// edited or holds typed text, so the array needs at least two entries.
    /// </summary>
    public UnityEngine.Material[] FontMat;
    UnityEngine.Ray ray;
    UnityEngine.RaycastHit hit;
    /// <summary>
    /// The keyboard opened by the most recent field tap. It stays null until the first tap; the
    /// field flags are all false until then, so the &amp;&amp; checks never read it, and the last
    /// check in Update tests for null itself.
    /// </summary>
    public static UnityEngine.TouchScreenKeyboard keyboard;
    /// <summary>
    /// These flags mark the field being edited. Each tap clears all seven before the switch sets
    /// one, so at most one is true.
    /// </summary>
    bool isFirstNameSU = false;
    bool isLastNameSU = false;
    bool isEMailIDSU = false;
    bool isPasswordSU = false;
    bool isRetypePasswordSU = false;
    bool isEMailIDLI = false;
    bool isPasswordLI = false;
    /// <summary>
    /// Time of the last cursor blink flip. Each field tap resets it so the blink starts a fresh
    /// phase.
    /// </summary>
    System.DateTime lastCursorToggle;
    bool isCursor = false;
    /// <summary>
    /// Target local Y for the active field, set in the switch below.
    /// </summary>
    float camYOffset;

    private void Start()
    {

        // Asks the platform keyboard to hide its own input line, since the text is shown in the
        // TextMesh fields instead.
        UnityEngine.TouchScreenKeyboard.hideInput = true;
    }

    void Update()
    {
        // While _PGS.IsUIAccess is false, nothing below runs, including the easing and the cursor
        // blink.
        if (!IxlaVel.Gaming.Engine._PGS.IsUIAccess)
        {
            return;
        }
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            ray = ProfileCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
            // The ray reaches 100 units; colliders beyond that don't count as hits.
            if (UnityEngine.Physics.Raycast(ray, out hit, 100))
            {
                // Any hit, even on a collider that isn't a field, closes the current field in the
                // steps below. Only a name listed in the switch opens a new field.
                string strBtnName = hit.collider.name;
                // Closing a password field: if the mask is empty, nothing was typed, so the
                // eight-asterisk placeholder and the idle material come back. Otherwise the mask
                // is redrawn without the cursor char that may be on it. Example: typed "abc" shows
                // "***" and then the mask is cleared.
                if (isPasswordSU)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        PasswordSU.gameObject.renderer.material = FontMat[0];
                        PasswordSU.text = "********";
                    }
                    else
                    {
                        PasswordSU.text = passwordMask;
                    }
                    passwordMask = string.Empty;
                }
                if (isRetypePasswordSU)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        RetypePasswordSU.gameObject.renderer.material = FontMat[0];
                        RetypePasswordSU.text = "********";
                    }
                    else
                    {
                        RetypePasswordSU.text = passwordMask;
                    }
                    passwordMask = string.Empty;
                }
                if (isPasswordLI)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        PasswordLI.gameObject.renderer.material = FontMat[0];
                        PasswordLI.text = "********";
                    }
                    else
                    {
                        PasswordLI.text = passwordMask;
                    }
                    passwordMask = string.Empty;
                }

				// Trim strips the cursor char from both ends of each non-password field, because
				// it may be showing. An empty result means nothing was typed, so the placeholder
				// comes back. These four run on every tap, whichever field was active.
				FirstNameSU.text = FirstNameSU.text.Trim(new char[]{ IxlaVel.Gaming.Engine._PGS.Cursor});
				if (string.IsNullOrEmpty(FirstNameSU.text))
				{
					FirstNameSU.gameObject.renderer.material = FontMat[0];
					FirstNameSU.text = "FIRST NAME";
				}
				LastNameSU.text = LastNameSU.text.Trim(new char[]{ IxlaVel.Gaming.Engine._PGS.Cursor});
				if (string.IsNullOrEmpty(LastNameSU.text))
				{
					LastNameSU.gameObject.renderer.material = FontMat[0];
					LastNameSU.text = "LAST NAME";
				}
				EMailIDLI.text = EMailIDLI.text.Trim(new char[]{ IxlaVel.Gaming.Engine._PGS.Cursor});
				if (string.IsNullOrEmpty(EMailIDLI.text))
				{
					EMailIDLI.gameObject.renderer.material = FontMat[0];
					EMailIDLI.text = "VALID EMAIL ID";
				}
				EMailIDSU.text = EMailIDSU.text.Trim(new char[]{ IxlaVel.Gaming.Engine._PGS.Cursor});
				if (string.IsNullOrEmpty(EMailIDSU.text))
				{
					EMailIDSU.gameObject.renderer.material = FontMat[0];
					EMailIDSU.text = "VALID EMAIL ID";
				}

                // Clearing all seven flags here is what keeps at most one field active after the
                // switch.
                isFirstNameSU = false;
                isLastNameSU = false;
                isEMailIDSU = false;
                isPasswordSU = false;
                isRetypePasswordSU = false;
                isPasswordLI = false;
                isEMailIDLI = false;

                // Collider names select the field to open. An unmatched name leaves every flag
                // false.
                switch (strBtnName)
                {
                    case "BGFName":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        lastCursorToggle = System.DateTime.UtcNow;
                        isFirstNameSU = true;
                        // The keyboard opens empty and its text is then set. A field still showing
                        // its placeholder starts from empty so the placeholder isn't edited;
                        // otherwise editing continues from the shown text.
                        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, UnityEngine.TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        if (FirstNameSU.text == "FIRST NAME")
                        {
                            keyboard.text = FirstName = string.Empty;
                        }
                        else
                        {
                            keyboard.text = FirstName = FirstNameSU.text;
                        }
                        FirstNameSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        // Each field has its own camera target. Name fields and the sign-in email
                        // use CamYKeyboard, the sign-up email subtracts CamYOffsetKeyboard, the
                        // sign-up passwords also subtract CamYOffsetKeyboardIPhone5, and the
                        // sign-in password subtracts only CamYOffsetKeyboard.
                        camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard;
                        break;
                    case "BGLName":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        lastCursorToggle = System.DateTime.UtcNow;
                        isLastNameSU = true;
                        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, UnityEngine.TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        if (LastNameSU.text == "LAST NAME")
                        {
                            keyboard.text = LastName = string.Empty;
                        }
                        else
                        {
                            keyboard.text = LastName = LastNameSU.text;
                        }
                        LastNameSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard;
                        break;
                    case "BGEMail":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        lastCursorToggle = System.DateTime.UtcNow;
                        isEMailIDSU = true;
                        // Email fields open the email keyboard layout with secure entry off.
                        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, UnityEngine.TouchScreenKeyboardType.EmailAddress, false, false, false, false);
                        if (EMailIDSU.text == "VALID EMAIL ID")
                        {
                            keyboard.text = EMailID = string.Empty;
                        }
                        else
                        {
                            keyboard.text = EMailID = EMailIDSU.text;
                        }
                        EMailIDSU.gameObject.renderer.material = FontMat[1];
                        camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboard;
                        IsMoveScreen = true;
                        break;
                    case "BGPassword":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        lastCursorToggle = System.DateTime.UtcNow;
                        isPasswordSU = true;
                        // Password fields open with secure entry on (the fifth argument). They
                        // start from an empty keyboard and a blank field, so the earlier value is
                        // not reloaded and typing replaces it.
                        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, UnityEngine.TouchScreenKeyboardType.EmailAddress,
                                                                             false, false, true, false);
                        PasswordSU.text = string.Empty;
                        PasswordSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboardIPhone5;
                        break;
                    case "BGRetypePassword":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        lastCursorToggle = System.DateTime.UtcNow;
                        isRetypePasswordSU = true;
                        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, UnityEngine.TouchScreenKeyboardType.EmailAddress,
                                                                                false, false, true, false);
                        RetypePasswordSU.text = string.Empty;
                        RetypePasswordSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true; camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboardIPhone5;
                        break;
                    // The sign-in email reloads from its own label but writes the same EMailID as
                    // the sign-up email.
                    case "BGEMailLI":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        lastCursorToggle = System.DateTime.UtcNow;
                        isEMailIDLI = true;
                        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, UnityEngine.TouchScreenKeyboardType.EmailAddress, false, false, false, false);
                        if (EMailIDLI.text == "VALID EMAIL ID")
                        {
                            keyboard.text = EMailID = string.Empty;
                        }
                        else
                        {
                            keyboard.text = EMailID = EMailIDLI.text;
                        }
                        EMailIDLI.gameObject.renderer.material = FontMat[1];
                        camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard;
                        IsMoveScreen = true;
                        break;
                    case "BGPasswordLI":
                        IxlaVel.Gaming.Engine._SFXController.AudioPlaySFX(IxlaVel.Gaming.Engine._PGS.TouchClipNo);
                        lastCursorToggle = System.DateTime.UtcNow;
                        isPasswordLI = true;
                        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, UnityEngine.TouchScreenKeyboardType.EmailAddress,
                                                                                false, false, true, false);
                        PasswordLI.text = string.Empty;
                        PasswordLI.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        camYOffset = IxlaVel.Gaming.Engine._PGS.CamYKeyboard - IxlaVel.Gaming.Engine._PGS.CamYOffsetKeyboard;
                        break;
                }
            }
        }
        // Lerp with 0.2 covers a fifth of the remaining gap each frame, so the speed follows the
        // frame rate. Example: from 0 toward -100, Y goes -20, -36, -48.8 and so on.
        if (IsMoveScreen)
        {
            transform.localPosition = new UnityEngine.Vector3(transform.localPosition.x,
                                                      UnityEngine.Mathf.Lerp(transform.localPosition.y, camYOffset, 0.2f),
                                                       transform.localPosition.z);
        }
        else if (!IsMoveScreen)
        {
            // Y is only written while it is not exactly 0.
            if (transform.localPosition.y != 0)
            {
                transform.localPosition = new UnityEngine.Vector3(transform.localPosition.x,
                                                      UnityEngine.Mathf.Lerp(transform.localPosition.y, 0.0f, 0.2f),
                                                       transform.localPosition.z);
            }
        }
        // The cursor flag flips every CURSOR_SPEED seconds, even when no field is active.
        if (lastCursorToggle.AddSeconds(IxlaVel.Gaming.Engine._PGS.CURSOR_SPEED) < System.DateTime.UtcNow)
        {
            isCursor = !isCursor;
            lastCursorToggle = System.DateTime.UtcNow;
        }
        #region Signup Textbox of First Name
        // Runs every frame while this field's keyboard is open. The text is clipped to 18
        // characters and written back to keyboard.text, so the keyboard itself can't hold more; a
        // 20-character entry keeps its first 18. The text is then copied to the static and redrawn
        // with or without the cursor.
        if (isFirstNameSU && keyboard.active)
        {
            FirstNameSU.alignment = UnityEngine.TextAlignment.Left;
            FirstNameSU.anchor = UnityEngine.TextAnchor.MiddleLeft;
            if (keyboard.text.Length > 18)
            {
                keyboard.text = keyboard.text.Substring(0, 18);
            }
            FirstNameSU.renderer.material = FontMat[1];
            FirstName = keyboard.text;
            if (!isCursor)
            {
                FirstNameSU.text = FirstName;
            }
            else
            {
                FirstNameSU.text = FirstName + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        // On done, the final text goes into the field and the static, and editing stops so the
        // screen eases back. Empty text puts the placeholder and the idle material back.
        if (isFirstNameSU && keyboard.done)
        {
			string typedText = keyboard.text;
            FirstNameSU.text = typedText;
			FirstName = typedText;
            isFirstNameSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                FirstNameSU.text = "FIRST NAME";
                FirstNameSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                FirstNameSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion

        #region Signup Textbox of Last Name
        // Same flow as the first name, also clipped to 18 characters.
        if (isLastNameSU && keyboard.active)
        {
            LastNameSU.alignment = UnityEngine.TextAlignment.Left;
            LastNameSU.anchor = UnityEngine.TextAnchor.MiddleLeft;
            if (keyboard.text.Length > 18)
            {
                keyboard.text = keyboard.text.Substring(0, 18);
            }
            LastNameSU.renderer.material = FontMat[1];
            LastName = keyboard.text;
            if (!isCursor)
            {
                LastNameSU.text = LastName;
            }
            else
            {
                LastNameSU.text = LastName + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isLastNameSU && keyboard.done)
        {
			string typedText = keyboard.text;
            LastNameSU.text = typedText;
			LastName = typedText;
            isLastNameSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                LastNameSU.text = "LAST NAME";
                LastNameSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                LastNameSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion

        #region Signup Textbox of email id
        // Same flow, but clipped to 50 characters.
        if (isEMailIDSU && keyboard.active)
        {
            EMailIDSU.alignment = UnityEngine.TextAlignment.Left;
            EMailIDSU.anchor = UnityEngine.TextAnchor.MiddleLeft;
            if (keyboard.text.Length > 50)
            {
                keyboard.text = keyboard.text.Substring(0, 50);
            }
            EMailIDSU.renderer.material = FontMat[1];
            EMailID = keyboard.text;
            if (!isCursor)
            {
                EMailIDSU.text = EMailID;
            }
            else
            {
                EMailIDSU.text = EMailID + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isEMailIDSU && keyboard.done)
        {
			string typedText = keyboard.text;
            EMailIDSU.text = typedText;
			EMailID = typedText;
            isEMailIDSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                EMailIDSU.text = "VALID EMAIL ID";
                EMailIDSU.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                EMailIDSU.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion

        #region Signup Textbox of Password
        // Password entry is clipped to 15 characters, and the field only ever shows the mask.
        // Example: "secret" gives "******", plus the cursor char on blink frames.
        if (isPasswordSU && keyboard.active)
        {
            PasswordSU.alignment = UnityEngine.TextAlignment.Left;
            PasswordSU.anchor = UnityEngine.TextAnchor.MiddleLeft;
            if (keyboard.text.Length > 15)
            {
                keyboard.text = keyboard.text.Substring(0, 15);
            }
            Password = keyboard.text;
            PasswordSU.text = string.Empty;
            passwordMask = string.Empty;
            for (int i = 0; i < keyboard.text.Length; i++)
            {
                passwordMask += "*";
            }
            if (!isCursor)
            {
                PasswordSU.text = passwordMask;
            }
            else
            {
                PasswordSU.text = passwordMask + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        // The mask stays as it was last drawn, and the next tap rewrites the field from passwordMask.
        if (isPasswordSU && keyboard.done)
        {
            // Only the static value and the material change here; the field text keeps its last
            // drawn mask.
            Password = keyboard.text;
            isPasswordSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                PasswordSU.text = "********";
                PasswordSU.renderer.material = FontMat[0];
            }
            else
            {
                PasswordSU.renderer.material = FontMat[1];
            }
        }
        #endregion

        #region Signup Textbox of Retype Password
        // Same as the sign-up password but stored in RetypePassword. It shares passwordMask with
        // the other password fields, which works because only one field is active at a time.
        if (isRetypePasswordSU && keyboard.active)
        {
            RetypePasswordSU.alignment = UnityEngine.TextAlignment.Left;
            RetypePasswordSU.anchor = UnityEngine.TextAnchor.MiddleLeft;
            if (keyboard.text.Length > 15)
            {
                keyboard.text = keyboard.text.Substring(0, 15);
            }
            RetypePassword = keyboard.text;
            RetypePasswordSU.text = string.Empty;
            passwordMask = string.Empty;
            for (int i = 0; i < keyboard.text.Length; i++)
            {
                passwordMask += "*";
            }
            if (!isCursor)
            {
                RetypePasswordSU.text = passwordMask;
            }
            else
            {
                RetypePasswordSU.text = passwordMask + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isRetypePasswordSU && keyboard.done)
        {
            RetypePassword = keyboard.text;
            isRetypePasswordSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                RetypePasswordSU.text = "********";
                RetypePasswordSU.renderer.material = FontMat[0];
            }
            else
            {
                RetypePasswordSU.renderer.material = FontMat[1];
            }
        }
        #endregion

        #region Signin Textbox of email id
        // Sign-in email, clipped to 50 characters. The text is set to the raw value first, then
        // replaced by the cursor-aware version below.
        if (isEMailIDLI && keyboard.active)
        {
            if (keyboard.text.Length > 50)
            {
                keyboard.text = keyboard.text.Substring(0, 50);
            }
            EMailIDLI.alignment = UnityEngine.TextAlignment.Left;
            EMailIDLI.anchor = UnityEngine.TextAnchor.MiddleLeft;
            EMailIDLI.renderer.material = FontMat[1];
            EMailIDLI.text = EMailID = keyboard.text;
            if (!isCursor)
            {
                EMailIDLI.text = EMailID;
            }
            else
            {
                EMailIDLI.text = EMailID + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isEMailIDLI && keyboard.done)
        {
			string typedText = keyboard.text;
            EMailIDLI.text = typedText;
			EMailID = typedText;
            isEMailIDLI = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                EMailIDLI.text = "VALID EMAIL ID";
                EMailIDLI.gameObject.renderer.material = FontMat[0];
            }
            else
            {
                EMailIDLI.gameObject.renderer.material = FontMat[1];
            }
        }
        #endregion

        #region Signin Textbox of Password
        // Sign-in password, clipped to 15 characters. It writes the same Password static as the
        // sign-up password.
        if (isPasswordLI && keyboard.active)
        {
            PasswordLI.alignment = UnityEngine.TextAlignment.Left;
            PasswordLI.anchor = UnityEngine.TextAnchor.MiddleLeft;
            if (keyboard.text.Length > 15)
            {
                keyboard.text = keyboard.text.Substring(0, 15);
            }
            Password = keyboard.text;
            PasswordLI.text = string.Empty;
            passwordMask = string.Empty;
            for (int i = 0; i < keyboard.text.Length; i++)
            {
                passwordMask += "*";
            }
            if (!isCursor)
            {
                PasswordLI.text = passwordMask;
            }
            else
            {
                PasswordLI.text = passwordMask + IxlaVel.Gaming.Engine._PGS.Cursor;
            }
        }
        if (isPasswordLI && keyboard.done)
        {
            Password = keyboard.text;
            isPasswordLI = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                PasswordLI.text = "********";
                PasswordLI.renderer.material = FontMat[0];
            }
            else
            {
                PasswordLI.renderer.material = FontMat[1];
            }
        }
        #endregion

        // Once the keyboard closes for any reason, not only done, the screen eases back to 0. The
        // field's flag stays set until the next tap clears it.
        if ((keyboard != null) && (!keyboard.active))
        {
            IsMoveScreen = false;
        }
    }
}
