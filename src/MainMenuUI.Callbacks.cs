/*
 * Holds the main menu's nested helper types and its store, social and leaderboard callbacks. Knob
 * turns a value into a dial rotation and a texture scroll on its ring. SelectionGroup stacks menu
 * groups vertically, lays their items in a row and works out the group positions to move to.
 * purchaseTrack and the inventory events form one purchase path: purchaseTrack stores the track
 * index and queries inventory, and the success event then either buys that product or, when a
 * restore was requested, replays the owned purchases. Most other handlers only fill in and open a
 * dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using Prime31;
using System.IO;

public partial class MainMenuUI : MonoBehaviour
{
	#region Enums
	public enum Level0 { QuickRace, CareerMode, Settings, Store, Records, Help, None }
	enum Level1 { KartSelection, CircuitSelection, Profile, Audio, Difficulty, Controls, Data, Beginner, Intermediate, Expert, About, Manual, Credits, Store, None }
	enum Level2 { RecordsLocal, RecordsGlobal, Default, RacingFormat, ControlSettings, Social, Support, None }
	#endregion

    #region Knobs

    public class Knob
    {
        public const float bound = 0f;// maximum bound for knob rotation
        public Transform tr;
        public Material mat;
        public Vector2 v2matOffset;
        public float rot;
        public Rect rect;
        public static Rect touchMoveArea;// touch movement area in x axis for rotation
        public Vector2 center;
        public Vector2 centerTopDir;
        public bool isRotatable = true;
        public bool isBtnDown = false;

        /// <summary>
        /// Finds the ring as a sibling named strRing under the knob's parent and keeps its shared
        /// material, so scrolling that material changes every renderer that shares it. The screen
        /// rect is taken from the ring's bounds as seen by cam.
        /// </summary>
        public Knob(Transform trKnob, string strRing, Camera cam)
        {
            tr = trKnob;
            Transform tRing = tr.parent.FindChild(strRing);
            mat = tRing.renderer.sharedMaterial;
            v2matOffset = Vector3.zero;

            rect = GS.getBoundingRect(tRing, cam);
            // circlular bound
            center = Vector2.zero;
            center.x = rect.x + rect.width / 2f;
            center.y = rect.y + rect.height / 2f;
            centerTopDir = Vector2.zero;
            centerTopDir.x = center.x;
            centerTopDir.y = rect.y;
            // centerTopDir ends as the vector from the rect centre to the middle of its top edge,
            // always (0, -height/2); for a rect at y 100 with height 60, the centre y is 130 and
            // the vector is (0, -30).
            centerTopDir -= center;
        }

        /// <summary>
        /// Rotates the knob by val as a share of max and keeps its x and y euler angles. The
        /// texture offset uses the z angle read back from the transform, not rot: val 25 of 100
        /// gives 270 degrees and an offset of 75, while val 0 gives 360, which can read back as 0.
        /// </summary>
        public void SetValue(float val, float max)
        {
            rot = GetAngle(val, max);
            tr.localRotation = Quaternion.Euler(tr.localEulerAngles.x,
                                                tr.localEulerAngles.y,
                                                GetAngle(val, max));
            v2matOffset.x = tr.localEulerAngles.z * 100f / 360f;
            mat.mainTextureOffset = v2matOffset;
        }

        /// <summary>
        /// Maps val linearly and backwards onto a full turn, so 0 gives 360 and max gives 0; values
        /// outside 0..max give angles outside that range.
        /// </summary>
        public float GetAngle(float val, float max)
        {
            return 360 - (val * 360 / max);
        }
    }

    #endregion Knobs
    #region Selection

    /// <summary>
    /// A row of selectable items under one group transform, together with the group positions to
    /// lerp to for each item index.
    /// </summary>
    class SelectionGroup
    {
        /// <summary>
        /// Static and shared by all groups; its size matches the five cameraView entries.
        /// </summary>
        public static float[] camPosY = new float[5];
        /// <summary>
        /// Sentinel meaning no group has been built yet; after each constructor it holds that
        /// group's y.
        /// </summary>
        public static float lastGroupYPos = -1000000000f;// initial val
        public enum cameraView { Karts, Circuits, RecordsLocal, Controls, RecordsGlobal }
        public enum selectionStatus { Next, Previous }

        public const float GroupDistance = 50f;

        public Transform tGroup;
        public Vector3[] lerpPos;
        public Transform[] tChildren;
        public Transform[] tPagination;
        public SelZoom[] scripts;
        public int curIndex;
        public float distSelection;

        public selectionStatus selStatus = selectionStatus.Next;
        public static cameraView camView;
        public float sizeViewPort;
        public Rect rectViewPort;

        public SelectionGroup(Transform grp, Transform[] tObjects, Transform[] tPagn, float distSel, float viewPortSize, Rect viewPort)
        {
            this.distSelection = distSel;
            this.tGroup = grp;
            this.tChildren = tObjects;
            this.tPagination = tPagn;
            this.sizeViewPort = viewPortSize;
            this.rectViewPort = viewPort;

            // set group position
            if (lastGroupYPos != -1000000000f)
            {
                // Each group after the first is placed GroupDistance above the one built before
                // it, so groups that all start at y 10 end at 10, 60 and 110 in build order; x and
                // z stay as set in the scene.
                this.tGroup.position = new Vector3(this.tGroup.position.x, lastGroupYPos + GroupDistance, this.tGroup.position.z);
            }
            lastGroupYPos = this.tGroup.position.y;
            
            selStatus = selectionStatus.Next;

            Vector3 distV = new Vector3(this.distSelection, 0f, 0f);

            scripts = new SelZoom[this.tChildren.Length];
            // Needs at least one child, and only the first item's SelZoom is enabled here.
            scripts[0] = this.tChildren[0].GetComponent<SelZoom>();
            scripts[0].enabled = true;

            for (int i = 1; i < tChildren.Length; i++)
            {
                // Items are spaced distSelection apart on local x, counted from the first item,
                // whose own position is kept.
                this.tChildren[i].localPosition = this.tChildren[0].localPosition + (i * distV);
                scripts[i] = this.tChildren[i].GetComponent<SelZoom>();
            }

            // calculating position where to lerp
            lerpPos = new Vector3[this.tChildren.Length];
            // The last entry is the group's current position, and each earlier entry sits one more
            // distSelection to the left: with three items, distance 5 and group x 0, the targets
            // are x -10, -5 and 0.
            lerpPos[lerpPos.Length - 1] = this.tGroup.position;

            for (int i = lerpPos.Length - 2; i >= 0; i--)
            {
                lerpPos[i] = lerpPos[lerpPos.Length - 1] - ((lerpPos.Length - (i + 1)) * distV);
            }

            // Starts at the last index, which matches where the group already stands.
            this.curIndex = this.lerpPos.Length - 1;
        }
    }
    #endregion Selection

    /// <summary>
    /// Coroutine that clears isWaitForHelp after half a second of scaled game time.
    /// </summary>
    IEnumerator WaitForHelp()
    {
        yield return new WaitForSeconds(.5f);
        isWaitForHelp = false;
    }
	
	/// <summary>
	/// Called when the inventory query fails; a message is shown only for a restore request, but
	/// both restore flags are cleared either way.
	/// </summary>
	void queryInventoryFailedEvent(string error )
    {     
        if (isRestoreClick)
        {
            // Moves the dialog's first child in front of the store camera while keeping the
            // dialog's own z.
            tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
            tDlgBoxTitle.GetComponent<TextMesh>().text = "Store";
            tDlgBoxMsg.GetComponent<TextMesh>().text = "Sorry! restore transactions failed, \ntry again";
            dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
            tDlgBoxOkYes.gameObject.active = true;
        }
        isRestoreClick = false;
        isRestorePurchase = false;
    }

    /// <summary>
    /// On a normal purchase this continues purchaseTrack by buying the product at PurchaseTrack. On
    /// a restore, each returned purchase goes through purchaseSuccessful before the success message
    /// is shown; a null list and an empty list both give the no-items message.
    /// </summary>
    void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
    {
        if (!isRestoreClick)
        {
            GoogleIAB.purchaseProduct(productIdentifiers[PurchaseTrack]);
        }
        else
        {
            if (purchases != null)
            {
                if (purchases.Count > 0)
                {
                    for (int i = 0; i < purchases.Count; i++)
                    {
                        purchaseSuccessful(purchases[i]);
                    }

                    tDlgBoxTitle.GetComponent<TextMesh>().text = "Congratulations!";
                    tDlgBoxMsg.GetComponent<TextMesh>().text = "Restore transactions completed \nsuccessfully ";
                    dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                    tDlgBoxOkYes.gameObject.active = true;
                }
                else
                {
                    tDlgBoxTitle.GetComponent<TextMesh>().text = "Store!";
                    tDlgBoxMsg.GetComponent<TextMesh>().text = "No items to restore ! ";
                    dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                    tDlgBoxOkYes.gameObject.active = true;
                }
            }
            else
            {
                tDlgBoxTitle.GetComponent<TextMesh>().text = "Store!";
                tDlgBoxMsg.GetComponent<TextMesh>().text = "No items to restore ! ";
                dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                tDlgBoxOkYes.gameObject.active = true;
            }
        }

        isRestoreClick = false;
        isRestorePurchase = false;
    }
	
    /// <summary>
    /// Starts a track purchase only when the store is ready and a connection exists; otherwise it
    /// opens an error dialog. TrackData is one-based: TrackData 3 stores index 2 in PurchaseTrack,
    /// which queryInventorySucceededEvent reads once the inventory query returns.
    /// </summary>
    void purchaseTrack(int TrackData)
    {          
        isPurchaseSuccessful = false;
        isRestoreClick = false;
        if (isStoreReady)
        {           
            if (GS.CheckInternetConnection())
            {
  
                tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
                dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                dlgBoxInApp.Open(GS.DialogBox.DialogContext.InApp, "Please Wait...",
                    "In the process of purchasing");
                // The OK rect is computed before Open and the button is hidden after it, so the
                // wait dialog shows no OK button while the purchase is pending.
                tDlgBoxOkYes.gameObject.active = false;
                PurchaseTrack = TrackData-1;
                GoogleIAB.queryInventory(productIdentifiers);
            }
            else
            {
     
                tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
                dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                dlgBoxInApp.Open(GS.DialogBox.DialogContext.InApp, "Oops!", "Internet connection is not available");
            }
        }
        else
        {
            
            tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
            dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
            dlgBoxInApp.Open(GS.DialogBox.DialogContext.InApp, "Oops!", "Products has not been received yet!");
        }

    }

    /// <summary>
    /// Buys a fixed product identifier directly, skipping the inventory query that track purchases
    /// go through; only a connection is required.
    /// </summary>
    void PurchaseRemoveAds()
    {
        {
           
            if (GS.CheckInternetConnection())
            {

                tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
                dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                dlgBoxInApp.Open(GS.DialogBox.DialogContext.InApp, "Please Wait...",
                    "In the process of purchasing");
                tDlgBoxOkYes.gameObject.active = false;
                GoogleIAB.purchaseProduct("gk.removeads");
            }
            else
            {

                tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
                dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                dlgBoxInApp.Open(GS.DialogBox.DialogContext.InApp, "Oops!", "Internet connection is not available");
            }
        }
    }


    #region FacebookEvents
    void sessionOpenedEvent()
    {
    }


    /// <summary>
    /// Fills in the social network dialog and shows its OK button; the dialog itself is not opened
    /// here.
    /// </summary>
    void loginFailedEvent( P31Error error )
    {      
        tDlgTitleSocialNetwork.text="Facebook";
        tDlgMsgSocialNetwork.text="Login Failed ! try again";
        tDlgOkYesSocialNetwork.gameObject.active=true;       
    }

    void dialogCompletedEvent( string url )
    {
    }
    void dialogFailedEvent( P31Error error )
    {
    }

    void facebokDialogCompleted()
    {
    }
    void dialogDidNotCompleteEvent()
    {
    }

    /// <summary>
    /// Logs the raw result object and does nothing else with it.
    /// </summary>
    void graphRequestCompletedEvent( object obj )
    {
        Utils.logObject( obj );
    }
    void facebookCustomRequestFailed( P31Error error )
    {
    }

    void restRequestCompletedEvent( object obj )
    {
        Utils.logObject( obj );
    }
    void restRequestFailedEvent( string error )
    {
    }

    void facebookComposerCompletedEvent( bool didSucceed )
    {
    }

    void reauthorizationSucceededEvent()
    {
    }
    void reauthorizationFailedEvent( P31Error error )
    {
    }
    #endregion
    void playerFailedToAuthenticate( string error )
    {
        // Clears the waiting text left on screen.
        tmWait.text = "";
    }
    void playerLoggedOut()
    {
    }
    void loadPlayerDataFailed( string error )
    {
    }
    void profilePhotoLoaded( string path )
    {
    }
    void profilePhotoFailed( string error )
    {
    }
    void loadCategoryTitlesFailed( string error )
    {
    }

    void retrieveScoresFailed( string error )
    {
    }
    void retrieveScoresForPlayerIdFailed( string error )
    {
    }

    void reportScoreFinished( string category )
    {
            // Opens the Game Center dialog positioned for the selection camera.
            dlgBoxGameCenter.rectOkYes = GS.getBoundingRect(tDlgOkYesGameCenter, camSelection);
            dlgBoxGameCenter.Open(GS.DialogBox.DialogContext.GameCenter, "Game Center",
                "Data has been posted successfully \non Game Center");
    }
    void reportScoreFailed( string error )
    {

        // The text meshes are set first and then read back as the arguments to Open, so the title
        // and message come from one place.
        tDlgTitleGameCenter.text = "Game Center - Error";
        tDlgMsgGameCenter.text = "Sorry! Data has not been posted \non Game Center";


      
            dlgBoxGameCenter.rectOkYes = GS.getBoundingRect(tDlgOkYesGameCenter, camSelection);
            dlgBoxGameCenter.Open(GS.DialogBox.DialogContext.GameCenter, tDlgTitleGameCenter.text,
                tDlgMsgGameCenter.text);
    }

    /// <summary>
    /// Coroutine that shows the profile photo and downloads it only once. After a successful
    /// download it writes the bytes to a fixed file under persistentDataPath, records the path, url
    /// and flag, saves the profile, and then reads the file back for display. On a download error
    /// nothing is stored and the flag stays false, so the next call tries again.
    /// </summary>
    public IEnumerator GetPhoto(string url)
    {
        if (_PGS.CurrentProfile.IsPhotoDownloaded == false)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                File.WriteAllBytes(Application.persistentDataPath + "/ProfilePhoto.jpg", www.bytes);
                _PGS.CurrentProfile.PhotoPath = Application.persistentDataPath + "/ProfilePhoto.jpg";
                _PGS.CurrentProfile.PhotoUrl = url;
                _PGS.CurrentProfile.IsPhotoDownloaded = true;
                _PGS.SavePlayerPrefabs();
                // LoadImage resizes this zero-size texture to the image's own size.
                Texture2D tex = new Texture2D(0, 0);
                byte[] imageData = File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
                if (imageData != null)
                {
                    tex.LoadImage(imageData);
                    ProfilePic.mainTexture = tex;
                }

            }
        }
        else
        {
            // Later calls read the saved file at PhotoPath instead of downloading it again.
            Texture2D tex = new Texture2D(0, 0);
            byte[] imageData = File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
            if(imageData!=null)
            {
                tex.LoadImage(imageData);
                ProfilePic.mainTexture = tex;
            }
        }
    }


  
}
