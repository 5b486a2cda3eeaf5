/*
 * Runs the main menu one frame at a time. It reads the left mouse button as a touch and turns it
 * into four screen positions with y measured from the top. It then hit-tests those positions
 * against rects to move a three-level page state: level_0 is the page, level_1 the section and
 * level_2 the sub-page. Open dialogs are checked first and end the frame early, so they block all
 * other input; after that come the first-run difficulty picker or the base tabs, the background
 * slide, building or switching the current page, and the current section's own work. A later pass
 * handles the record tabs, then the record tables scroll, vibration toggles and the tilt control
 * is hidden outside Controls. Many branches read positions that are valid for one frame only, so
 * the sampling near the top must run before every hit test.
 */
using System;
using UnityEngine;
using System.IO;

using IxlaVel.Gaming.Engine;


public partial class MainMenuUI : MonoBehaviour
{
    /// <summary>
    /// Unity calls Update once per rendered frame. Taps are detected from frame-specific positions:
    /// posTch in the press frame, posTchUp in the release frame, posTchDown in every held frame,
    /// and posTchBegan kept from the last press. Because of this, most buttons fire once per press
    /// or once per release rather than in every frame the finger is down.
    /// </summary>
    public void Update()
    {
        #region Checking swip timer
        // Once isSwipe is set elsewhere, it stays true until about one second of summed frame time
        // has passed, then clears. At 60 frames per second that is roughly 60 frames. This block
        // runs before the layer check, so the timer keeps counting while another layer is on top.
        if (isSwipe)
        {
            // The timer grows by the frame's duration, so the one-second window does not depend on
            // frame rate.
            if (swipeTimer < 1)
            {
                swipeTimer += Time.deltaTime;
            }
            else
            {
                isSwipe = false;
                // Zeroing the timer when the window expires lets the next swipe start a fresh
                // one-second window.
                swipeTimer = 0;
            }
        }
        else
        {
            // While no swipe is active the timer is held at zero, so a swipe always starts timing
            // from the beginning.
            swipeTimer = 0;
        }
        #endregion

        // When the engine's current layer is anything other than "Base", nothing below runs: no
        // menu input, no page building and no background animation this frame.
        if (GameEngine.CurrentLayer != "Base")
            return;

        #region Touch and swipe

        #region Start/Began touch
        // GetMouseButtonDown is true only in the frame the button goes down. posTch therefore
        // holds a real position for that single frame and vInvalid otherwise, which stops
        // press-based buttons from firing again while the finger is held.
        if (Input.GetMouseButtonDown(0))
        {
            isTouchUp = false;
            posTch.x = Input.mousePosition.x;
            // Unity's mousePosition counts y from the bottom of the screen; subtracting it from
            // Screen.height counts from the top, matching the top-based rects in the hit tests. On
            // a 720-pixel-high screen, a mouse y of 700 becomes 20.
            posTch.y = Screen.height - Input.mousePosition.y;
            
            // posTchBegan is not reset to vInvalid in this method, so it holds the last press
            // point across frames. Buttons that test both posTchBegan and posTchUp fire only when
            // the press and the release both fall inside them, which lets the user cancel by
            // sliding off before lifting.
            posTchBegan = posTch; 
        }
        else
            posTch = vInvalid;
        #endregion

        #region Up touch
        // GetMouseButton is true in every frame the button is held, including the press frame.
        // posTchDown is therefore the live finger position, used for dragging the audio knobs, the
        // control strip and the record tables.
        if (Input.GetMouseButton(0))
        {
            // Holding clears the release flag, like a press does.
            isTouchUp = false;
            posTchDown.x = Input.mousePosition.x;
            posTchDown.y = Screen.height - Input.mousePosition.y;
        }
        else
            posTchDown = vInvalid;
        #endregion

        #region mouse button up
        // posTchUp is valid only in the release frame. isTouchUp set here stays true in the frames
        // after release, because only the press and held branches clear it; the Controls section
        // relies on that to keep easing the strip after the finger lifts.
        if (Input.GetMouseButtonUp(0))
        {
            isTouchUp = true;
            posTchUp.x = Input.mousePosition.x;
            posTchUp.y = Screen.height - Input.mousePosition.y;
        }
        else
            posTchUp = vInvalid;
        #endregion

        #region resetting
        // The reset confirmation dialog is checked before anything else. Whenever its dlgState is
        // None, the frame ends here after its two buttons are tested, so no other menu control
        // reacts. With any other state the frame continues, and the Data section further down acts
        // on OkYes or CancelNo and closes the dialog.
        switch (dlgResetConfirm.dlgState)
        {
            case GS.DialogBox.DialogState.None:
                {
                    // Both points must lie inside the Yes rect. Since posTchUp is vInvalid outside
                    // the release frame, the state changes at most once per release, and a press
                    // that started elsewhere does not count.
                    if(dlgResetConfirm.rectOkYes.Contains(posTchBegan) && dlgResetConfirm.rectOkYes.Contains(posTchUp))
                    {
                        asClickSound.Play();
                        // Setting OkYes lets the next frame pass this modal check and reach the
                        // Data section, where the matching reset runs.
                        dlgResetConfirm.dlgState = GS.DialogBox.DialogState.OkYes;
                    }
                    else if(dlgResetConfirm.rectCancelNo.Contains(posTchBegan) && dlgResetConfirm.rectCancelNo.Contains(posTchUp))
                    {
                        asClickSound.Play();
                        // CancelNo likewise lets the frame through so the Data section can close
                        // the dialog without resetting anything.
                        dlgResetConfirm.dlgState = GS.DialogBox.DialogState.CancelNo;
                    }
                }
                return;
        }
        #endregion

        #region Store/InApp
        // The in-app dialog is modal only while the section is Store. Its Yes button also requires
        // the button object to be active. The restore flow below hides that button, so while the
        // restore message shows, a tap cannot set OkYes from here and the frame still returns.
        if (level_1 == Level1.Store)
        {
            switch (dlgBoxInApp.dlgState)
            {
                case GS.DialogBox.DialogState.None:
                    // With state None the frame returns whether or not Yes was hit, blocking the
                    // store's buy buttons behind the dialog.
                    if (tDlgBoxOkYes.gameObject.active && dlgBoxInApp.rectOkYes.Contains(posTchBegan) && dlgBoxInApp.rectOkYes.Contains(posTchUp))
                    {
                        asClickSound.Play();
                        dlgBoxInApp.dlgState = GS.DialogBox.DialogState.OkYes;
                    }
                    return;
            }
        }
        #endregion

        // Two more sub-pages own dialogs, and like the ones above they end the frame while their
        // state is None.
        switch (level_2)
        {
            #region Global Records Containts
            case Level2.RecordsGlobal:
                // On the global records page the social-network dialog is tested first. The
                // confirmation dialog below is reached only once this one's state is no longer
                // None.
                switch(dlgBoxSocialNetwork.dlgState)
                {
                    case GS.DialogBox.DialogState.None:
                        if (tDlgOkYesSocialNetwork.gameObject.active && dlgBoxSocialNetwork.rectOkYes.Contains(posTchBegan) && dlgBoxSocialNetwork.rectOkYes.Contains(posTchUp))
                        {
                            asClickSound.Play();
                            dlgBoxSocialNetwork.dlgState = GS.DialogBox.DialogState.OkYes;

                            // Accepting this dialog also removes the file at pathToImage. The
                            // File.Exists check keeps File.Delete from running on a path that is
                            // not there.
                            if(File.Exists(pathToImage))
                                File.Delete(pathToImage);
                        }
                        return;
                }
                
                // Yes and Cancel each need their button object active, as well as press and
                // release inside the rect. The else-if makes Yes win if the two rects overlap.
                switch (dlgConfirmation.dlgState)
                {
                    case GS.DialogBox.DialogState.None:
                        if (tDlgConfirmationOkYes.gameObject.active && dlgConfirmation.rectOkYes.Contains(posTchBegan) && dlgConfirmation.rectOkYes.Contains(posTchUp))
                        {
                            asClickSound.Play();
                            dlgConfirmation.dlgState = GS.DialogBox.DialogState.OkYes;

                        }
                        else if (tDlgConfirmationCancelNo.gameObject.active && dlgConfirmation.rectCancelNo.Contains(posTchBegan) && dlgConfirmation.rectCancelNo.Contains(posTchUp))
                        {
                            asClickSound.Play();
                            dlgConfirmation.dlgState = GS.DialogBox.DialogState.CancelNo;
                        }
                        return;
                }
                
                // The break is reached only when neither global-page dialog is in the None state,
                // letting the frame continue to the menu logic.
                break;
            #endregion

            #region Records
            case Level2.RecordsLocal:
                // The local records page has one dialog with only a Yes button. Its OkYes result
                // is closed later, in the record-tab pass.
                switch(dlgBoxGameCenter.dlgState)
                {
                    case GS.DialogBox.DialogState.None:
                        if(tDlgOkYesGameCenter.gameObject.active && dlgBoxGameCenter.rectOkYes.Contains(posTchBegan) && dlgBoxGameCenter.rectOkYes.Contains(posTchUp))
                        {                            
                            asClickSound.Play();
                            dlgBoxGameCenter.dlgState = GS.DialogBox.DialogState.OkYes;
                        }
                        return;
                }
                break;
            #endregion
        }

        // While the wait text is shown and not empty, the frame stops here. The menu ignores input
        // and also skips the background, page and section updates until the text is cleared or
        // hidden.
        if (tmWait.gameObject.active && tmWait.text != string.Empty)
            return;
        #endregion

        #region first time play
        // On the first run the menu shows only the difficulty picker and a continue panel. level_0
        // None keeps the page switch below in its first-run branch, and the play mode is forced to
        // QuickRace every frame until Continue is pressed.
        if (GS.blnFirstTimePlay)
        {
            // The panel's parent is activated recursively once; the check avoids walking the
            // hierarchy every frame.
            if (!tContinue.parent.gameObject.active)
                tContinue.parent.gameObject.SetActiveRecursively(true);

            level_0 = Level0.None;
            GS.selectionStatus.playMode = GS.SelectionStatus.PlayMode.QuickRace;

            // Difficulty rows react on the press frame (posTch), not on release. Each row moves
            // the shared selection marker to its own y and keeps the marker's x and z, so the
            // marker only slides vertically.
            if (rectISDiffBeginner.Contains(posTch))
            {
                asClickSound.Play();
                v3ISDiffSelection = tISDiffSelection.position;
                v3ISDiffSelection.y = tISDiffBeginner.position.y;
                tISDiffSelection.position = v3ISDiffSelection;
                // The chosen level is stored as the enum's integer text in the last slot of
                // GS.unlockData, and the whole array is written back to file before GS.diffLevel
                // changes. Set_Diff_GameRound then runs with the new level already in place.
                GS.unlockData[GS.unlockData.Length-1] = ((int)GS.DiffLevel.Beginner).ToString();
                _PGS.SaveDataToFile(file.GetFileName(), GS.unlockData);

                GS.diffLevel = GS.DiffLevel.Beginner;
                Set_Diff_GameRound();
            }
            else if (rectISDiffIntermediate.Contains(posTch))
            {
                asClickSound.Play();
                v3ISDiffSelection = tISDiffSelection.position;
                v3ISDiffSelection.y = tISDiffIntermediate.position.y;
                tISDiffSelection.position = v3ISDiffSelection;
                GS.unlockData[GS.unlockData.Length - 1] = ((int)GS.DiffLevel.Intermediate).ToString();
                _PGS.SaveDataToFile(file.GetFileName(), GS.unlockData);

                GS.diffLevel = GS.DiffLevel.Intermediate;
                Set_Diff_GameRound();
            }
            else if (rectISDiffExpert.Contains(posTch))
            {
                asClickSound.Play();
                v3ISDiffSelection = tISDiffSelection.position;
                v3ISDiffSelection.y = tISDiffExpert.position.y;
                tISDiffSelection.position = v3ISDiffSelection;
                GS.unlockData[GS.unlockData.Length-1] = ((int)GS.DiffLevel.Expert).ToString();
                _PGS.SaveDataToFile(file.GetFileName(), GS.unlockData);

                GS.diffLevel = GS.DiffLevel.Expert;
                Set_Diff_GameRound();
            }
        }
        #endregion first time play
        else
        {
        #region BASE ------------------------------
        // Base tabs are tested with else-if in a fixed order, so one press selects at most one
        // tab. All of them react on the press frame.
        if (rectQuickRace.Contains(posTch))
        {
            // When coming from career mode, the lap count is reset to 2 and the lap selector to
            // its first slot. This agrees with the slot-to-laps rule below, where slot 0 gives 2
            // laps.
            if(_PGS.isCareerMode)
            {
                 GS.selectionStatus.totalLaps = 2;
                 tLapSelector.position = posLapSelector[0];
            }
            asClickSound.Play();
            // Set_Diff_GameRound runs on every base tab press that starts a race mode, whichever
            // mode was active before.
            Set_Diff_GameRound();
            // The first 10 entries of LockedText are shown in Quick Race and hidden
            // in Career. Only those entries are touched; any beyond that count are left as they
            // are.
            for(int i = 0; i < 10; i++)
            {
                LockedText[i].enabled = true;
            }

            // The page value set here picks the background target and the page branch used later
            // in this same frame.
            level_0 = Level0.QuickRace;
            LockedFrance.SetActive(false);
            // SetCareerStickers runs before isCareerMode is cleared on the next line, so in this
            // frame it still sees the previous mode's flag.
            SetCareerStickers();
            _PGS.isCareerMode = false;

            #region Laps from the lap selector
            // The lap count is recovered from where the selector sits: the slot whose stored x
            // equals the selector's x gives i + 2 laps, so slot 2 gives 4. Exact float equality
            // holds because both assignments of the selector in this method copy a posLapSelector
            // entry. If no slot matches, totalLaps keeps its old value.
            for (int i = 0; i < rectLapSelector.Length; i++)
            {
                if (tLapSelector.position.x == posLapSelector[i].x)
                {
                    GS.selectionStatus.totalLaps = i + 2;
                    break;
                }
            }

            #endregion
        }
        else if (rectCareerMode.Contains(posTch))
        {
            asClickSound.Play();
            // Career also recomputes the difficulty round on entry, before the mode flag is set at
            // the end of this branch.
            Set_Diff_GameRound();  
         
            for (int i = 0; i < 10; i++)
            {
                LockedText[i].enabled = false;
            }
            // level_0 is set before the France check below so the check sees career mode.
            level_0 = Level0.CareerMode;

            #region HACK to set france locked state
            // When IsFranceOnlyForPractice is set, career mode shows the France lock. If France is
            // the current circuit, the selection is moved from it to Florida.
            if(IsFranceOnlyForPractice)
            {
            LockedFrance.SetActiveRecursively(true);
            #region HACK
            if (GS.selectionStatus.circuitNumber == GS.SelectionStatus.Tracks.France && level_0 == Level0.CareerMode)
            {
                GS.selectionStatus.circuitNumber = GS.SelectionStatus.Tracks.Florida;
                // The circuit carousel lists circuits in reverse order, so the index is counted
                // from the end. With 10 positions, circuit value 0 maps to index 9 and value 3 to
                // index 6. prevCircuitSelection is set to the same circuit value.
                sgCircuit.curIndex = sgCircuit.lerpPos.Length - ((int)GS.selectionStatus.circuitNumber + 1);
                prevCircuitSelection = (int)GS.selectionStatus.circuitNumber;
                // Both carousel helper scripts are switched on, with zoom on the second one only.
                sgCircuit.scripts[1].enabled = true;
                sgCircuit.scripts[0].enabled = true;
                sgCircuit.scripts[1].blnZoom = true;
                sgCircuit.scripts[0].blnZoom = false;                
            }
            #endregion
            }
            #endregion
            // The career flag is set last, after the lock handling.
            _PGS.isCareerMode = true;
        }
        else if (rectSettings.Contains(posTch))
        {
            // Settings and Store only change the page value here; their page branches do the rest
            // of the setup.
            asClickSound.Play();
            level_0 = Level0.Settings;
        }
        else if (rectRecords.Contains(posTch))
        {
            asClickSound.Play();
            level_0 = Level0.Records;

            // Opening Records also requests a full-screen ad under the "scorelist" key.
            AdsManager.displayFullScreenAds("scorelist");
        }
        else if (rectHelp.Contains(posTch))
        {
            asClickSound.Play();
            level_0 = Level0.Help;
            // isWaitForHelp is raised and the WaitForHelp coroutine started. While the flag is
            // true, the Credits tab on the Help page ignores taps, including the synthetic tap
            // that the Help setup places on it.
            isWaitForHelp = true;
            StartCoroutine(WaitForHelp());
        }
        else if (rectStore.Contains(posTch))
        {
            asClickSound.Play();
            level_0 = Level0.Store;
        }

        // In base mode the main menu root is set active every frame, even when no tab was hit.
        goMainMenu.active = true;
        #endregion
        }

        #region Animating background
        // The background slides toward the position stored for the current page. vBgPosX is
        // indexed by the Level0 value, so it needs an entry for every page value. Lerp by
        // deltaTime * smooth closes a fixed share of the gap each frame; with smooth 5 at 60 fps
        // that is about 8% of the remaining distance. The slide slows as it nears the target and
        // stops once within 0.0001 on x.
        if (level_0 != Level0.None)
        {
            if (Mathf.Abs(tBgImage.position.x - vBgPosX[(int)level_0].x) > 0.0001f)
            {
                tBgImage.position = Vector3.Lerp(tBgImage.position, vBgPosX[(int)level_0], Time.deltaTime * smooth);
            }
        }
        #endregion
        
        // Each page has a setup block that runs once on entry, followed by its own tab and button
        // checks, which run every frame.
        switch(level_0)
        {
            #region First Time Play
            case Level0.None:
                // On the first-run page every page root and the page-control dots are hidden, and
                // the selection camera is switched off, so only the difficulty picker and the
                // continue panel remain.
                goQuickRace.SetActiveRecursively(false);
                goCareerMode.SetActiveRecursively(false);
                goSettings.SetActiveRecursively(false);
                goRecords.SetActiveRecursively(false);
                goHelp.SetActiveRecursively(false);
                goStore.SetActiveRecursively(false);
                goPageControls.SetActiveRecursively(false);
                camSelection.enabled = false;

                // Continue reacts on release. It moves to Quick Race, clears the first-run flag so
                // later frames take the base branch, syncs the controls and destroys the panel.
                // The return below still ends this frame, so the Quick Race setup runs on the next
                // one.
                if(rectContinue.Contains(posTchUp))
                {
                    asClickSound.Play();
                    level_0 = Level0.QuickRace;
                    GS.blnFirstTimePlay = false;
                    SyncUIControls();
                    Destroy(tContinue.parent.gameObject);
                }

                // Both records headers get the upper-cased display name every frame. The
                // input-screen label gets it unchanged, and only when that reference is assigned.
                tmRecordsProfileName.text = tmGlobalRecordsProfileName.text = GS.UserInfo.displayName.ToUpper();

                if (tmInputScreenProfileName)
                {
                    tmInputScreenProfileName.text = GS.UserInfo.displayName;
                }

                // Returning here skips the section switch, the record scrolling and the vibration
                // check for the whole first-run period.
                return;                
            #endregion
            #region Quick Race
            case Level0.QuickRace:
                // The page-control dots belong only to the Controls section, so each non-settings
                // page hides them every frame.
                goPageControls.SetActiveRecursively(false);

                #region For Android
                // A bottom bar is shown at aspect ratios of 1.6 or more, for example 16:9 (about
                // 1.78), but not at 3:2 (1.5).
                if (camMain.camera.aspect >= 1.6f)
                {
                    goMainMenuBottom.SetActiveRecursively(true);
                }
                #endregion

                #region Activing all objects lap selection
                // At aspect 1.5 or more the page is set up once. The guard is the first child of
                // goQuickRace being inactive, which stops being true after the recursive
                // activation. Every other page is switched off recursively and then only its root
                // is switched back on, leaving those roots active with their children hidden.
                if (camMain.camera.aspect >= 1.5f && !goQuickRace.transform.GetChild(0).gameObject.active)
                {
                    goQuickRace.SetActiveRecursively(true);

                    goCareerMode.SetActiveRecursively(false);
                    goCareerMode.active = true;
                    goSettings.SetActiveRecursively(false);
                    goSettings.active = true;
                    goRecords.SetActiveRecursively(false);
                    goRecords.active = true;
                    goHelp.SetActiveRecursively(false);
                    goHelp.active = true;
                    goStore.SetActiveRecursively(false);
                    goStore.active = true;

                    // Both record table cameras are switched off while this page is built.
                    camRecordsScrollLocal.enabled = false;
                    camRecordsScrollGlobal.enabled = false;

                    #region ALWAYS
                    // The Start Race button is shown for race pages and hidden by Settings,
                    // Records, Help and Store.
                    if (!trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(true);
                    #endregion

                    // Entry starts on the kart section with the pointer on the first tab. Titles
                    // are set before EnableSelectables runs.
                    level_1 = Level1.KartSelection;
                    tSectionPointer.position = vSectionPointer2[0];
                    SetTitles_Races();
                    EnableSelectables();                    
                }

                // This separate check fires whenever the page root itself is inactive. It hides
                // the other pages, shows this root without its children, turns off the record
                // cameras and the local scrollbar, and then chooses the kart section.
                if (!goQuickRace.active)
                {
                    goSettings.SetActiveRecursively(false); 
                    goRecords.SetActiveRecursively(false);
                    goHelp.SetActiveRecursively(false);
                    goStore.SetActiveRecursively(false);
                    goQuickRace.active = true;
                    goCareerMode.active = false;

                    camRecordsScrollLocal.enabled = false;
                    camRecordsScrollGlobal.enabled = false;

                    ScrollBarRecordsLocal.gameObject.active = false;

                    if(goSettings.active)
                    {
                        goSettings.SetActiveRecursively(false);                        
                    }
                    else if(goRecords.active)
                    {
                        goRecords.SetActiveRecursively(false);                        
                    }
                    else if (goHelp.active)
                    {
                        goHelp.SetActiveRecursively(false);                        
                    }
                    else if (goStore.active)
                    {
                        goStore.SetActiveRecursively(false);
                    }

                    // The Start Race button is reactivated here as in the wide-screen setup.
                    if (!trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(true);

                    level_1 = Level1.KartSelection;
                    tSectionPointer.position = vSectionPointer2[0];
                    SetTitles_Races();
                    EnableSelectables();
                }
                #endregion Activating

                #region Career Stickers
                // Career stickers are refreshed every frame while this page is open.
                SetCareerStickers();
                #endregion

                // Section tabs react on the press frame; Start Race needs both press and release
                // inside its rect.
                if (rectSection2[0].Contains(posTch))
                {
                    asClickSound.Play();

                    // Picking the kart tab switches the section pass to the kart carousel from the
                    // next check down in this same frame.
                    level_1 = Level1.KartSelection;
                    tSectionPointer.position = vSectionPointer2[0];

                    EnableSelectables();
                }
                else if (rectSection2[1].Contains(posTch))
                {
                    asClickSound.Play();

                    // Picking the circuit tab brings in the unit switch, the circuit carousel and
                    // the lap controls in the section pass.
                    level_1 = Level1.CircuitSelection;
                    tSectionPointer.position = vSectionPointer2[1];

                    EnableSelectables();
                }
                else if (rectStartRace.Contains(posTchBegan) && rectStartRace.Contains(posTchUp))
                {
                    asClickSound.Play();
                    // If the status entry for the selected circuit is -1, pressing Start moves the
                    // player to the circuit section instead of starting. Any other value starts
                    // the race.
                    if(_statusCktNum[(int)GS.selectionStatus.circuitNumber] == -1)
                    {
                        level_1 = Level1.CircuitSelection;
                        tSectionPointer.position = vSectionPointer2[1];
                        EnableSelectables();
                    }
                    else
                    {
                        // The play mode is set and preferences are written before StartRace is
                        // called.
                        GS.selectionStatus.playMode = GS.SelectionStatus.PlayMode.QuickRace;
                        GS.SetPlayerPrefsData();
                        StartRace();
                    }
                }                
                break;
            #endregion

            #region Career Mode
            // The career page follows the same structure as Quick Race, with its setup guarded by
            // goCareerMode's first child.
            case Level0.CareerMode:
                goPageControls.SetActiveRecursively(false);

                #region Activing all objects KS
                if (camMain.camera.aspect >= 1.5f && !goCareerMode.transform.GetChild(0).gameObject.active)
                {
                    // Quick Race's root stays on with its children hidden, matching the
                    // wide-screen layout where every page root remains active.
                    goQuickRace.SetActiveRecursively(false);
                    goQuickRace.active = true;
                    goCareerMode.SetActiveRecursively(true);                    
                    goSettings.SetActiveRecursively(false);
                    goSettings.active = true;
                    goRecords.SetActiveRecursively(false);
                    goRecords.active = true;
                    goHelp.SetActiveRecursively(false);
                    goHelp.active = true;
                    goStore.SetActiveRecursively(false);
                    goStore.active = true;

                    #region ALWAYS
                    if (!trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(true);
                    #endregion

                    level_1 = Level1.KartSelection;
                    tSectionPointer.position = vSectionPointer2[0];
                    SetTitles_Races();
                    EnableSelectables();
                }
                else if (!goCareerMode.active)
                {
                    goQuickRace.active = false;
                    goCareerMode.active = true;

                    if (goSettings.active)
                    {
                        goSettings.SetActiveRecursively(false);                        
                    }
                    else if (goRecords.active)
                    {
                        goRecords.SetActiveRecursively(false);                        
                    }
                    else if (goHelp.active)
                    {
                        goHelp.SetActiveRecursively(false);                        
                    }
                    else if (goStore.active)
                    {
                        goStore.SetActiveRecursively(false);
                    }

                    // As on Quick Race, entry shows Start Race and starts on the kart section.
                    if (!trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(true);

                    level_1 = Level1.KartSelection;
                    tSectionPointer.position = vSectionPointer2[0];
                    SetTitles_Races();
                    EnableSelectables();
                }
                #endregion

                if (rectSection2[0].Contains(posTch))
                {
                    asClickSound.Play();

                    level_1 = Level1.KartSelection;
                    tSectionPointer.position = vSectionPointer2[0];

                    EnableSelectables();
                }
                else if (rectSection2[1].Contains(posTch))
                {
                    asClickSound.Play();

                    level_1 = Level1.CircuitSelection;
                    tSectionPointer.position = vSectionPointer2[1];

                    EnableSelectables();
                }
                else if (rectStartRace.Contains(posTchBegan) && rectStartRace.Contains(posTchUp))
                {
                    asClickSound.Play();
                    // The same -1 rule as Quick Race redirects to the circuit section instead of
                    // starting.
                    if(_statusCktNum[(int)GS.selectionStatus.circuitNumber] == -1)
                    {
                        level_1 = Level1.CircuitSelection;
                        tSectionPointer.position = vSectionPointer2[1];
                        EnableSelectables();
                    }
                    else
                    {
                        // Before starting, preferences are saved and SetGameRound runs. The
                        // profile's isCarrierPlayed flag is set and saved the first time only, so
                        // later starts skip that save.
                        GS.SetPlayerPrefsData();
                        SetGameRound();
                        
                        if(!_PGS.CurrentProfile.isCarrierPlayed)
                        {
                            _PGS.CurrentProfile.isCarrierPlayed = true;
                            _PGS.SavePlayerPrefabs();
                        }
                        StartRace();
                    }
                }
                break;
            #endregion

            #region Settings
            // The Settings page is set up when goLogoText is inactive at aspect 1.5 or more.
            // Otherwise the second branch runs if the page root is inactive. Both land on the
            // Profile section.
            case Level0.Settings:
                if (camMain.camera.aspect >= 1.5f && !goLogoText.active)
                {
                    goQuickRace.SetActiveRecursively(false);
                    goQuickRace.active = true;
                    goCareerMode.SetActiveRecursively(false);
                    goCareerMode.active = true;
                    goSettings.SetActiveRecursively(true);
                    goRecords.SetActiveRecursively(false);
                    goRecords.active = true;
                    goHelp.SetActiveRecursively(false);
                    goHelp.active = true;
                    goStore.SetActiveRecursively(false);
                    goStore.active = true;

                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    // Selectables are disabled only while the selection camera is on, so the call
                    // is skipped when they are already off.
                    if(camSelection.enabled)
                        DisableSelectables();

                    // Entering Settings resets the section to Profile, whatever section was open
                    // last time.
                    level_1 = Level1.Profile;

                    // The profile picture falls back to the default image unless the account's
                    // RegType is facebook in any letter case.
                    if(_PGS.CurrentProfile.RegType.ToLower() != "facebook")
                       ProfilePic.mainTexture = DefaultProfilePic;

                    // The five section labels share two materials: the selected label is yellow
                    // and the others white. Profile starts selected.
                    tSectionPointer.position = vSectionPointer4[0];
                    rndTextAudio.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextDifficulty.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextProfile.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                    rndTextControls.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextData.sharedMaterial = matFont_OpenSans_Bold_White;

                    goAudio.SetActiveRecursively(false);
                    goDifficulty.SetActiveRecursively(false);
                    
                    // Only the profile panel is shown. Its edit sub-panel and dialog stay hidden
                    // until chosen, and the tilt object is hidden because Controls is not open.
                    goProfile.SetActiveRecursively(true);
                    goSubProfile_EditProfile.SetActiveRecursively(false);
                    profileDialogBox.SetActiveRecursively(false);
                    goControls.SetActiveRecursively(false);
                    goData.SetActiveRecursively(false);
                    TiltSensitivityObject.SetActive(false);
                    goPageControls.SetActiveRecursively(false);
                    // Profile buttons depend on the account. A display name of "Guest" shows
                    // sign-up and log-in. Any other account whose RegType is not exactly "EMail"
                    // shows only Change Profile, moved to midPos. EMail accounts show both Change
                    // and Edit. The "EMail" test is case-sensitive, while the facebook test above
                    // is not.
                    if(GS.UserInfo.displayName=="Guest")
		            {
		            	goChangeProfile.active=false;
		            	goEditProfile.active=false;
		            	goSignUp.active=true;
		            	goLogin.active=true;
		            }
		            
		            else if(GS.UserInfo.displayName!="Guest" && _PGS.CurrentProfile.RegType!="EMail")
		            {
		      		 	goChangeProfile.transform.position=midPos;
		            	goEditProfile.active=false;
		            	goChangeProfile.active=true;
		            	goSignUp.active=false;
		            	goLogin.active=false;
		            }
		            
		            else
		            {
		            	goChangeProfile.active=true;
		            	goEditProfile.active=true;
		            	goSignUp.active=false;
		            	goLogin.active=false;
		            }
		            
                    SetTitles_Races();
                }
                else if (!goSettings.active)
                {
                    // Race page roots are switched off, and the settings page is shown with its
                    // children.
                    goQuickRace.active = false;
                    goCareerMode.active = false;
                    goSettings.SetActiveRecursively(true);

                    
                    // Only the first active page found is hidden by this chain.
                    if (goRecords.active)
                    {
                        goRecords.SetActiveRecursively(false);                        
                    }
                    else if (goHelp.active)
                    {
                        goHelp.SetActiveRecursively(false);                        
                    }
                    else if (goStore.active)
                    {
                        goStore.SetActiveRecursively(false);
                    }


                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    if(camSelection.enabled)
                        DisableSelectables();

                    level_1 = Level1.Profile;
                    
                   if(_PGS.CurrentProfile.RegType.ToLower() != "facebook")
                       ProfilePic.mainTexture = DefaultProfilePic;

                    tSectionPointer.position = vSectionPointer4[0];
                   rndTextAudio.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextDifficulty.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextProfile.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                    rndTextControls.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextData.sharedMaterial = matFont_OpenSans_Bold_White;

                    goAudio.SetActiveRecursively(false);
                    goDifficulty.SetActiveRecursively(false);
                    goControls.SetActiveRecursively(false);
                    goProfile.SetActiveRecursively(true);
                    goSubProfile_EditProfile.SetActiveRecursively(false);
                    profileDialogBox.SetActiveRecursively(false);
                    goData.SetActiveRecursively(false);
                    goPageControls.SetActiveRecursively(false);
                    
                    // The same three account cases as in the wide-screen setup choose the profile
                    // buttons.
                    if(GS.UserInfo.displayName=="Guest")
		            {
		            	goChangeProfile.active=false;
		            	goEditProfile.active=false;
		            	goSignUp.active=true;
		            	goLogin.active=true;
		            }
		            
		             else if(GS.UserInfo.displayName!="Guest" && _PGS.CurrentProfile.RegType!="EMail")
		            {
		      		 	goChangeProfile.transform.position=midPos;
		            	goEditProfile.active=false;
		            	goChangeProfile.active=true;
		            	goSignUp.active=false;
		            	goLogin.active=false;
		            }
		            else
		            {
		            	goChangeProfile.active=true;
		            	goEditProfile.active=true;
		            	goSignUp.active=false;
		            	goLogin.active=false;
		            }
                    
                    SetTitles_Races();                    
                }
                #region Settings Swipe
                #region check4 profile alert
                // Section tabs react on the press frame and are ignored while
                // ProfileMainMenu.isMoveScreen is true. The single & with ! is a non-short-circuit
                // AND with the negated flag, which gives the same result as && !. The click plays
                // even when the tapped section is already open; the rebuild runs only on a change.
                if (rectSection4[0].Contains(posTch) &! ProfileMainMenu.isMoveScreen)
                {
                    asClickSound.Play();
                    if (level_1 != Level1.Profile)
                    {
                        level_1 = Level1.Profile;

                        tSectionPointer.position = vSectionPointer4[0];
                        rndTextAudio.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextDifficulty.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextProfile.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                        rndTextControls.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextData.sharedMaterial = matFont_OpenSans_Bold_White;

                        goAudio.SetActiveRecursively(false);
                        goDifficulty.SetActiveRecursively(false);

                        goProfile.SetActiveRecursively(true);
                        goSubProfile_EditProfile.SetActiveRecursively(false);
                        profileDialogBox.SetActiveRecursively(false);
                        goControls.SetActiveRecursively(false);
                        goData.SetActiveRecursively(false);
                        goPageControls.SetActiveRecursively(false);
                        
                        // Returning to Profile reapplies the account-dependent buttons, since
                        // another section may have been shown in between.
                        if(GS.UserInfo.displayName=="Guest")
			            {
			            	goChangeProfile.active=false;
			            	goEditProfile.active=false;
			            	goSignUp.active=true;
			            	goLogin.active=true;
			            }
			            
			          else if(GS.UserInfo.displayName!="Guest" && _PGS.CurrentProfile.RegType!="EMail")
			            {
			         	    goChangeProfile.transform.position=midPos;
			            	goEditProfile.active=false;
			            	goChangeProfile.active=true;
			            	goSignUp.active=false;
			            	goLogin.active=false;
			            }
			            else
			            {
			            	goChangeProfile.active=true;
			            	goEditProfile.active=true;
			            	goSignUp.active=false;
			            	goLogin.active=false;
			            }
                    }
                }

                #endregion
                else if (rectSection4[1].Contains(posTch) && !ProfileMainMenu.isMoveScreen)
                {
                    asClickSound.Play();
                    // Difficulty section: its panel is the only one shown. The row selection
                    // itself is handled in the section pass below.
                    if (level_1 != Level1.Difficulty)
                    {
                        level_1 = Level1.Difficulty;

                        tSectionPointer.position = vSectionPointer4[1];
                        rndTextAudio.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextDifficulty.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                        rndTextProfile.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextControls.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextData.sharedMaterial = matFont_OpenSans_Bold_White;

                        goAudio.SetActiveRecursively(false);
                        goDifficulty.SetActiveRecursively(true);
                        goProfile.SetActiveRecursively(false);
                        goSubProfile_EditProfile.SetActiveRecursively(false);
                        profileDialogBox.SetActiveRecursively(false);
                        goControls.SetActiveRecursively(false);
                        goData.SetActiveRecursively(false);
                        goPageControls.SetActiveRecursively(false);
                    }
                }
                else if (rectSection4[2].Contains(posTch) && !ProfileMainMenu.isMoveScreen)
                {
                    asClickSound.Play();
                    // Audio section: only the audio panel is shown. Knobs, switches and vibration
                    // are handled in the section pass and at the end of the frame.
                    if (level_1 != Level1.Audio)
                    {
                        level_1 = Level1.Audio;

                        tSectionPointer.position = vSectionPointer4[2];
                        rndTextAudio.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                        rndTextDifficulty.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextProfile.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextControls.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextData.sharedMaterial = matFont_OpenSans_Bold_White;

                        goAudio.SetActiveRecursively(true);
                        goDifficulty.SetActiveRecursively(false);
                        goProfile.SetActiveRecursively(false);
                        goSubProfile_EditProfile.SetActiveRecursively(false);
                        profileDialogBox.SetActiveRecursively(false);
                        goControls.SetActiveRecursively(false);
                        goData.SetActiveRecursively(false);
                        goPageControls.SetActiveRecursively(false);
                    }
                }
                else if (rectSection4[3].Contains(posTch)  && !ProfileMainMenu.isMoveScreen)
                {
                    asClickSound.Play();
                    // The Controls section is the only one that shows the page-control dots.
                    if (level_1 != Level1.Controls)
                    {
                        level_1 = Level1.Controls;

                        tSectionPointer.position = vSectionPointer4[3];
                        rndTextAudio.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextDifficulty.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextControls.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                        rndTextProfile.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextData.sharedMaterial = matFont_OpenSans_Bold_White;

                        goAudio.SetActiveRecursively(false);
                        goDifficulty.SetActiveRecursively(false);
                        goProfile.SetActiveRecursively(false);
                        goSubProfile_EditProfile.SetActiveRecursively(false);
                        profileDialogBox.SetActiveRecursively(false);
                        goControls.SetActiveRecursively(true);
                        goData.SetActiveRecursively(false);
                        goPageControls.SetActiveRecursively(true);

                        // Tilt sensitivity is shown for control layouts with index 0, 1 or 2 and
                        // hidden from index 3 on.
                        if (curIndexControls < 3)
                        {
                            TiltSensitivityObject.SetActive(true);
                        }
                        else
                        {
                            TiltSensitivityObject.SetActive(false);
                        }

                        #region Disp Only
                        // isAdjustControl is a one-shot. On the first visit, curIndexControls is
                        // set to the saved controlPad; the loop finds the index equal to its
                        // integer value, or leaves the index unchanged if it is past the end of
                        // tControlPads. The strip then takes one Lerp step toward that page, and
                        // the selection frame is moved onto that pad. The flag is cleared either
                        // way.
                        if (isAdjustControl)
                        {
                            for (int i = 0; i < tControlPads.Length; i++)
                            {
                                if ((int)GS.selectionStatus.controlPad == i)
                                {
                                    curIndexControls = i;
                                    break;
                                }
                            }

                            Vector3 vControls = Controls.localPosition;
                            // Only one step of the slide happens here. The Controls section pass
                            // keeps easing the strip in later frames after a release.
                            vControls.x = Mathf.Lerp(vControls.x, lerpPosControls[curIndexControls].x, Time.deltaTime * smooth);
                            Controls.localPosition = vControls;

                            Vector3 vPadPos = tControlPads[curIndexControls].position;
                            // The selection frame keeps its own z, so it stays at its depth while
                            // taking the pad's x and y.
                            vPadPos.z = tControlPadSelection.position.z;

                            tControlPadSelection.position = vPadPos;
                            // The chosen pad gets a fixed local scale, and the selection frame
                            // becomes its child so it moves with the strip.
                            tControlPads[curIndexControls].localScale = new Vector3(31.76f, 39.16f, 1f);
                            tControlPadSelection.parent = tControlPads[curIndexControls];
                            // The active page dot is placed on the current page's dot, 1 unit
                            // lower in z.
                            tPaginationActiveControls.position = new Vector3(tPageControls[curIndexControls].position.x, tPageControls[curIndexControls].position.y, tPageControls[curIndexControls].position.z - 1f);

                        }
                        isAdjustControl = false;
                        #endregion
                    }
                }
                else if (rectSection4[4].Contains(posTch)  && !ProfileMainMenu.isMoveScreen)
                {
                    asClickSound.Play();
                    if (level_1 != Level1.Data)
                    {
                        level_1 = Level1.Data;

                        tSectionPointer.position = vSectionPointer4[4];
                        rndTextAudio.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextDifficulty.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextProfile.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextControls.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextData.sharedMaterial = matFont_OpenSans_Bold_Yellow;

                        goAudio.SetActiveRecursively(false);
                        goDifficulty.SetActiveRecursively(false);
                        goProfile.SetActiveRecursively(false);
                        goSubProfile_EditProfile.SetActiveRecursively(false);
                        profileDialogBox.SetActiveRecursively(false);
                        goControls.SetActiveRecursively(false);
                        goData.SetActiveRecursively(true);
                        goPageControls.SetActiveRecursively(false);

                       // The reset description names the current difficulty through the enum's
                       // name, for example ending in "...difficulty 'Expert'. This cannot be
                       // undone."
                       tmResetCareerDescr.text = "Reset/clear your local scores, and re-lock all the tracks (except the first)\nfor the selected difficulty '" + GS.diffLevel + "'. This cannot be undone.";
                    }
                }
                #endregion                

                break;
            #endregion

            #region Records
            // Records page: setup is keyed on goLogoTextRecords at wide aspects and on goRecords
            // otherwise. The difficulty tab matching GS.diffLevel is highlighted, the local
            // sub-page chosen and its records fetched.
            case Level0.Records:
                goPageControls.SetActiveRecursively(false);

                #region Activing all objects level
                if (camMain.camera.aspect >= 1.5f && !goLogoTextRecords.active)
                {
                    goQuickRace.SetActiveRecursively(false);
                    goQuickRace.active = true;
                    goCareerMode.SetActiveRecursively(false);
                    goCareerMode.active = true;
                    goSettings.SetActiveRecursively(false);
                    goSettings.active = true;
                    goRecords.SetActiveRecursively(true);
                    goHelp.SetActiveRecursively(false);
                    goHelp.active = true;
                    goStore.SetActiveRecursively(false);
                    goStore.active = true;

                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    // Selectables are switched off before the page is rebuilt and switched back on
                    // after the records are fetched.
                    DisableSelectables();

                    goRecords.SetActiveRecursively(true);
                    // The highlight is rewritten only when level_1 is not already that difficulty.
                    // The local sub-page and the fetch below run either way.
                    switch(GS.diffLevel)
                    {
                        case GS.DiffLevel.Beginner:
                            if (level_1 != Level1.Beginner)
                            {
                                level_1 = Level1.Beginner;
                                rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                                rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_White;
                                tSectionPointer.position = vSectionPointer3[0];
                            }
                            break;
                        case GS.DiffLevel.Intermediate:
                            if (level_1 != Level1.Intermediate)
                            {
                                level_1 = Level1.Intermediate;
                                rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                                rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_White;
                                tSectionPointer.position = vSectionPointer3[1];
                            }
                            break;
                        case GS.DiffLevel.Expert:
                            if (level_1 != Level1.Expert)
                            {
                                level_1 = Level1.Expert;
                                rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                                tSectionPointer.position = vSectionPointer3[2];
                            }
                            break;
                    }
                    // Entry always opens the local sub-page, so the global page has to be chosen
                    // again on each visit.
                    level_2 = Level2.RecordsLocal;
                    FetchLocalRecords(GS.diffLevel);
                    EnableSelectables();
                    SetTitles_Races();
                }
                else if (!goRecords.active)
                {
                    goQuickRace.active = false;
                    goCareerMode.active = false;

                    if (goSettings.active)
                    {
                        goSettings.SetActiveRecursively(false);                        
                    }
                    else if (goHelp.active)
                    {
                        goHelp.SetActiveRecursively(false);                        
                    }
                    else if (goStore.active)
                    {
                        goStore.SetActiveRecursively(false);
                    }

                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    DisableSelectables();

                    // The narrow-aspect path rebuilds the same records page once its root is found
                    // inactive.
                    goRecords.SetActiveRecursively(true);
                    switch(GS.diffLevel)
                    {
                        case GS.DiffLevel.Beginner:
                            if (level_1 != Level1.Beginner)
                            {
                                level_1 = Level1.Beginner;
                                rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                                rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_White;
                                tSectionPointer.position = vSectionPointer3[0];
                            }
                            break;
                        case GS.DiffLevel.Intermediate:
                            if (level_1 != Level1.Intermediate)
                            {
                                level_1 = Level1.Intermediate;
                                rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                                rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_White;
                                tSectionPointer.position = vSectionPointer3[1];
                            }
                            break;
                        case GS.DiffLevel.Expert:
                            if (level_1 != Level1.Expert)
                            {
                                level_1 = Level1.Expert;
                                rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_White;
                                rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                                tSectionPointer.position = vSectionPointer3[2];
                            }
                            break;
                    }
                    level_2 = Level2.RecordsLocal;
                    FetchLocalRecords(GS.diffLevel);
                    EnableSelectables();
                    SetTitles_Races();
                }
                #endregion

                #region For Records Level 2 Changing
                // Difficulty tabs react on the local page (level_2 RecordsLocal, as entering
                // Records and each tab set it). They are skipped while their label renderer is
                // disabled, which happens on the global page.
                if (level_2 == Level2.RecordsLocal)
                {
                    if (rectSection3[0].Contains(posTch) && rndRecordsBeginner.enabled)
                    {
                        asClickSound.Play();

                        #region For Records Sticker
                        // A tab that is already shown is skipped, so repeated taps do not refetch
                        // the records.
                        if (level_1 != Level1.Beginner)
                        {
                            level_1 = Level1.Beginner;
                            rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                            rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_White;
                            rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_White;
                            tSectionPointer.position = vSectionPointer3[0];

                            level_2 = Level2.RecordsLocal;
                            // The fetch uses the tapped difficulty, not GS.diffLevel, so browsing
                            // records does not change the game difficulty.
                            FetchLocalRecords(GS.DiffLevel.Beginner);
                        }
                        #endregion                            
                    }
                    else if (rectSection3[1].Contains(posTch) && rndRecordsIntermediate.enabled)
                    {
                        asClickSound.Play();

                        #region For Records Sticker
                        if (level_1 != Level1.Intermediate)
                        {
                            level_1 = Level1.Intermediate;
                            rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_White;
                            rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                            rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_White;
                            tSectionPointer.position = vSectionPointer3[1];

                            level_2 = Level2.RecordsLocal;
                            FetchLocalRecords(GS.DiffLevel.Intermediate);
                        }
                        #endregion
                    }
                    else if (rectSection3[2].Contains(posTch) && rndRecordsExpert.enabled)
                    {
                        asClickSound.Play();

                        #region For Records Sticker
                        if (level_1 != Level1.Expert)
                        {
                            level_1 = Level1.Expert;
                            rndRecordsBeginner.sharedMaterial = matFont_OpenSans_Bold_White;
                            rndRecordsIntermediate.sharedMaterial = matFont_OpenSans_Bold_White;
                            rndRecordsExpert.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                            tSectionPointer.position = vSectionPointer3[2];

                            level_2 = Level2.RecordsLocal;
                            FetchLocalRecords(GS.DiffLevel.Expert);
                        }
                        #endregion
                    }
                }
                #endregion

                // The local/global toggle reacts on the press frame. The global sub-page needs a
                // non-guest account; guests get an alert and stay on the local page. The logout
                // call after the if/else runs on every press of the global tab, for guests and
                // registered users alike.
                if (rectRecordsLocalGlobal[0].Contains(posTch))
                {
                    asClickSound.Play();

                    level_2 = Level2.RecordsLocal;
                }
                else if (rectRecordsLocalGlobal[1].Contains(posTch))
                {
                    asClickSound.Play();
                    
                    if(GS.UserInfo.displayName != "Guest")
                    {
                        level_2 = Level2.RecordsGlobal;
                    }
                    else
                        EtceteraAndroid.showAlert("Go Karts", "Only Registered GarviZo Users can access the Global Records and LeaderBoards..!!", "OK");
                    FacebookAndroid.logout();
                }                
                
                break;
            #endregion

            #region Help
            // Help page: setup starts on the Manual section with no topic chosen and no sub-page.
            case Level0.Help:
                goPageControls.SetActiveRecursively(false);

                #region Activing all objects level
                if (camMain.camera.aspect >= 1.5f && !goLogoTextHelp.active)
                {
                    goQuickRace.SetActiveRecursively(false);
                    goQuickRace.active = true;
                    goCareerMode.SetActiveRecursively(false);
                    goCareerMode.active = true;
                    goSettings.SetActiveRecursively(false);
                    goSettings.active = true;
                    goRecords.SetActiveRecursively(false);
                    goRecords.active = true;
                    goHelp.SetActiveRecursively(true);
                    goStore.SetActiveRecursively(false);
                    goStore.active = true;

                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    if(camSelection.enabled)
                        DisableSelectables();

                    level_1 = Level1.Manual;
                    level_2 = Level2.None;
                    // Clearing the topic flag makes the Manual section show its topic buttons
                    // again.
                    blnManualTypeSelected = false;

                    tSectionPointer.position = vSectionPointer3[0];
                    rndTextAbout.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextManual.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                    rndTextCredits.sharedMaterial = matFont_OpenSans_Bold_White;
                    // posTch is moved one unit inside the corner of the second section rect, so
                    // the tab checks below see a tap there in this same frame. That tap selects
                    // Credits only if isWaitForHelp is false; opening Help from its base tab sets
                    // that flag, which blocks it.
                    posTch.x = rectSection3[1].x + 1f;
                    posTch.y = rectSection3[1].y + 1f;

                    goAbout.SetActiveRecursively(false);
                    goManual.SetActiveRecursively(true);
                    goCredits.SetActiveRecursively(false);
                    SetTitles_Races();
                }
                else if (!goHelp.active)
                {
                    goQuickRace.active = false;
                    goCareerMode.active = false;

                    if (goSettings.active)
                    {
                        goSettings.SetActiveRecursively(false);                        
                    }
                    else if (goRecords.active)
                    {
                        goRecords.SetActiveRecursively(false);                        
                    }
                    else if (goStore.active)
                    {
                        goStore.SetActiveRecursively(false);
                    }

                    goHelp.SetActiveRecursively(true);

                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    if(camSelection.enabled)
                        DisableSelectables();

                    level_1 = Level1.Manual;
                    level_2 = Level2.None;
                    blnManualTypeSelected = false;

                    tSectionPointer.position = vSectionPointer3[0];
                    rndTextAbout.sharedMaterial = matFont_OpenSans_Bold_White;
                    rndTextManual.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                    rndTextCredits.sharedMaterial = matFont_OpenSans_Bold_White;
                    posTch.x = rectSection3[1].x + 1f;
                    posTch.y = rectSection3[1].y + 1f;

                    goAbout.SetActiveRecursively(false);
                    goManual.SetActiveRecursively(true);
                    goCredits.SetActiveRecursively(false);
                    SetTitles_Races();
                }
                #endregion

                // Help tabs map rect 0 to Manual, rect 1 to Credits and rect 2 to About, and each
                // moves the pointer to its matching slot.
                if (rectSection3[2].Contains(posTch))
                {
                    asClickSound.Play();
                    if (level_1 != Level1.About)
                    {
                        level_1 = Level1.About;

                        tSectionPointer.position = vSectionPointer3[2];
                        tSectionPointer.position = vSectionPointer3[2];
                        rndTextAbout.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                        rndTextManual.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextCredits.sharedMaterial = matFont_OpenSans_Bold_White;

                        goAbout.SetActiveRecursively(true);
                        goManual.SetActiveRecursively(false);
                        goCredits.SetActiveRecursively(false);
                        // The tap rect for the About link is computed from its transform through
                        // the main camera only when About opens, after goAbout has been activated.
                        rectGarviZoLink = GS.getBoundingRect(trGarviZoLink, camMain);
                    }
                }
                else if (rectSection3[0].Contains(posTch))
                {
                    asClickSound.Play();
                    if (level_1 != Level1.Manual)
                    {
                        level_1 = Level1.Manual;

                        tSectionPointer.position = vSectionPointer3[0];
                        rndTextAbout.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextManual.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                        rndTextCredits.sharedMaterial = matFont_OpenSans_Bold_White;


                        goAbout.SetActiveRecursively(false);
                        goManual.SetActiveRecursively(true);
                        goCredits.SetActiveRecursively(false);
                    }
                }
                else if (rectSection3[1].Contains(posTch) && !isWaitForHelp)
                {
                    asClickSound.Play();
                    if (level_1 != Level1.Credits)
                    {
                        level_1 = Level1.Credits;

                        tSectionPointer.position = vSectionPointer3[1];
                        rndTextAbout.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextManual.sharedMaterial = matFont_OpenSans_Bold_White;
                        rndTextCredits.sharedMaterial = matFont_OpenSans_Bold_Yellow;

                        goAbout.SetActiveRecursively(false);
                        goManual.SetActiveRecursively(false);
                        goCredits.SetActiveRecursively(true);

                        {
	                        // The credits headings and names are upper-cased in place. Repeating
	                        // this on later visits changes nothing.
	                        TextMesh tmHeadings = tHelpCredits[0].FindChild("txtCreditsHeadings").GetComponent<TextMesh>();
	                        tmHeadings.text = tmHeadings.text.ToUpper();
	                        
	                        TextMesh tmNames = tHelpCredits[1].FindChild("txtCreditsNames").GetComponent<TextMesh>();
	                        tmNames.text = tmNames.text.ToUpper();
                        }

                        // Unused assets are released, the help camera is switched on and moved to
                        // the top of the credits, and the manual topic flag is cleared.
                        Resources.UnloadUnusedAssets();

                        camHelp.gameObject.active = true;
                        camHelp.enabled = true;
                        ResetHelpCameraPos(ref vManualCredits_Top);
                        blnManualTypeSelected = false;                      
                    }
                }
                
                break;
            #endregion

            #region InApp
            // Store page: setup is keyed on goLogoTextStore at wide aspects or on goStore
            // otherwise. The pointer and the Store label are both placed at the middle slot's x,
            // the section becomes Store and the store view moves to its top.
            case Level0.Store:
                goPageControls.SetActiveRecursively(false);

                #region Activing all objects InApp
                if (camMain.camera.aspect >= 1.5f && !goLogoTextStore.active)
                {
                    goQuickRace.SetActiveRecursively(false);
                    goQuickRace.active = true;
                    goCareerMode.SetActiveRecursively(false);
                    goCareerMode.active = true;
                    goSettings.SetActiveRecursively(false);
                    goSettings.active = true;
                    goRecords.SetActiveRecursively(false);
                    goRecords.active = true;
                    goHelp.SetActiveRecursively(false);
                    goHelp.active = true;
                    goStore.SetActiveRecursively(true);

                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    if (camSelection.enabled)
                        DisableSelectables();

                    tSectionPointer.position = vSectionPointer3[1];
                    // Only the label's x changes; it keeps its own y and z.
                    rndTextStore.transform.position = new Vector3(vSectionPointer3[1].x,
                                                                    rndTextStore.transform.position.y,
                                                                    rndTextStore.transform.position.z);
                    SetTitles_Races();
                    level_1 = Level1.Store;
                    ResetHelpCameraPos(ref vStoreUI_Top);
                }
                else if (!goStore.active)
                {
                    goQuickRace.active = false;
                    goCareerMode.active = false;

                    if (goSettings.active)
                    {
                        goSettings.SetActiveRecursively(false);
                    }
                    else if (goRecords.active)
                    {
                        goRecords.SetActiveRecursively(false);
                    }
                    else if (goHelp.active)
                    {
                        goHelp.SetActiveRecursively(false);
                    }

                    goStore.SetActiveRecursively(true);

                    if (trStartRace.gameObject.active)
                        trStartRace.gameObject.SetActiveRecursively(false);

                    if (camSelection.enabled)
                        DisableSelectables();

                    tSectionPointer.position = vSectionPointer3[1];
                    rndTextStore.transform.position = new Vector3(vSectionPointer3[1].x,
                                                                    rndTextStore.transform.position.y,
                                                                    rndTextStore.transform.position.z);
                    SetTitles_Races();
                    level_1 = Level1.Store;
                    ResetHelpCameraPos(ref vStoreUI_Top);
                }
                #endregion

                break;
            #endregion
        }

        // The section pass runs the current section's per-frame work for whichever page set
        // level_1.
        switch (level_1)
        {
            // With no section, the selection camera is switched off.
            case Level1.None:
                camSelection.enabled = false;
                break;

            case Level1.KartSelection:
                // The kart carousel is driven every frame while the kart section is open.
                selectObj(sgKart);
                break;

            #region Circuit Selection
            // Circuit section. The kph/mph switch reacts on the press frame, but only while it is
            // not already sliding. It flips the unit, copies it to the profile and saves, then
            // starts the slide.
            case Level1.CircuitSelection:
                if (!isKphMphSliding && rectKphMph.Contains(posTch))
                {
                    asClickSound.Play();
                    GS.selectionStatus.kph = !GS.selectionStatus.kph;
                    _PGS.CurrentProfile.isKph = GS.selectionStatus.kph;
                    _PGS.SavePlayerPrefabs();
                    isKphMphSliding = true;
                }

                // The circuit carousel is driven and the game round recomputed every frame while
                // this section is open.
                selectObj(sgCircuit);
                SetGameRound();

                switch (level_0)
                {
                    case Level0.QuickRace:
                        // In Quick Race the lap label is swapped for the selector once, with the
                        // label's active state as the guard. Tapping slot i sets i + 2 laps, so
                        // the third slot gives 4 laps.
                        if (tmLapNumbers.gameObject.active)
                        {
                            tmLapNumbers.gameObject.active = false;
                            goTextLapSelection.SetActiveRecursively(false);
                            goLapSelection.SetActiveRecursively(true);
                        }

                        for (int i = 0; i < rectLapSelector.Length; i++)
                        {
                            if (rectLapSelector[i].Contains(posTch))
                            {
                                asClickSound.Play();
                                tLapSelector.position = posLapSelector[i];
                                GS.selectionStatus.totalLaps = i + 2;
                                break;
                            }
                        }
                        // A fresh PointsTrack is created every frame in both modes while this
                        // section is open.
                        GS.pointsScore = new GS.PointsTrack();
                        break;

                    // In career mode the selector is hidden and the fixed lap count is shown as
                    // text instead.
                    case Level0.CareerMode:
                        GS.pointsScore = new GS.PointsTrack();
                        if (goLapSelection.active)
                        {
                            goLapSelection.SetActiveRecursively(false);
                            tmLapNumbers.gameObject.active = true;
                        }
                        tmLapNumbers.text = string.Empty + GS.selectionStatus.totalLaps;
                        break;
                }

                // SmoothStep with t = deltaTime * 12 moves the switch part of the way each frame.
                // At 60 fps t is 0.2, eased to 0.2² × (3 − 2 × 0.2) = 0.104, so about 10% of the
                // remaining gap. Sliding stops once within 0.0001 of the target, which frees the
                // switch for another tap.
                if (isKphMphSliding)
                {
                    if (GS.selectionStatus.kph)
                    {
                        posKphMphSelector.x = Mathf.SmoothStep(posKphMphSelector.x, xKph, Time.deltaTime * 12f);
                        if (Mathf.Abs(posKphMphSelector.x - xKph) < 0.0001f)
                            isKphMphSliding = false;
                    }
                    else
                    {
                        posKphMphSelector.x = Mathf.SmoothStep(posKphMphSelector.x, xMph, Time.deltaTime * 12f);
                        if (Mathf.Abs(posKphMphSelector.x - xMph) < 0.0001f)
                            isKphMphSliding = false;
                    }
                    tKphMphSelector.localPosition = posKphMphSelector;
                }

                // The track label shows the circuit enum's name.
                trckName.text = GS.selectionStatus.circuitNumber.ToString();
                break;
            #endregion

            #region Difficulty
            // Difficulty section: the same press-frame handling as the first-run picker, using
            // this page's marker and rows.
            case Level1.Difficulty:
                if (rectDiffBeginner.Contains(posTch))
                {
                    asClickSound.Play();
                    v3DiffSelection = tDiffSelection.position;
                    v3DiffSelection.y = tDiffBeginner.position.y;
                    tDiffSelection.position = v3DiffSelection;
                    GS.unlockData[GS.unlockData.Length - 1] = ((int)GS.DiffLevel.Beginner).ToString();
                    _PGS.SaveDataToFile(file.GetFileName(), GS.unlockData);

                    GS.diffLevel = GS.DiffLevel.Beginner;
                    Set_Diff_GameRound();
                }
                else if (rectDiffIntermediate.Contains(posTch))
                {
                    asClickSound.Play();
                    v3DiffSelection = tDiffSelection.position;
                    v3DiffSelection.y = tDiffIntermediate.position.y;
                    tDiffSelection.position = v3DiffSelection;
                    GS.unlockData[GS.unlockData.Length - 1] = ((int)GS.DiffLevel.Intermediate).ToString();
                    _PGS.SaveDataToFile(file.GetFileName(), GS.unlockData);

                    GS.diffLevel = GS.DiffLevel.Intermediate;
                    Set_Diff_GameRound();
                }
                else if (rectDiffExpert.Contains(posTch))
                {
                    asClickSound.Play();
                    v3DiffSelection = tDiffSelection.position;
                    v3DiffSelection.y = tDiffExpert.position.y;
                    tDiffSelection.position = v3DiffSelection;
                    GS.unlockData[GS.unlockData.Length - 1] = ((int)GS.DiffLevel.Expert).ToString();
                    _PGS.SaveDataToFile(file.GetFileName(), GS.unlockData);

                    GS.diffLevel = GS.DiffLevel.Expert;
                    Set_Diff_GameRound();
                }
                break;
            #endregion

            #region Audio
            // Audio section. A knob is grabbed only when neither knob is held and the held
            // position lands in its rect. The music knob wins if both rects contain the position.
            case Level1.Audio:
                if (!knobBgTrack.isBtnDown && !knobSoundFx.isBtnDown)
                {
                    if (knobBgTrack.rect.Contains(posTchDown))
                        knobBgTrack.isBtnDown = true;
                    else if (knobSoundFx.rect.Contains(posTchDown))
                        knobSoundFx.isBtnDown = true;
                }

                // While a knob is held and the finger is inside the shared move area, the target
                // angle is the unsigned angle, from 0 to 180, between the knob's top direction and
                // the vector from its centre to the finger. It is negated when the finger is right
                // of centre and then wrapped, so 90 on the right becomes −90 and then 270.
                if (knobBgTrack.isBtnDown && Knob.touchMoveArea.Contains(posTchDown))
                {
                    asClickSound.Play();
                    knobBgTrack.rot = Vector2.Angle(knobBgTrack.centerTopDir, posTchDown - knobBgTrack.center);
                    if (posTchDown.x > knobBgTrack.center.x)
                        knobBgTrack.rot = -knobBgTrack.rot;

                    knobBgTrack.isRotatable = (knobBgTrack.rot > 0.01f && knobBgTrack.rot < 0f) ? false : true;
                    if (knobBgTrack.rot < 0f)
                        knobBgTrack.rot += 360f;
                }
                else if (knobSoundFx.isBtnDown && Knob.touchMoveArea.Contains(posTchDown))
                {
                    asClickSound.Play();
                    knobSoundFx.rot = Vector2.Angle(knobSoundFx.centerTopDir, posTchDown - knobSoundFx.center);
                    if (posTchDown.x > knobSoundFx.center.x)
                        knobSoundFx.rot = -knobSoundFx.rot;

                    knobSoundFx.isRotatable = (knobSoundFx.rot > 0.01f && knobSoundFx.rot < 0f) ? false : true;
                    if (knobSoundFx.rot < 0f)
                        knobSoundFx.rot += 360f;
                }
                else if (!isSoundSwitchSliding && rectSoundSwitch.Contains(posTchDown))
                {
                    asClickSound.Play();
                    GS.selectionStatus.blnSounds = !GS.selectionStatus.blnSounds;
                    GS.SetPlayerPrefsData();
                    isSoundSwitchSliding = true;
                }
                else if (!isSoundSwitchSlidingBG && rectSoundSwitchBG.Contains(posTchDown))
                {
                    asClickSound.Play();
                    GS.selectionStatus.blnSoundsBG = !GS.selectionStatus.blnSoundsBG;
                    GS.SetPlayerPrefsData();
                    isSoundSwitchSlidingBG = true;
                }
                else
                {
                    knobBgTrack.isBtnDown = false;
                    knobSoundFx.isBtnDown = false;
                }

                #region Sound switches
                // The effects switch slides like the unit switch. The click and swap sources are
                // muted or unmuted only when the slide finishes, not at the tap.
                if (isSoundSwitchSliding)
                {
                    if (GS.selectionStatus.blnSounds)
                    {
                        posSoundSwitchSelector.x = Mathf.SmoothStep(posSoundSwitchSelector.x, xSoundOn, Time.deltaTime * 12f);
                        if (Mathf.Abs(posSoundSwitchSelector.x - xSoundOn) < 0.0001f)
                        {
                            isSoundSwitchSliding = false;
                            asClickSound.mute = false;
                            asSwapSound.mute = false;
                        }
                    }
                    else
                    {
                        posSoundSwitchSelector.x = Mathf.SmoothStep(posSoundSwitchSelector.x, xSoundOff, Time.deltaTime * 12f);
                        if (Mathf.Abs(posSoundSwitchSelector.x - xSoundOff) < 0.0001f)
                        {
                            isSoundSwitchSliding = false;
                            asClickSound.mute = true;
                            asSwapSound.mute = true;
                        }
                    }
                    tSoundSwitchSelector.localPosition = posSoundSwitchSelector;
                }

                // The music switch works the same way on the menu background source.
                if (isSoundSwitchSlidingBG)
                {
                    if (GS.selectionStatus.blnSoundsBG)
                    {
                        posSoundSwitchSelectorBG.x = Mathf.SmoothStep(posSoundSwitchSelectorBG.x, xSoundOn, Time.deltaTime * 12f);
                        if (Mathf.Abs(posSoundSwitchSelectorBG.x - xSoundOn) < 0.0001f)
                        {
                            isSoundSwitchSlidingBG = false;
                            asMenuBgSound.mute = false;
                        }
                    }
                    else
                    {
                        posSoundSwitchSelectorBG.x = Mathf.SmoothStep(posSoundSwitchSelectorBG.x, xSoundOff, Time.deltaTime * 12f);
                        if (Mathf.Abs(posSoundSwitchSelectorBG.x - xSoundOff) < 0.0001f)
                        {
                            isSoundSwitchSlidingBG = false;
                            asMenuBgSound.mute = true;
                        }
                    }
                    tSoundSwitchSelectorBG.localPosition = posSoundSwitchSelectorBG;
                }
                #endregion

                #region Music knob
                // With music on, the knob eases its z angle toward the target. A target of 360 is
                // pulled to 359.99 before use.
                if (GS.selectionStatus.blnSoundsBG)
                {
                    if (Mathf.Abs(knobBgTrack.rot - 360f) < 0.001)
                        knobBgTrack.rot = 359.99f;

                    knobBgTrack.isRotatable = (knobBgTrack.rot > -0.01f && knobBgTrack.rot < 0f) ? false : true;
                    if (knobBgTrack.isRotatable)
                    {
                        knobBgTrack.tr.localRotation = Quaternion.Euler(knobBgTrack.tr.localEulerAngles.x, knobBgTrack.tr.localEulerAngles.y, Mathf.SmoothStep(knobBgTrack.tr.localEulerAngles.z, knobBgTrack.rot, Time.deltaTime * 10f));
                        // The texture offset follows the knob angle: 90 degrees gives an x offset
                        // of 25, and 180 gives 50.
                        knobBgTrack.v2matOffset.x = knobBgTrack.tr.localEulerAngles.z * 100f / 360f;
                        knobBgTrack.mat.mainTextureOffset = knobBgTrack.v2matOffset;

                        // Music volume falls as the angle grows. 0 degrees is full volume 1, 90
                        // gives 0.75, and angles near 360 give close to 0; negative results are
                        // clamped to 0.
                        GS.selectionStatus.musicValue = 1f - knobBgTrack.tr.localEulerAngles.z / 360f;
                        if (GS.selectionStatus.musicValue < 0f)
                            GS.selectionStatus.musicValue = 0f;

                        if (Mathf.Abs(knobBgTrack.tr.localRotation.z - knobBgTrack.rot) < 0.1f)
                            knobBgTrack.isRotatable = false;

                        // The volume is applied, and preferences saved, only while the music
                        // source is not muted. The save runs every frame the knob is turning.
                        if (!asMenuBgSound.mute)
                        {
                            asMenuBgSound.volume = GS.selectionStatus.musicValue;
                            GS.SetPlayerPrefsData();
                        }
                    }
                }
                else
                {
                    // With music off, the knob eases toward 359.99, the low end of the scale,
                    // while musicValue itself is left unchanged.
                    knobBgTrack.tr.localRotation = Quaternion.Euler(knobBgTrack.tr.localEulerAngles.x, knobBgTrack.tr.localEulerAngles.y, Mathf.SmoothStep(knobBgTrack.tr.localEulerAngles.z, 359.99f, Time.deltaTime * 10f));
                    knobBgTrack.v2matOffset.x = knobBgTrack.tr.localEulerAngles.z * 100f / 360f;
                    knobBgTrack.mat.mainTextureOffset = knobBgTrack.v2matOffset;
                }
                #endregion

                #region Sound fx knob
                // The effects knob mirrors the music knob and sets both the click and swap volumes
                // from soundValue.
                if (GS.selectionStatus.blnSounds)
                {
                    if (Mathf.Abs(knobSoundFx.rot - 360f) < 0.001)
                        knobSoundFx.rot = 359.99f;

                    knobSoundFx.isRotatable = (knobSoundFx.rot > -0.01f && knobSoundFx.rot < 0f) ? false : true;
                    if (knobSoundFx.isRotatable)
                    {
                        knobSoundFx.tr.localRotation = Quaternion.Euler(knobSoundFx.tr.localEulerAngles.x, knobSoundFx.tr.localEulerAngles.y, Mathf.SmoothStep(knobSoundFx.tr.localEulerAngles.z, knobSoundFx.rot, Time.deltaTime * 10f));
                        knobSoundFx.v2matOffset.x = knobSoundFx.tr.localEulerAngles.z * 100f / 360f;
                        knobSoundFx.mat.mainTextureOffset = knobSoundFx.v2matOffset;

                        GS.selectionStatus.soundValue = 1f - knobSoundFx.tr.localEulerAngles.z / 360f;
                        if (GS.selectionStatus.soundValue < 0f)
                            GS.selectionStatus.soundValue = 0f;

                        if (Mathf.Abs(knobSoundFx.tr.localRotation.z - knobSoundFx.rot) < 0.001f)
                            knobSoundFx.isRotatable = false;

                        if (!asClickSound.mute)
                        {
                            asClickSound.volume = asSwapSound.volume = GS.selectionStatus.soundValue;
                            GS.SetPlayerPrefsData();
                        }
                    }
                }
                else
                {
                    knobSoundFx.tr.localRotation = Quaternion.Euler(knobSoundFx.tr.localEulerAngles.x, knobSoundFx.tr.localEulerAngles.y, Mathf.SmoothStep(knobSoundFx.tr.localEulerAngles.z, 359.99f, Time.deltaTime * 10f));
                    knobSoundFx.v2matOffset.x = knobSoundFx.tr.localEulerAngles.z * 100f / 360f;
                    knobSoundFx.mat.mainTextureOffset = knobSoundFx.v2matOffset;
                }
                #endregion
                break;
            #endregion

            #region Controls
            // Controls section. Dragging inside the strip rect moves the strip by the horizontal
            // change since the last frame, scaled by screen width. On a 1280-pixel screen a
            // 64-pixel move gives −(64 / 1280) × 75 = −3.75 units. The first held frame gives 0,
            // because mPrev starts at mPosInvalid.
            case Level1.Controls:
                if (rectCamControls.Contains(posTchDown))
                {
                    Vector3 vControls = Controls.localPosition;
                    tchXDelta = posTchDown.x - ((mPrev == mPosInvalid) ? posTchDown.x : mPrev);
                    tchMoveSpeed = -(tchXDelta / Screen.width) * 75f;
                    vControls.x += tchMoveSpeed;
                    Controls.localPosition = vControls;
                    mPrev = posTchDown.x;
                }
                else
                    mPrev = mPosInvalid;

                float swipeThreshold = 10f;
                if (isTouchUp)
                {
                    // dragLength is release x minus press x. It is taken while isTouchUp is set,
                    // and a press position equal to mPosInvalid gives 0.
                    dragLength = posTchUp.x - ((posTchBegan.x == mPosInvalid) ? posTchUp.x : posTchBegan.x);
                }

                // A drag between 5 and 2000 pixels counts as moving, which holds back the pad
                // selection below.
                if (Mathf.Abs(dragLength) > 5f && Mathf.Abs(dragLength) < 2000f)
                    isMoving = true;
                else
                    isMoving = false;

                // A release inside the selection area pages back when the last frame's move was
                // more than 10 pixels to the right, or the whole drag was at least a fifth of the
                // screen width (256 pixels on a 1280-wide screen). It never pages back from the
                // first page.
                if (rectCamSelection.Contains(posTchUp))
                {
                    if ((tchXDelta > swipeThreshold && curIndexControls > 0) || (dragLength >= Screen.width / 5 && curIndexControls > 0))
                    {
                        asSwapSound.Play();
                        PageControlPads(true);
                    }
                }

                // The mirror rule pages forward, up to the last entry of lerpPosControls.
                if (rectCamSelection.Contains(posTchUp))
                {
                    if ((tchXDelta < -swipeThreshold && curIndexControls < lerpPosControls.Length - 1) || (dragLength <= -Screen.width / 5 && curIndexControls < lerpPosControls.Length - 1))
                    {
                        asSwapSound.Play();
                        PageControlPads(false);
                    }
                }

                Vector3 vControlsLerp = Controls.localPosition;
                // After a release, the strip eases to the current page's position and the page dot
                // follows, so a partial drag snaps to a page.
                if (Mathf.Abs(vControlsLerp.x - lerpPosControls[curIndexControls].x) > 0.0001f && isTouchUp)
                {
                    vControlsLerp.x = Mathf.Lerp(vControlsLerp.x, lerpPosControls[curIndexControls].x, Time.deltaTime * smooth);
                    Controls.localPosition = vControlsLerp;
                    tPaginationActiveControls.position = new Vector3(tPageControls[curIndexControls].position.x, tPageControls[curIndexControls].position.y, tPageControls[curIndexControls].position.z - 1f);
                }

                // isTouchActivate, set elsewhere, confirms the current pad when the touch was not
                // a drag. The selection frame moves onto that pad at unit scale, and controlPad is
                // set to the current index.
                if (isTouchActivate && !isMoving)
                {
                    Vector3 vPadPos = tControlPads[curIndexControls].position;
                    vPadPos.z = tControlPadSelection.position.z;
                    tControlPadSelection.position = vPadPos;
                    tControlPadSelection.parent = tControlPads[curIndexControls];
                    tControlPadSelection.localScale = new Vector3(1f, 1f, 1f);
                    GS.selectionStatus.controlPad = (GS.SelectionStatus.ControlPad)curIndexControls;
                    isTouchActivate = false;
                }

                if (curIndexControls < 3)
                {
                    TiltSensitivityObject.SetActive(true);
                }
                else
                {
                    TiltSensitivityObject.SetActive(false);
                }
                // Preferences are saved every frame while the Controls section is open.
                GS.SetPlayerPrefsData();
                break;
            #endregion

            #region Data
            // Data section: releasing on a reset button opens the shared confirmation dialog with
            // a context and a title, keeping its current message text.
            case Level1.Data:
                if (rectResetSettings.Contains(posTchUp))
                {
                    asClickSound.Play();
                    dlgResetConfirm.Open(GS.DialogBox.DialogContext.ResetSettings, "Reset Settings", dlgResetConfirm.tmMsg.text);
                }
                else if (rectResetCareer.Contains(posTchUp))
                {
                    asClickSound.Play();
                    dlgResetConfirm.Open(GS.DialogBox.DialogContext.ResetCareer, "Reset Career", dlgResetConfirm.tmMsg.text);
                }

                tmRecordsProfileName.text = tmGlobalRecordsProfileName.text = GS.UserInfo.displayName.ToUpper();

                // The dialog's answer is acted on here once its state is no longer None. OkYes
                // runs the matching reset and then closes; CancelNo only closes.
                switch (dlgResetConfirm.dlgContext)
                {
                    case GS.DialogBox.DialogContext.ResetSettings:
                        switch (dlgResetConfirm.dlgState)
                        {
                            case GS.DialogBox.DialogState.OkYes:
                                ResetSettings();
                                dlgResetConfirm.Close();
                                break;
                            case GS.DialogBox.DialogState.CancelNo:
                                dlgResetConfirm.Close();
                                break;
                        }
                        break;
                    case GS.DialogBox.DialogContext.ResetCareer:
                        switch (dlgResetConfirm.dlgState)
                        {
                            case GS.DialogBox.DialogState.OkYes:
                                ResetCareerData();
                                dlgResetConfirm.Close();
                                break;
                            case GS.DialogBox.DialogState.CancelNo:
                                dlgResetConfirm.Close();
                                break;
                        }
                        break;
                }
                break;
            #endregion

            #region About
            // The About section clears any manual sub-page, and tapping the link opens it in a web
            // view.
            case Level1.About:
                level_2 = Level2.None;
                blnManualTypeSelected = false;
                if (rectGarviZoLink.Contains(posTch))
                {
                    asClickSound.Play();
                    EtceteraAndroid.showWebView("http://www.garvizo.example");
                }
                break;
            #endregion

            #region Manual
            // Manual section. Until a topic is chosen, the four topic buttons are shown, guarded
            // by the first button's active state, and the back button and scrollbar are hidden.
            case Level1.Manual:
                if (!blnManualTypeSelected)
                {
                    if (!tManualRacingFormat.gameObject.active)
                    {
                        tManualRacingFormat.gameObject.SetActiveRecursively(true);
                        tManualControlSettings.gameObject.SetActiveRecursively(true);
                        tManualSocial.gameObject.SetActiveRecursively(true);
                        tManualSupport.gameObject.SetActiveRecursively(true);

                        if (goHelpBack.active)
                            goHelpBack.SetActiveRecursively(false);

                        trScrollbar_help.gameObject.active = false;
                    }

                    // Topic buttons react on release. Opening a topic hides the topic menu, shows
                    // the back button and scrollbar, and shows that topic's title. It loads the
                    // topic's page materials from Resources by index i and sets the other topics'
                    // materials to null, so those are no longer referenced when unused assets are
                    // unloaded.
                    if (rectRacingFormat.Contains(posTchUp))
                    {
                        level_2 = Level2.RacingFormat;
                        tManualRacingFormat.gameObject.SetActiveRecursively(false);
                        tManualControlSettings.gameObject.SetActiveRecursively(false);
                        tManualSocial.gameObject.SetActiveRecursively(false);
                        tManualSupport.gameObject.SetActiveRecursively(false);
                        goHelpBack.active = true;
                        trScrollbar_help.gameObject.active = true;
                        goManualTitle_RaceFormat.active = true;
                        goManualTitle_ControlSettings.active = false;
                        goManualTitle_Social.active = false;

                        if (!tHelpManualRaceFormat[0].parent.gameObject.active)
                            tHelpManualRaceFormat[0].parent.gameObject.SetActiveRecursively(true);

                        for (int i = 0; i < tHelpManualRaceFormat.Length; i++)
                            tHelpManualRaceFormat[i].renderer.sharedMaterial = Resources.Load(string.Format("UI Images Mainmenu/Help/HelpManualRaceFormat_{0}", i), typeof(Material)) as Material;
                        for (int i = 0; i < tHelpManualControlSettings.Length; i++)
                            tHelpManualControlSettings[i].renderer.sharedMaterial = null;
                        for (int i = 0; i < tHelpManualSocial.Length; i++)
                            tHelpManualSocial[i].renderer.sharedMaterial = null;

                        Resources.UnloadUnusedAssets();
                        camHelp.enabled = true;
                        ResetHelpCameraPos(ref vManualRaceFormat_Top);
                        blnManualTypeSelected = true;
                    }
                    else if (rectControlSettings.Contains(posTchUp))
                    {
                        level_2 = Level2.ControlSettings;
                        tManualRacingFormat.gameObject.SetActiveRecursively(false);
                        tManualControlSettings.gameObject.SetActiveRecursively(false);
                        tManualSocial.gameObject.SetActiveRecursively(false);
                        tManualSupport.gameObject.SetActiveRecursively(false);
                        goHelpBack.active = true;
                        trScrollbar_help.gameObject.active = true;
                        goManualTitle_RaceFormat.active = false;
                        goManualTitle_ControlSettings.active = true;
                        goManualTitle_Social.active = false;

                        if (!tHelpManualControlSettings[0].parent.gameObject.active)
                            tHelpManualControlSettings[0].parent.gameObject.SetActiveRecursively(true);

                        for (int i = 0; i < tHelpManualRaceFormat.Length; i++)
                            tHelpManualRaceFormat[i].renderer.sharedMaterial = null;
                        for (int i = 0; i < tHelpManualControlSettings.Length; i++)
                            tHelpManualControlSettings[i].renderer.sharedMaterial = Resources.Load(string.Format("UI Images Mainmenu/Help/HelpManualControlSettings_{0}", i), typeof(Material)) as Material;
                        for (int i = 0; i < tHelpManualSocial.Length; i++)
                            tHelpManualSocial[i].renderer.sharedMaterial = null;

                        Resources.UnloadUnusedAssets();
                        camHelp.enabled = true;
                        ResetHelpCameraPos(ref vManualControlSettings_Top);
                        blnManualTypeSelected = true;
                    }
                    else if (rectSocial.Contains(posTchUp))
                    {
                        level_2 = Level2.Social;
                        tManualRacingFormat.gameObject.SetActiveRecursively(false);
                        tManualControlSettings.gameObject.SetActiveRecursively(false);
                        tManualSocial.gameObject.SetActiveRecursively(false);
                        tManualSupport.gameObject.SetActiveRecursively(false);
                        goHelpBack.active = true;
                        // The Social topic has no scrollbar and, in the sub-page switch below, no
                        // camera scrolling.
                        trScrollbar_help.gameObject.active = false;
                        goManualTitle_RaceFormat.active = false;
                        goManualTitle_ControlSettings.active = false;
                        goManualTitle_Social.active = true;

                        if (!tHelpManualSocial[0].parent.gameObject.active)
                            tHelpManualSocial[0].parent.gameObject.SetActiveRecursively(true);

                        for (int i = 0; i < tHelpManualRaceFormat.Length; i++)
                            tHelpManualRaceFormat[i].renderer.sharedMaterial = null;
                        for (int i = 0; i < tHelpManualControlSettings.Length; i++)
                            tHelpManualControlSettings[i].renderer.sharedMaterial = null;
                        for (int i = 0; i < tHelpManualSocial.Length; i++)
                            tHelpManualSocial[i].renderer.sharedMaterial = Resources.Load(string.Format("UI Images Mainmenu/Help/HelpManualSocial_{0}", i), typeof(Material)) as Material;

                        Resources.UnloadUnusedAssets();
                        camHelp.enabled = true;
                        ResetHelpCameraPos(ref vManualSocial_Top);
                        blnManualTypeSelected = true;
                    }
                    else if (rectSupport.Contains(posTchUp))
                    {
                        // Support opens an email composer prefilled with the device model, type
                        // and operating system. It does not set blnManualTypeSelected, so the
                        // topic menu stays up.
                        level_2 = Level2.Support;
                        string deviceInfo = "Model:- " + SystemInfo.deviceModel + "<br> Type:- " + SystemInfo.deviceType + "</br><br> iOS Version:- " + SystemInfo.operatingSystem + "</br>";
                        EtceteraAndroid.showEmailComposer("support@garvizo.example", "GarviZo - Go Karts Support", "Hello Support, <br><br> My Device Info:- </br>" + deviceInfo + "</br><br>My query/problem is:", true);
                    }
                    else if (goHelpBack.active)
                    {
                        goHelpBack.SetActiveRecursively(false);
                        trScrollbar_help.gameObject.active = false;
                        camHelp.enabled = false;
                    }
                }

                switch (level_2)
                {
                    // Once there is no sub-page, whichever topic title is still active is hidden
                    // together with its page parent. The else-if chain handles one title at a
                    // time.
                    case Level2.None:
                        if (goHelpBack.active)
                        {
                            goHelpBack.active = false;
                            trScrollbar_help.gameObject.active = false;
                            camHelp.enabled = false;

                            if (goManualTitle_RaceFormat.active)
                            {
                                goManualTitle_RaceFormat.active = false;
                                tHelpManualRaceFormat[0].parent.gameObject.SetActiveRecursively(false);
                            }
                            else if (goManualTitle_ControlSettings.active)
                            {
                                goManualTitle_ControlSettings.active = false;
                                tHelpManualControlSettings[0].parent.gameObject.SetActiveRecursively(false);
                            }
                            else if (goManualTitle_Social.active)
                            {
                                goManualTitle_Social.active = false;
                                tHelpManualSocial[0].parent.gameObject.SetActiveRecursively(false);
                            }
                        }
                        break;

                    case Level2.RacingFormat:
                        // Race Format's back button needs press and release inside it; the other
                        // topics go back on release alone. Each scrollable topic scrolls its
                        // camera between its own top and bottom points.
                        if (rectHelpBack.Contains(posTchBegan) && rectHelpBack.Contains(posTchUp))
                        {
                            camHelp.enabled = false;
                            level_2 = Level2.None;
                            blnManualTypeSelected = false;
                        }
                        ScrollCamHelp(ref vManualRaceFormat_Top, ref vManualRaceFormat_Btm);
                        break;

                    case Level2.ControlSettings:
                        if (rectHelpBack.Contains(posTchUp))
                        {
                            camHelp.enabled = false;
                            level_2 = Level2.None;
                            blnManualTypeSelected = false;
                        }
                        ScrollCamHelp(ref vManualControlSettings_Top, ref vManualControlSettings_Btm);
                        break;

                    case Level2.Social:
                        if (rectHelpBack.Contains(posTchUp))
                        {
                            camHelp.enabled = false;
                            level_2 = Level2.None;
                            blnManualTypeSelected = false;
                        }
                        break;
                }
                break;
            #endregion

            // Credits scroll between their own top and bottom points, using the help camera
            // switched on when Credits opened.
            case Level1.Credits:
                ScrollCamHelp(ref vManualCredits_Top, ref vManualCredits_Btm);
                break;

            #region Store
            // Store section: the store camera is on, and the lock state is checked and the view
            // scrolled every frame.
            case Level1.Store:
                camStore.enabled = true;
                CheckLockUnlock();
                ScrollCamHelp(ref vStoreUI_Top, ref vStoreUI_Btm);

                // The in-app dialog wrapper is constructed anew each frame from the store camera
                // and the dialog transforms, and then its context and state are read. OkYes and
                // CancelNo both close it.
                dlgBoxInApp = new GS.DialogBox(camStore, tDlgBox, tDlgBoxTitle.GetComponent<TextMesh>(), tDlgBoxMsg.GetComponent<TextMesh>(), tDlgBoxOkYes, rndDisabledBg);

                switch(dlgBoxInApp.dlgContext)
                {
                    case GS.DialogBox.DialogContext.InApp:
                        switch(dlgBoxInApp.dlgState)
                        {
                            case GS.DialogBox.DialogState.OkYes:
                                dlgBoxInApp.Close();
                            break;
                            case GS.DialogBox.DialogState.CancelNo:
                                dlgBoxInApp.Close();
                            break;
                        }
                    break;
                }

                #region InAppPurchase
                // Buy buttons need a visible buy renderer and press and release inside the rect.
                // tStoreBuy[k] maps to purchaseTrack(k + 1), so tStoreBuy[0] starts 1 and
                // tStoreBuy[12] starts 13. The else-if chain starts at most one purchase per
                // frame.
                if (tStoreBuy[0].renderer.isVisible && rectBuyFlorida.Contains(posTchBegan) && rectBuyFlorida.Contains(posTchUp))
                {
                   purchaseTrack(1);
                }
                else if (tStoreBuy[1].renderer.isVisible && rectBuyPoland.Contains(posTchBegan) && rectBuyPoland.Contains(posTchUp))
                {
                   purchaseTrack(2);
                }
                else if (tStoreBuy[2].renderer.isVisible && rectBuyInstanbul.Contains(posTchBegan) && rectBuyInstanbul.Contains(posTchUp))
                {
                    purchaseTrack(3);
                }
                else if (tStoreBuy[3].renderer.isVisible && rectBuyAustralia.Contains(posTchBegan) && rectBuyAustralia.Contains(posTchUp))
                {
                    purchaseTrack(4);
                }
                else if (tStoreBuy[4].renderer.isVisible && rectBuyJapan.Contains(posTchBegan) && rectBuyJapan.Contains(posTchUp))
                {
                    purchaseTrack(5);
                }
                else if (tStoreBuy[5].renderer.isVisible && rectBuyBaharin.Contains(posTchBegan) && rectBuyBaharin.Contains(posTchUp))
                {
                    purchaseTrack(6);
                }
                else if (tStoreBuy[6].renderer.isVisible && rectBuyAustria.Contains(posTchBegan) && rectBuyAustria.Contains(posTchUp))
                {
                    purchaseTrack(7);
                }
                else if (tStoreBuy[7].renderer.isVisible && rectBuyCalifornia.Contains(posTchBegan) && rectBuyCalifornia.Contains(posTchUp))
                {
                    purchaseTrack(8);
                }
                else if (tStoreBuy[8].renderer.isVisible && rectBuyChina.Contains(posTchBegan) && rectBuyChina.Contains(posTchUp))
                {
                    purchaseTrack(9);
                }
                else if (tStoreBuy[9].renderer.isVisible && rectBuyIndia.Contains(posTchBegan) && rectBuyIndia.Contains(posTchUp))
                {
                    purchaseTrack(10);
                }
                else if (tStoreBuy[10].renderer.isVisible && rectBuyBundle1.Contains(posTchBegan) && rectBuyBundle1.Contains(posTchUp))
                {
                    purchaseTrack(11);
                }
                else if (tStoreBuy[11].renderer.isVisible && rectBuyBundle2.Contains(posTchBegan) && rectBuyBundle2.Contains(posTchUp))
                {
                    purchaseTrack(12);
                }
                else if (tStoreBuy[12].renderer.isVisible && rectBuyAllTrackBundle.Contains(posTchBegan) && rectBuyAllTrackBundle.Contains(posTchUp))
                {
                    purchaseTrack(13);
                }
                #endregion

                else if(rectRestorePurchase.Contains(posTchBegan) && rectRestorePurchase.Contains(posTchUp))
                {
                    // Restore reuses the in-app dialog. It is centred on the store camera's x and
                    // y at its own z, and its Yes rect is recomputed for the new place. The Yes
                    // button is then hidden, so the store modal check cannot accept it while
                    // restoring runs.
                    tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x,
                                                                     camStore.transform.position.y,
                                                                     tDlgBox.position.z);
                    dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
                    dlgBoxInApp.Open(GS.DialogBox.DialogContext.InApp, "Please Wait...", "In the process of restoring");
                    tDlgBoxOkYes.gameObject.active = false;	
                    isRestorePurchase = true;
                    RestoreProducts();
                }
                break;
            #endregion
        }

        // The record-tab pass runs the local or global sub-page for any of the three difficulty
        // sections.
        switch (level_1)
        {
            #region Beginner
            case Level1.Beginner:
            case Level1.Intermediate:
            case Level1.Expert:
                switch (level_2)
                {
                    #region Records Sticker Local
                    case Level2.RecordsLocal:
                        
                        #region For Records Sticker Local
                        // The local label's material also serves as a switched flag: the
                        // highlight, pointer and selectables are reset only on the frame the local
                        // page is entered.
                        if (rndRecordsLocal.sharedMaterial != matFont_OpenSans_Bold_Yellow)
                        {
                            rndRecordsLocal.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                            rndRecordsGlobal.sharedMaterial = matFont_OpenSans_Bold_White;

                            if (!tSectionPointer.gameObject.active)
                                tSectionPointer.gameObject.active = true;

                            tRecordsSectionPointer.position = vRecordSectionPointer2[0];
                            EnableSelectables();
                        }

                        // Difficulty tabs and separators are re-enabled every frame here. This
                        // lets the records page's tab checks react again after the global page
                        // disabled them.
                        rndRecordsExpert.enabled = rndRecordsBeginner.enabled = rndRecordsIntermediate.enabled = true;
                        trRecordsSeparator1.gameObject.active = true;
                        trRecordsSeparator2.gameObject.active = true;
                        // The Expert label is kept at the third pointer slot's x.
                        rndRecordsExpert.transform.position = new Vector3(vSectionPointer3[2].x,
                                                                            rndRecordsExpert.transform.position.y,
                                                                            rndRecordsExpert.transform.position.z);
                        #endregion

                        if (goRecordsGlobal.active)
                            goRecordsGlobal.SetActiveRecursively(false);

                        // A GameCenter dialog answered with OkYes is closed here.
                        switch(dlgBoxGameCenter.dlgContext)
                        {
                            case GS.DialogBox.DialogContext.GameCenter:
                                switch(dlgBoxGameCenter.dlgState)
                                {
                                    case GS.DialogBox.DialogState.OkYes:
                                        dlgBoxGameCenter.Close();
                                        break;
                                }
                                break;
                        }
                        // The local records list is driven every frame while the local sub-page is
                        // shown.
                        selectObj(sgRecordsLocal);

                        break;
                    #endregion

                    #region Records Sticker Global
                    case Level2.RecordsGlobal:

                        // On the global sub-page the social-network dialog closes on either
                        // answer, with a click sound.
                        switch (dlgBoxSocialNetwork.dlgContext)
                        {
                            case GS.DialogBox.DialogContext.SocialNetwork:
                                switch (dlgBoxSocialNetwork.dlgState)
                                {
                                    case GS.DialogBox.DialogState.OkYes:
                                        asClickSound.Play();
                                        dlgBoxSocialNetwork.Close();
                                        break;
                                    case GS.DialogBox.DialogState.CancelNo:
                                        asClickSound.Play();
                                        dlgBoxSocialNetwork.Close();
                                        break;
                                }
                                break;
                        }

                        switch (dlgConfirmation.dlgContext)
                        {
                            case GS.DialogBox.DialogContext.Confirmation:
                                switch (dlgConfirmation.dlgState)
                                {
                                    // Accepting the confirmation shows the progress indicator and
                                    // requests a screenshot to screenshotFilename before closing
                                    // the dialog.
                                    case GS.DialogBox.DialogState.OkYes:
                                        asClickSound.Play();
                                        _PGS.ProgressIndicator(true);
                                        Application.CaptureScreenshot(screenshotFilename);
                                        dlgConfirmation.Close();                                        

                                        break;
                                    case GS.DialogBox.DialogState.CancelNo:
                                        asClickSound.Play();
                                        dlgConfirmation.Close();
                                        break;
                                }
                                break;
                        }

                        #region For Records Sticker Global
                        // As on the local page, the global label's material marks the switch. On
                        // entry the global list is shown and the difficulty tabs, separators and
                        // main pointer are hidden. This also stops the difficulty tab checks,
                        // because they require the tab renderers to be enabled.
                        if (rndRecordsGlobal.sharedMaterial != matFont_OpenSans_Bold_Yellow)
                        {
                            rndRecordsLocal.sharedMaterial = matFont_OpenSans_Bold_White;
                            rndRecordsGlobal.sharedMaterial = matFont_OpenSans_Bold_Yellow;
                            tRecordsSectionPointer.position = vRecordSectionPointer2[1];
                            EnableSelectables();

                            goRecordsGlobal.SetActiveRecursively(true);

                            rndRecordsExpert.enabled = rndRecordsBeginner.enabled = rndRecordsIntermediate.enabled = false;
                            trRecordsSeparator1.gameObject.active = trRecordsSeparator2.gameObject.active = false;
                            tSectionPointer.gameObject.active = false;
                        }
                        #endregion
                        
                        // Tapping the world rank only plays the click sound here.
                        if(trWorldRankGC.gameObject.active && rectWorldRankGC.Contains(posTch))
                        {
                            asClickSound.Play();
                        }
                        selectObj(sgRecordsGlobal);
                        break;
                    #endregion
                }
                break;
            #endregion
        }

        #region Scrolling Record Local Table
        // Table scrolling runs when level_2 is None and drives the local records camera and
        // scrollbar.
        if(level_2 == Level2.None)
        {
            Vector3 vPos = camRecordsScrollLocal.transform.position;
            Vector3 vPosScrollBar = ScrollBarRecordsLocal.transform.position;
         	
         	// The previous y is seeded in the press frame, so the first held frame's change is
         	// measured from the press point.
         	if(Input.GetMouseButtonDown(0))
         	{
        		mPrevRecordsY = posTch.y;
        	}
              
            if (Input.GetMouseButton(0))
            {
                // This is the vertical change since the last frame. Moves between 5 and 1000
                // pixels scroll the camera by change / height × 75 and the scrollbar by half that;
                // 48 pixels on a 720-high screen moves the camera 5 units and the bar 2.5.
                tchYDelta = posTchDown.y - ((mPrevRecordsY == mPosInvalid) ? posTchDown.y : mPrevRecordsY);
                // This also needs tchYDeltaFromStart to exceed tchXDeltaFromStart, so the scroll depends on
                // those two fields being mostly vertical; both are set elsewhere.
                if (Mathf.Abs(tchYDelta) > 5 && Mathf.Abs(tchYDelta) < 1000 && (Mathf.Abs(tchYDeltaFromStart) > Mathf.Abs(tchXDeltaFromStart)))
                {

                    tchMoveSpeed = (tchYDelta / Screen.height) * 75f;
                    vPos.y += tchMoveSpeed;
                    vPosScrollBar.y += tchMoveSpeed / 2;
                    camRecordsScrollLocal.transform.position = vPos;
                    ScrollBarRecordsLocal.transform.position = vPosScrollBar;
                }
                // Updated in every held frame, including frames with too small a change, so tiny
                // moves do not add up into a scroll.
                mPrevRecordsY = posTchDown.y;

            }

            #region Twerk
            // Camera y and bar y are clamped to ranges that depend on the aspect ratio, and the
            // bar's x is pinned: 35 at 1.5 or more, 34.9 below.
            if (camMain.camera.aspect >= 1.5f)
            {
                ScrollBarRecordsLocal.localPosition = new Vector3(35f, Mathf.Clamp(ScrollBarRecordsLocal.localPosition.y, -6.52f, 5.96f), ScrollBarRecordsLocal.localPosition.z);
                camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, Mathf.Clamp(camRecordsScrollLocal.transform.position.y, 393.55f, 421.99f), camRecordsScrollLocal.transform.position.z);
            }
            else
            {
                ScrollBarRecordsLocal.localPosition = new Vector3(34.9f, Mathf.Clamp(ScrollBarRecordsLocal.localPosition.y, -6.74f, 11.1f), ScrollBarRecordsLocal.localPosition.z);
                camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, Mathf.Clamp(camRecordsScrollLocal.transform.position.y, 396.26f, 419.3f), camRecordsScrollLocal.transform.position.z);
            }
            #endregion

            // The flag is reassigned every frame, so it is true only in the release frame.
            if (Input.GetMouseButtonUp(0))
            {
                isTempTouchupLocal = true;                
            }
            else
                isTempTouchupLocal = false;
            
            if (isTempTouchupLocal)
            {
               
                #region Local
                // On release, a camera just inside either end is snapped to the exact limit, with
                // the bar at its matching end. A camera at 421.5 becomes 421.99 with the bar at
                // 5.96; one at 393.8 becomes 393.55. A camera beyond a limit eases back with the
                // same Lerp factor as the background.
                if (camMain.camera.aspect >= 1.5f)
                {
                    if (camRecordsScrollLocal.transform.position.y > 421f)
                    {
                        if (camRecordsScrollLocal.transform.position.y < 422.5f)
                        {
                            camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, 421.99f, camRecordsScrollLocal.transform.position.z);
                            ScrollBarRecordsLocal.localPosition = new Vector3(35f, 5.959999f, ScrollBarRecordsLocal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollLocal.transform.position.y > 393f)
                    {
                        if (camRecordsScrollLocal.transform.position.y < 394.2f)
                        {
                            camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, 393.55f, camRecordsScrollLocal.transform.position.z);
                            ScrollBarRecordsLocal.localPosition = new Vector3(35f, -6.5199966f, ScrollBarRecordsLocal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollLocal.transform.position.y > 422f)
                    {
                        camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, Mathf.Lerp(camRecordsScrollLocal.transform.position.y, 421.99f, Time.deltaTime * smooth), camRecordsScrollLocal.transform.position.z);
                        ScrollBarRecordsLocal.localPosition = new Vector3(35f, Mathf.Lerp(ScrollBarRecordsLocal.localPosition.y, 5.959999f, Time.deltaTime * smooth), ScrollBarRecordsLocal.localPosition.z);
                    }
                    else if (camRecordsScrollLocal.transform.position.y < 393f)
                    {
                        camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, Mathf.Lerp(camRecordsScrollLocal.transform.position.y, 393.55f, Time.deltaTime * smooth), camRecordsScrollLocal.transform.position.z);
                        ScrollBarRecordsLocal.localPosition = new Vector3(35f, Mathf.Lerp(ScrollBarRecordsLocal.localPosition.y, -6.5199966f, Time.deltaTime * smooth), ScrollBarRecordsLocal.localPosition.z);
                    }
                    else
                    {
                        isTempTouchupLocal = false;
                    }
                }
                else
                {
                    // The narrower layout uses its own bands: 419 to 420 snaps to 419.3, and 395.8
                    // to 397 snaps to 396.26.
                    if (camRecordsScrollLocal.transform.position.y > 419f)
                    {
                        if (camRecordsScrollLocal.transform.position.y < 420f)
                        {
                            camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, 419.3f, camRecordsScrollLocal.transform.position.z);
                            ScrollBarRecordsLocal.localPosition = new Vector3(34.9f, 11.099998f, ScrollBarRecordsLocal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollLocal.transform.position.y > 395.8f)
                    {
                        if (camRecordsScrollLocal.transform.position.y < 397f)
                        {
                            camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, 396.26f, camRecordsScrollLocal.transform.position.z);
                            ScrollBarRecordsLocal.localPosition = new Vector3(34.9f, -6.52f, ScrollBarRecordsLocal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollLocal.transform.position.y > 420f)
                    {
                        camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, Mathf.Lerp(camRecordsScrollLocal.transform.position.y, 419.3f, Time.deltaTime * smooth), camRecordsScrollLocal.transform.position.z);
                        ScrollBarRecordsLocal.localPosition = new Vector3(34.9f, Mathf.Lerp(ScrollBarRecordsLocal.localPosition.y, 11.099998f, Time.deltaTime * smooth), ScrollBarRecordsLocal.localPosition.z);
                    }
                    else if (camRecordsScrollLocal.transform.position.y < 395f)
                    {
                        camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, Mathf.Lerp(camRecordsScrollLocal.transform.position.y, 396.26f, Time.deltaTime * smooth), camRecordsScrollLocal.transform.position.z);
                        ScrollBarRecordsLocal.localPosition = new Vector3(34.9f, Mathf.Lerp(ScrollBarRecordsLocal.localPosition.y, -6.74f, Time.deltaTime * smooth), ScrollBarRecordsLocal.localPosition.z);
                    }
                    else
                    {
                        isTempTouchupLocal = false;
                    }


                }
                #endregion
            }
        }
        #endregion
        #region Scrolling Records Global Table
        else if(level_2 == Level2.RecordsGlobal)
        {
            // Global table scrolling mirrors the local one, with camera limits 50 units higher:
            // 443.55 to 471.99 instead of 393.55 to 421.99 at wide aspects.
            Vector3 vPos = camRecordsScrollGlobal.transform.position;
            Vector3 vPosScrollBar = ScrollBarRecordsGlobal.transform.position;

         	if(Input.GetMouseButtonDown(0))
         	{
        		mPrevRecordsY = posTch.y;
        	}

            if (Input.GetMouseButton(0))
            {
                tchYDelta = posTchDown.y - ((mPrevRecordsY == mPosInvalid) ? posTchDown.y : mPrevRecordsY);
                if (Mathf.Abs(tchYDelta) > 5 && Mathf.Abs(tchYDelta) < 1000 && (Mathf.Abs(tchYDeltaFromStart) > Mathf.Abs(tchXDeltaFromStart)))
                {

                    tchMoveSpeed = (tchYDelta / Screen.height) * 75f;
                    vPos.y += tchMoveSpeed;
                    vPosScrollBar.y += tchMoveSpeed / 2;
                    camRecordsScrollGlobal.transform.position = vPos;
                    ScrollBarRecordsGlobal.transform.position = vPosScrollBar;
                }
                mPrevRecordsY = posTchDown.y;

            }

            #region Twerk
            if (camMain.camera.aspect >= 1.5f)
            {
                ScrollBarRecordsGlobal.localPosition = new Vector3(35f, Mathf.Clamp(ScrollBarRecordsGlobal.localPosition.y, -6.52f, 5.96f), ScrollBarRecordsGlobal.localPosition.z);
                camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, Mathf.Clamp(camRecordsScrollGlobal.transform.position.y, 443.55f, 471.99f), camRecordsScrollGlobal.transform.position.z);
            }
            else
            {
                ScrollBarRecordsGlobal.localPosition = new Vector3(34.9f, Mathf.Clamp(ScrollBarRecordsGlobal.localPosition.y, -6.66f, 11.1f), ScrollBarRecordsGlobal.localPosition.z);
                camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, Mathf.Clamp(camRecordsScrollGlobal.transform.position.y, 446.26f, 469.3f), camRecordsScrollGlobal.transform.position.z);

            }
            #endregion

            if (Input.GetMouseButtonUp(0))
            {
                
                isTempTouchupGlobal = true;
                
            }
            else
                isTempTouchupGlobal = false;
            
            if (isTempTouchupGlobal)
            {
               
                #region Global
                // On release the same snap bands apply, moved up by 50 units for the global
                // camera.
                if (camMain.camera.aspect >= 1.5f)
                {
                    if (camRecordsScrollGlobal.transform.position.y > 471f)
                    {
                        if (camRecordsScrollGlobal.transform.position.y < 472.5f)
                        {
                            camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, 471.99f, camRecordsScrollGlobal.transform.position.z);
                            ScrollBarRecordsGlobal.localPosition = new Vector3(35f, 5.959999f, ScrollBarRecordsGlobal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollGlobal.transform.position.y > 443f)
                    {
                        if (camRecordsScrollGlobal.transform.position.y < 444.2f)
                        {
                            camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, 443.55f, camRecordsScrollGlobal.transform.position.z);
                            ScrollBarRecordsGlobal.localPosition = new Vector3(35f, -6.66f, ScrollBarRecordsGlobal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollGlobal.transform.position.y > 472f)
                    {
                        camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, Mathf.Lerp(camRecordsScrollGlobal.transform.position.y, 471.99f, Time.deltaTime * smooth), camRecordsScrollGlobal.transform.position.z);
                        ScrollBarRecordsGlobal.localPosition = new Vector3(35f, Mathf.Lerp(ScrollBarRecordsGlobal.localPosition.y, 5.959999f, Time.deltaTime * smooth), ScrollBarRecordsGlobal.localPosition.z);
                    }
                    else if (camRecordsScrollGlobal.transform.position.y < 443f)
                    {
                        camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, Mathf.Lerp(camRecordsScrollGlobal.transform.position.y, 443.55f, Time.deltaTime * smooth), camRecordsScrollGlobal.transform.position.z);
                        ScrollBarRecordsGlobal.localPosition = new Vector3(35f, Mathf.Lerp(ScrollBarRecordsGlobal.localPosition.y, -6.66f, Time.deltaTime * smooth), ScrollBarRecordsGlobal.localPosition.z);
                    }
                    else
                    {
                        isTempTouchupGlobal = false;
                    }
                }
                else
                {
                    if (camRecordsScrollGlobal.transform.position.y > 469f)
                    {
                        if (camRecordsScrollGlobal.transform.position.y < 470f)
                        {
                            camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, 469.3f, camRecordsScrollGlobal.transform.position.z);
                            ScrollBarRecordsGlobal.localPosition = new Vector3(34.9f, 11.099998f, ScrollBarRecordsGlobal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollGlobal.transform.position.y > 445.8f)
                    {
                        if (camRecordsScrollGlobal.transform.position.y < 447f)
                        {
                            camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, 446.26f, camRecordsScrollGlobal.transform.position.z);
                            ScrollBarRecordsGlobal.localPosition = new Vector3(34.9f, -6.52f, ScrollBarRecordsGlobal.localPosition.z);
                        }
                    }
                    if (camRecordsScrollGlobal.transform.position.y > 470f)
                    {
                        camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, Mathf.Lerp(camRecordsScrollGlobal.transform.position.y, 469.3f, Time.deltaTime * smooth), camRecordsScrollGlobal.transform.position.z);
                        ScrollBarRecordsGlobal.localPosition = new Vector3(34.9f, Mathf.Lerp(ScrollBarRecordsGlobal.localPosition.y, 11.099998f, Time.deltaTime * smooth), ScrollBarRecordsGlobal.localPosition.z);
                    }
                    else if (camRecordsScrollGlobal.transform.position.y < 446f)
                    {
                        camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, Mathf.Lerp(camRecordsScrollGlobal.transform.position.y, 446.26f, Time.deltaTime * smooth), camRecordsScrollGlobal.transform.position.z);
                        ScrollBarRecordsGlobal.localPosition = new Vector3(34.9f, Mathf.Lerp(ScrollBarRecordsGlobal.localPosition.y, -6.52f, Time.deltaTime * smooth), ScrollBarRecordsGlobal.localPosition.z);
                    }
                    else
                    {
                        isTempTouchupGlobal = false;
                    }
                }
                #endregion
            }
        }
        #endregion

        // In the release frame of the Audio section, a ray is cast up to 100 units from the main
        // camera through the raw mouse position, which is bottom-based as ScreenPointToRay
        // expects. Hitting the collider named "VibrationBtn" toggles vibration in the profile.
        if(level_1==Level1.Audio && Input.GetMouseButtonUp(0))
        {
         Ray ray = camMain.ScreenPointToRay(Input.mousePosition);
	        RaycastHit hit;
	        if(Physics.Raycast(ray, out hit, 100f))
	        {
	            if(hit.collider.name=="VibrationBtn"&& level_1==Level1.Audio)
	            {  
	            	_PGS.CurrentProfile.isVibrationOff=!_PGS.CurrentProfile.isVibrationOff;
	            	// The selector sits at the left x when vibration is on and at the right x when
	            	// it is off. The click then plays and the profile is saved.
	            	if(!_PGS.CurrentProfile.isVibrationOff)
	      	        	VibrationSelector.transform.localPosition=new Vector3(-0.239427f,VibrationSelector.transform.localPosition.y,VibrationSelector.transform.localPosition.z);
	            	else
	            		VibrationSelector.transform.localPosition=new Vector3(0.2412304f,VibrationSelector.transform.localPosition.y,VibrationSelector.transform.localPosition.z);
	           		
	           		asClickSound.Play();
	           		_PGS.SavePlayerPrefabs();
	           		
	            }
	        }
        }
        // Outside Controls the tilt object is hidden every frame; inside Controls, that section
        // sets it from the layout index.
        if(level_1 != Level1.Controls)
        {
            TiltSensitivityObject.SetActive(false);
        }
    }
}
