/*
 * Turns a mesh into a button by polling input every frame and testing each position from
 * IxlaVelInputBase against rectButton, which DrawRect rebuilds every quarter second and whenever
 * visibility changes. Entering, pressing, holding, releasing and leaving each repaint the main
 * material and every ChildObjects material with the matching texture and tint, then post a
 * Notification through NotificationCentre for each entry in the matching ButtonEvents list.
 * isMouseIn, isClickStarts and lastClickTime carry state from frame to frame, so a click needs
 * both the press and the release to land inside. The IsDisabled and IsSelected setters repaint
 * immediately.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Abstract Class Which is the base of all button class.
    /// Containes all the design, event, and core functionality of a button.
    /// </summary>
    public abstract class ButtonBase : MonoBehaviour
    {
        /// <summary>
        /// For setting a touch buffer, to extend touch area beyond mesh
        /// </summary>
        public Rect TouchBuffer = new Rect(0, 0, 0, 0);
        #region Event Settings
        /// <summary>
        /// Function attached with button for down event
        /// </summary>
        public List<ButtonEvents> DownEvent;

        /// <summary>
        /// Function attached with button for press event
        /// </summary>
        public List<ButtonEvents> PressEvent;

        /// <summary>
        /// Function attached with button for up event
        /// </summary>
        public List<ButtonEvents> UpEvent;

        /// <summary>
        /// Function attached with button for click cancel event
        /// </summary>
        public List<ButtonEvents> ClickCancel;

        /// <summary>
        /// Function attached with button for click event
        /// </summary>
        public List<ButtonEvents> Click;

        /// <summary>
        /// Function attached with button for disable click
        /// </summary>
        public List<ButtonEvents> DisableClick;

        /// <summary>
        /// Function attached with button for double click event
        /// </summary>
        public List<ButtonEvents> DoubleClick;

        /// <summary>
        /// Function attached with button for got focus event
        /// </summary>
        public List<ButtonEvents> GotFocus;

        /// <summary>
        /// Function attached with button for lost focus event
        /// </summary>
        public List<ButtonEvents> LostFocus;

        /// <summary>
        /// Layer where the current button works.
        /// The button may get activated in the specified levels. This
        /// system is provided to ensure that, event firing, mouse over&out
        /// executes at required situations only.
        /// </summary>
        public List<string> Layer = new List<string>() { "Base" };

        #endregion Event Settings


        #region Button Properties

        /// <summary>
        /// Disable Switch for the button
        /// </summary>
        private bool isDisabled = false;

        /// <summary>
        /// For setting the disable switch and applying design
        /// over a disable state
        /// </summary>
        public bool IsDisabled
        {
            // Reading the flag has no side effect; only the setter repaints.
            get { return isDisabled; }
            set
            {
                // The field must be written before SetDisable runs, because SetDisable reads the
                // field and not the incoming value. Setting false repaints with the normal Texture
                // and Color even if the pointer is over the button or the button is selected.
                isDisabled = value;
                SetDisable();
            }
        }

        /// <summary>
        /// For setting the selected switch and applying design
        /// for selected state
        /// </summary>
        private bool isSelected = false;

        /// <summary>
        /// For setting the selected switch and applying design
        /// for selected state
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // The same ordering rule as IsDisabled applies, since CheckIsSelcted reads the
                // field. Clearing the flag falls through to SetDisable, so an unselected button
                // shows the disabled or the normal look, never the hover look.
                isSelected = value;
                CheckIsSelcted();
            }
        }

        /// <summary>
        /// Child objects which follow the design states of the button
        /// </summary>
        public GameObject[] ChildObjects;

        #endregion Button Properties


        #region Design Settings

        /// <summary>
        /// Texture against normal state
        /// </summary>
        public Texture Texture;

        /// <summary>
        /// Tint Color against normal State
        /// </summary>
        public Color Color = new Color(1, 1, 1, 1);

        /// <summary>
        /// Texture against normal state for Child
        /// </summary>
        public Texture TextureChild;

        /// <summary>
        /// Tint Color against normal State for Child
        /// </summary>
        public Color ColorChild = new Color(1, 1, 1, 1);

        /// <summary>
        /// Texture against click state
        /// </summary>
        public Texture ClickTexture;

        /// <summary>
        /// Tint Color against click State
        /// </summary>
        public Color ClickColor = new Color(1, 1, 1, 1);

        /// <summary>
        /// Texture against click state for child
        /// </summary>
        public Texture ClickTextureChild;

        /// <summary>
        /// Tint Color against click State for child
        /// </summary>
        public Color ClickColorChild = new Color(1, 1, 1, 1);

        /// <summary>
        /// Texture against hover state
        /// </summary>
        public Texture HoverTexture;

        /// <summary>
        /// Tint Color against hover State
        /// </summary>
        public Color HoverColor = new Color(1, 1, 1, 1);

        /// <summary>
        /// Texture against hover state for child
        /// </summary>
        public Texture HoverTextureChild;

        /// <summary>
        /// Tint Color against hover State for child
        /// </summary>
        public Color HoverColorChild = new Color(1, 1, 1, 1);

        /// <summary>
        /// Texture against disable state
        /// </summary>
        public Texture DisableTexture;

        /// <summary>
        /// Tint Color against disable State
        /// </summary>
        public Color DisableColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        /// <summary>
        /// Texture against disable state for child
        /// </summary>
        public Texture DisableTextureChild;

        /// <summary>
        /// Tint Color against disable State for child
        /// </summary>
        public Color DisableColorChild = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        /// <summary>
        /// Texture against selected state
        /// </summary>
        public Texture SelectedTexture;

        /// <summary>
        /// Tint Color against selected State
        /// </summary>
        public Color SelectedColor = new Color(1, 1, 1, 1);
        /// <summary>
        /// Texture against selected state for child
        /// </summary>
        public Texture SelectedTextureChild;

        /// <summary>
        /// Tint Color against selected State for child
        /// </summary>
        public Color SelectedColorChild = new Color(1, 1, 1, 1);

        /// <summary>
        /// A scratch reference that every repaint loop reuses only to test whether a child has a
        /// TextMesh; such children take tint changes but never texture swaps.
        /// </summary>
        TextMesh chkTextMesh;

        #endregion Design Settings


        #region Variables specific to Engine

        /// <summary>
        /// Main Camera for validating design state
        /// against mouse position.
        /// </summary>
        public Camera camMain;

        /// <summary>
        /// Rect of Button
        /// </summary>
        Rect rectButton;

        /// <summary>
        /// If mouse is inside the Rect of button
        /// </summary>
        bool isMouseIn;

        /// <summary>
        /// If mouse clicked and clicking inside meshbut
        /// left mouse button not released yet.
        /// </summary>
        bool isClickStarts;

        /// <summary>
        /// Earlier time and last click time are meant
        /// to handle double click 
        /// </summary>
        float clickTime, lastClickTime;

        #endregion Variables specific to Engine


        #region Unity Functions

        /// <summary>
        /// Called When the class instance is loaded.
        /// Main responsibility is assigning the camera.
        /// </summary>
        private void Awake()
        {
            // Camera lookup order: a camMain assigned in the Inspector wins, then the object named
            // "CamSelection", then the object tagged Tags.DEFAULT_CAM. It runs in Awake so that
            // DrawRect already has a camera to pass to GameEngine.GetBoundingRect.
            if (camMain == null && GameObject.Find("CamSelection") != null)
            {
                camMain = GameObject.Find("CamSelection").camera;
            }
            if (camMain == null)
            {
                camMain = GameObject.FindWithTag(Tags.DEFAULT_CAM).camera;
            }
        }

        /// <summary>
        /// Called before first frame update.
        /// Setting the Initial state for button.
        /// </summary>
        private void Start()
        {
            // Rebuilds the hit rectangle every 0.25 s starting at once, so a button that moves, or
            // whose camera moves, is hit-tested at its new place within a quarter second. The
            // direct call below fills rectButton before the first Update reads it.
            InvokeRepeating("DrawRect", 0.0f, 0.25f);
            DrawRect();
        }


        /// <summary>
        /// Activates the event according to user input. Events are
        ///  activated only in the layers defined.
        ///  If alteration of mouse states take place it will be shown.
        /// </summary>
        private void Update()
        {
            // Layer gate: while GameEngine.CurrentLayer is not in Layer the method returns at
            // once, so no repaint, event or state reset happens. For example, with Layer {"Base"}
            // and CurrentLayer "Popup" the button ignores all input, and isMouseIn and
            // isClickStarts keep the values they had when the layer changed.
            if (!Layer.Contains(GameEngine.CurrentLayer))
            {
                return;
            }
            // Entry handling: the isMouseIn check makes this run only on the first frame the
            // pointer is inside, so GotFocus fires once per entry and not on every frame.
            if (rectButton.Contains(IxlaVelInputBase.MousePosition))
            {

                if (!isMouseIn)
                {
                    if (isDisabled == false)
                    {
                        // The hover texture is skipped while a press is already under way; the
                        // hover tint below is applied whether or not a hover texture is set.
                        if (HoverTexture && isMouseIn == false && isClickStarts == false)
                        {
                            gameObject.renderer.material.SetTexture("_MainTex", HoverTexture);
                        }
                        gameObject.renderer.material.SetColor("_Color", HoverColor);
                        foreach (GameObject gObj in ChildObjects)
                        {
                            // Children follow the same rule, and a child that carries a TextMesh
                            // keeps its texture and only takes HoverColorChild.
                            if (HoverTextureChild && isMouseIn == false && isClickStarts == false)
                            {
                                chkTextMesh = gObj.GetComponent<TextMesh>();
                                if (chkTextMesh == null)
                                {
                                    gObj.renderer.material.SetTexture("_MainTex", HoverTextureChild);
                                }
                            }
                            gObj.renderer.material.SetColor("_Color", HoverColorChild);
                        }
                    }
                    // isMouseIn is set even while disabled, but only the enabled exit branch
                    // clears it. A button disabled while hovered therefore keeps isMouseIn true
                    // after the pointer leaves, and it fires LostFocus on the first frame it is
                    // enabled with the pointer outside.
                    isMouseIn = true;
                    if (isDisabled == false)
                    {
                        foreach (ButtonEvents gotFocus in GotFocus)
                        {
                            // Dispatch pattern shared by every event list below. An entry with
                            // empty Data and no ExtraGameObject is posted by name alone, with Data
                            // null. Otherwise its own EventData object is stamped with this game
                            // object as Container and this component as Sender, then sent as the
                            // payload. The same ButtonEventArgs instance is restamped on every
                            // post, so listeners receive the serialized object itself.
                            if (string.IsNullOrEmpty(gotFocus.EventData.Data) && gotFocus.EventData.ExtraGameObject == null)
                            {
                                NotificationCentre.PostNotification(new Notification(this, gotFocus.Function));
                            }
                            else
                            {
                                gotFocus.EventData.Container = gameObject;
                                gotFocus.EventData.Sender = this;
                                NotificationCentre.PostNotification(new Notification(this, gotFocus.Function, gotFocus.EventData));
                            }
                        }
                    }
                }
            }
            // Press start: isClickStarts is set even while disabled, so a later release inside can
            // raise DisableClick in place of Click.
            if (rectButton.Contains(IxlaVelInputBase.TouchDown))
            {
                if (isDisabled == false)
                {
                    // The pressed texture is only applied when no press is already under way; the
                    // pressed tint is set every time this branch runs.
                    if (ClickTexture && isClickStarts == false)
                    {
                        gameObject.renderer.material.SetTexture("_MainTex", ClickTexture);
                    }
                    gameObject.renderer.material.SetColor("_Color", ClickColor);
                    foreach (GameObject gObj in ChildObjects)
                    {
                        if (ClickTextureChild && isClickStarts == false)
                        {
                            chkTextMesh = gObj.GetComponent<TextMesh>();
                            if (chkTextMesh == null)
                            {
                                gObj.renderer.material.SetTexture("_MainTex", ClickTextureChild);
                            }
                        }
                        gObj.renderer.material.SetColor("_Color", ClickColorChild);
                    }
                    foreach (ButtonEvents down in DownEvent)
                    {
                        if (string.IsNullOrEmpty(down.EventData.Data) && down.EventData.ExtraGameObject == null)
                        {
                            NotificationCentre.PostNotification(new Notification(this, down.Function));
                        }
                        else
                        {
                            down.EventData.Container = gameObject;
                            down.EventData.Sender = this;
                            NotificationCentre.PostNotification(new Notification(this, down.Function, down.EventData));

                        }

                        // A sound request is a separate notification named "AudioPlaySFX" that
                        // carries SFXClipNo as its data, posted after the entry's own
                        // notification; SFXClipNo defaults to -1.
                        if (down.IsSound)
                        {
                            NotificationCentre.PostNotification(new Notification(this, "AudioPlaySFX", down.SFXClipNo));
                        }
                    }
                }
                isClickStarts = true;
            }
            // PressEvent entries fire on every frame that TouchPressed lies inside, regardless of
            // where the press began and of isClickStarts.
            if (rectButton.Contains(IxlaVelInputBase.TouchPressed))
            {
                if (isDisabled == false)
                {
                    foreach (ButtonEvents press in PressEvent)
                    {
                        if (string.IsNullOrEmpty(press.EventData.Data) && press.EventData.ExtraGameObject == null)
                        {
                            NotificationCentre.PostNotification(new Notification(this, press.Function));
                        }
                        else
                        {
                            press.EventData.Container = gameObject;
                            press.EventData.Sender = this;
                            NotificationCentre.PostNotification(new Notification(this, press.Function, press.EventData));

                        }

                        if (press.IsSound)
                        {
                            NotificationCentre.PostNotification(new Notification(this, "AudioPlaySFX", press.SFXClipNo));
                        }
                    }
                }
            }
            // Release inside: the button itself returns to the hover look only when isMouseIn is
            // set, while the children get the hover look unconditionally.
            if (rectButton.Contains(IxlaVelInputBase.TouchUp))
            {
                if (isDisabled == false)
                {
                    if (isMouseIn)
                    {
                        if (HoverTexture)
                        {
                            gameObject.renderer.material.SetTexture("_MainTex", HoverTexture);
                        }
                        gameObject.renderer.material.SetColor("_Color", HoverColor);
                    }
                    foreach (GameObject gObj in ChildObjects)
                    {
                        if (HoverTextureChild)
                        {
                            chkTextMesh = gObj.GetComponent<TextMesh>();
                            if (chkTextMesh == null)
                            {
                                gObj.renderer.material.SetTexture("_MainTex", HoverTextureChild);
                            }
                        }
                        gObj.renderer.material.SetColor("_Color", HoverColorChild);
                    }
                    foreach (ButtonEvents up in UpEvent)
                    {
                        if (string.IsNullOrEmpty(up.EventData.Data) && up.EventData.ExtraGameObject == null)
                        {
                            NotificationCentre.PostNotification(new Notification(this, up.Function));
                        }
                        else
                        {
                            up.EventData.Container = gameObject;
                            up.EventData.Sender = this;
                            NotificationCentre.PostNotification(new Notification(this, up.Function, up.EventData));

                        }
                        if (up.IsSound)
                        {
                            NotificationCentre.PostNotification(new Notification(this, "AudioPlaySFX", up.SFXClipNo));
                        }
                    }
                }
                // Only a press that began inside counts as a click, so pressing outside and
                // releasing inside raises UpEvent but no click. A down and an up inside in the
                // same frame still click, because the down branch runs first and sets
                // isClickStarts.
                if (isClickStarts)
                {
                    // clickTime is recorded even while disabled, but lastClickTime only moves for
                    // enabled clicks, so disabled clicks never start or complete a double click.
                    clickTime = Time.time;
                    if (isDisabled == false)
                    {
                        foreach (ButtonEvents click in Click)
                        {
                            if (string.IsNullOrEmpty(click.EventData.Data) && click.EventData.ExtraGameObject == null)
                            {
                                NotificationCentre.PostNotification(new Notification(this, click.Function));
                            }
                            else
                            {
                                click.EventData.Container = gameObject;
                                click.EventData.Sender = this;
                                NotificationCentre.PostNotification(new Notification(this, click.Function, click.EventData));

                            }
                            if (click.IsSound)
                            {
                                NotificationCentre.PostNotification(new Notification(this, "AudioPlaySFX", click.SFXClipNo));
                            }
                        }
                    }
                    else
                    {
                        foreach (ButtonEvents disabledClick in DisableClick)
                        {
                            if (string.IsNullOrEmpty(disabledClick.EventData.Data) && disabledClick.EventData.ExtraGameObject == null)
                            {
                                NotificationCentre.PostNotification(new Notification(this, disabledClick.Function));
                            }
                            else
                            {
                                disabledClick.EventData.Container = gameObject;
                                disabledClick.EventData.Sender = this;
                                NotificationCentre.PostNotification(new Notification(this, disabledClick.Function, disabledClick.EventData));
                            }
                            if (disabledClick.IsSound)
                            {
                                NotificationCentre.PostNotification(new Notification(this, "AudioPlaySFX", disabledClick.SFXClipNo));
                            }
                        }
                    }
                    if (isDisabled == false)
                    {
                        // Double click means an enabled release within 0.5 s of the previous
                        // enabled click. Clicks at 3.0 s and 3.4 s give 0.4 <= 0.5, so DoubleClick
                        // fires on the second release, after that release's Click entries. A third
                        // click at 3.8 s fires it again, because lastClickTime moves to every
                        // click. DoubleClick entries post no sound requests.
                        if (clickTime - lastClickTime <= 0.5f)
                        {
                            foreach (ButtonEvents doubleClick in DoubleClick)
                            {
                                if (string.IsNullOrEmpty(doubleClick.EventData.Data) && doubleClick.EventData.ExtraGameObject == null)
                                {
                                    NotificationCentre.PostNotification(new Notification(this, doubleClick.Function));
                                }
                                else
                                {
                                    doubleClick.EventData.Container = gameObject;
                                    doubleClick.EventData.Sender = this;
                                    NotificationCentre.PostNotification(new Notification(this, doubleClick.Function, doubleClick.EventData));

                                }
                            }
                        }
                        lastClickTime = clickTime;
                    }
                }
                // Cleared here so that the exit branch below, if the pointer position is already
                // outside in this same frame, raises no ClickCancel.
                isClickStarts = false;
            }
            // Exit handling: this is checked on every frame the pointer is outside, but the
            // repaint and LostFocus happen only on the first such frame while enabled, guarded by
            // isMouseIn.
            if (!rectButton.Contains(IxlaVelInputBase.MousePosition))
            {
                if (isDisabled == false)
                {
                    if (isMouseIn)
                    {
                        if (Texture)
                        {
                            gameObject.renderer.material.SetTexture("_MainTex", Texture);
                        }
                        gameObject.renderer.material.SetColor("_Color", Color);
                        foreach (GameObject gObj in ChildObjects)
                        {
                            if (TextureChild)
                            {
                                chkTextMesh = gObj.GetComponent<TextMesh>();
                                if (chkTextMesh == null)
                                {
                                    gObj.renderer.material.SetTexture("_MainTex", TextureChild);
                                }
                            }
                            gObj.renderer.material.SetColor("_Color", ColorChild);
                        }
                        isMouseIn = false;
                        foreach (ButtonEvents lostFocus in LostFocus)
                        {
                            if (string.IsNullOrEmpty(lostFocus.EventData.Data) && lostFocus.EventData.ExtraGameObject == null)
                            {
                                NotificationCentre.PostNotification(new Notification(this, lostFocus.Function));
                            }
                            else
                            {
                                lostFocus.EventData.Container = gameObject;
                                lostFocus.EventData.Sender = this;
                                NotificationCentre.PostNotification(new Notification(this, lostFocus.Function, lostFocus.EventData));

                            }

                        }
                        // Runs after the normal look is painted, so a selected button returns to
                        // its selected look and an unselected one is repainted by SetDisable.
                        CheckIsSelcted();
                    }
                }
                // A press that began inside is cancelled as soon as the pointer position leaves
                // the rectangle, before any release. isClickStarts is cleared even while disabled,
                // so no DisableClick follows, and ClickCancel entries post no sound requests.
                if (isClickStarts)
                {
                    isClickStarts = false;
                    if (isDisabled == false)
                    {
                        foreach (ButtonEvents clickCancel in ClickCancel)
                        {
                            if (string.IsNullOrEmpty(clickCancel.EventData.Data) && clickCancel.EventData.ExtraGameObject == null)
                            {
                                NotificationCentre.PostNotification(new Notification(this, clickCancel.Function));
                            }
                            else
                            {
                                clickCancel.EventData.Container = gameObject;
                                clickCancel.EventData.Sender = this;
                                NotificationCentre.PostNotification(new Notification(this, clickCancel.Function, clickCancel.EventData));

                            }
                        } 
                    }
                }
            }
        }
        #endregion Unity Functions

        #region Helper Functions

        /// <summary>
        /// For seting the disable state design and showing that.
        /// </summary>
        void SetDisable()
        {
            // Branch order: disabled with a texture swaps both texture and tint; disabled without
            // one only tints; enabled restores Texture and Color, or just Color when Texture is
            // unset. Hover and pressed looks are not considered, so this overwrites them.
            if (isDisabled == true && DisableTexture != null)
            {
                gameObject.renderer.material.SetTexture("_MainTex", DisableTexture);
                gameObject.renderer.material.SetColor("_Color", DisableColor);
            }
            else if (isDisabled == true)
            {
                gameObject.renderer.material.SetColor("_Color", DisableColor);
            }
            else
            {
                if (isDisabled == false && Texture)
                {
                    gameObject.renderer.material.SetTexture("_MainTex", Texture);
                    gameObject.renderer.material.SetColor("_Color", Color);
                }
                else
                {
                    gameObject.renderer.material.SetColor("_Color", Color);
                }
            }
            foreach (GameObject gObj in ChildObjects)
            {
                // Picks the child texture for the current state. A Unity object converts to false
                // when null or destroyed, so an unset texture leaves the child's texture alone and
                // only the tint changes.
                if (isDisabled ? DisableTextureChild : TextureChild)
                {
                    chkTextMesh = gObj.GetComponent<TextMesh>();
                    if (chkTextMesh == null)
                    {
                        gObj.renderer.material.SetTexture("_MainTex", isDisabled ? DisableTextureChild : TextureChild);
                    }
                }
                gObj.renderer.material.SetColor("_Color", isDisabled ? DisableColorChild : ColorChild);
            }
        }

        /// <summary>
        /// For setting the selected state design and showing that
        /// </summary>
        void CheckIsSelcted()
        {
            // Uses the same branch order as SetDisable for the selected look; when the button is
            // not selected, the whole repaint, children included, is handed to SetDisable.
            if (isSelected == true && SelectedTexture != null)
            {
                gameObject.renderer.material.SetTexture("_MainTex", SelectedTexture);
                gameObject.renderer.material.SetColor("_Color", SelectedColor);
            }
            else if (isSelected == true)
            {
                gameObject.renderer.material.SetColor("_Color", SelectedColor);
            }
            else
            {
                SetDisable();
            }

            // For an unselected button both checks below fail, so this loop only paints children
            // in the selected state.
            foreach (GameObject gObj in ChildObjects)
            {
                if (SelectedTextureChild && isSelected == true)
                {
                    chkTextMesh = gObj.GetComponent<TextMesh>();
                    if (chkTextMesh == null)
                    {
                        gObj.renderer.material.SetTexture("_MainTex", SelectedTextureChild);
                    }
                }
                if (isSelected == true)
                {
                    gObj.renderer.material.SetColor("_Color", SelectedColorChild);
                }
            } 
        }

        /// <summary>
        /// For drawing rect if earlier border not found
        /// </summary>
        void DrawRect()
        {
            // The rectangle comes from GameEngine.GetBoundingRect using this transform, camMain
            // and TouchBuffer, and it replaces the one that every hit test in Update reads.
            rectButton = GameEngine.GetBoundingRect(this.transform, camMain, TouchBuffer);
        }

        /// <summary>
        /// Calling drawrect if button becomes visible
        /// </summary>
        void OnBecameVisible()
        {
            // Refreshes at once, so a button that appears does not wait up to 0.25 s for the
            // repeating call.
            DrawRect();
        }

        /// <summary>
        /// Reset invoke of drawrect if button gets enabled
        /// </summary>
        void OnEnable()
        {
            // Cancelling first keeps each re-enable from stacking another repeating DrawRect
            // schedule.
            CancelInvoke("DrawRect");
            InvokeRepeating("DrawRect", 0.0f, 0.25f);
        }

        /// <summary>
        /// Resets rect area if button becomes invisible
        /// </summary> 
        void OnBecameInvisible()
        {
            // Position and size are all int.MinValue, so xMax lies below xMin and Rect.Contains is
            // false for every point; hit tests fail until the repeating DrawRect call rebuilds the
            // rectangle.
            rectButton = new Rect(int.MinValue, int.MinValue, int.MinValue, int.MinValue);
        }
        #endregion Helper Functions
    }
}
