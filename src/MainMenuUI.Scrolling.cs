/*
 * Runs the main menu's touch scrolling and the records and store data behind it. selectObj runs a
 * horizontal pager: the SelectionGroup follows the finger, and a flick or long drag turns the page
 * through showSelection. On release the group eases to the chosen page, and on records pages a
 * coroutine resets the list camera and scroll bar. ScrollCamHelp and ScrollCamCredits scroll a
 * camera vertically for the manual, store and credits, using bounds from SetScrollingBounds and a
 * start from ResetHelpCameraPos. All of them share the touch fields, where mPosInvalid marks "no
 * previous sample"; the rest rewrites the local score and unlock files and handles callbacks
 * subscribed in OnEnable.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using IxlaVel.Gaming.Engine;
using System.IO;
using System;
using Prime31;

public partial class MainMenuUI : MonoBehaviour {

    /// <summary>
    /// Each call handles one touch sample for the pager sg. While the press is inside
    /// rectCamSelection the group follows the finger, and a flick or drag past the thresholds below
    /// changes sg.curIndex through showSelection. After release the group eases toward
    /// sg.lerpPos[sg.curIndex]. Pixel deltas are divided by Screen.width, so a swipe across the
    /// same share of the screen moves the group the same world distance at any resolution.
    /// </summary>
    void selectObj(SelectionGroup sg) {
        if (rectCamSelection.Contains(posTchDown)) {
            Vector3 vHelper = sg.tGroup.position;
            // tchXDelta is the move since the previous sample. When mPrev holds mPosInvalid (first
            // sample, or after the finger left the rect), posTchDown.x is subtracted from itself
            // and the delta is 0, so the group does not jump.
            tchXDelta = posTchDown.x - (mPrev == mPosInvalid ? posTchDown.x : mPrev);

            // The from-start deltas cover the whole gesture since posTchBegan; below they decide
            // whether the gesture counts as a horizontal drag.
            tchXDeltaFromStart = posTchDown.x - (posTchBegan.x == mPosInvalid ? posTchDown.x : posTchBegan.x);
            tchYDeltaFromStart = posTchDown.y - (posTchBegan.x == mPosInvalid ? posTchDown.y : posTchBegan.y);

            // Example: a 64-pixel move on a 1280-pixel-wide screen gives 64 / 1280 * 75 = 3.75
            // world units.
            tchMoveSpeed = (tchXDelta / Screen.width) * 75f;

            if (level_2 == Level2.ControlSettings) {
                // On the records pages the pager only follows the finger once the gesture has gone
                // more than Screen.width / topRowsOfRecords sideways, and more sideways than
                // vertically. With 1280 pixels and 10 rows that is 128 pixels. A mostly vertical
                // gesture there leaves the pager still.
                if (Mathf.Abs(tchXDeltaFromStart) > Screen.width / topRowsOfRecords && Mathf.Abs(tchYDeltaFromStart) < Mathf.Abs(tchXDeltaFromStart)) {
                    vHelper.x += tchMoveSpeed;
                    sg.tGroup.position = vHelper;
                }
                // mPrev is updated even while the threshold keeps the group still, so the first
                // sample past the threshold moves the group only by that sample's delta.
                mPrev = posTchDown.x;
            }
            else if (level_2 == Level2.RecordsGlobal) {
                if (Mathf.Abs(tchXDeltaFromStart) > Screen.width / topRowsOfRecords && Mathf.Abs(tchYDeltaFromStart) < Mathf.Abs(tchXDeltaFromStart)) {
                    vHelper.x += tchMoveSpeed;
                    sg.tGroup.position = vHelper;
                }
                mPrev = posTchDown.x;
            }
            else {
                vHelper.x += tchMoveSpeed;
                sg.tGroup.position = vHelper;
                mPrev = posTchDown.x;
            }
        }
        else {
            // Leaving the rect clears mPrev, so a later press inside it starts with a zero delta.
            mPrev = mPosInvalid;
        }

        // threshold is in pixels per sample: a single sample moving 10 pixels or more counts as a
        // flick.
        float threshold = 10;

        if (isTouchUp) { // if it is not a drag then:: since unity waits for some seconds to execute this funcion // we need to do by our own logic : swapping the levels
            // dragLength is written only on touch-up and otherwise keeps its last value between
            // calls. It is 0 when posTchBegan.x is invalid.
            dragLength = posTchUp.x - (posTchBegan.x == mPosInvalid ? posTchUp.x : posTchBegan.x);
        }

        if (rectCamSelection.Contains(posTchUp)) {



            // showSelection(true) needs a flick of tchXDelta at most -10, or a drag of at least a
            // fifth of the screen width the same way (256 pixels on a 1280-wide screen). It also
            // needs posTchUp inside rectCamSelection and curIndex above 0.
            if (tchXDelta <= -threshold && sg.curIndex > 0 || dragLength <= -Screen.width / 5 && sg.curIndex > 0) {
                // go right
                asSwapSound.Play();
                showSelection(true);
                // isRecordChange and the page-changed flags tell the reset coroutines started
                // below that a records page turned.
                isRecordChange = true;
                if (level_2 == Level2.ControlSettings)
                    isLocalRecordsPageChanged = true;
                else if (level_2 == Level2.RecordsGlobal)
                    isGlobalRecordsPageChanged = true;
            }
        }
        if (rectCamSelection.Contains(posTchUp)) {

            // Mirror test in the other direction; curIndex must stay below the last index of
            // sg.lerpPos, which keeps showSelection(false) in range.
            if (tchXDelta >= threshold && sg.curIndex < sg.lerpPos.Length - 1 || dragLength >= Screen.width / 5 && sg.curIndex < sg.lerpPos.Length - 1) {
                // go left
                asSwapSound.Play();
                showSelection(false);
                isRecordChange = true;
                if (level_2 == Level2.ControlSettings)
                    isLocalRecordsPageChanged = true;
                else if (level_2 == Level2.RecordsGlobal)
                    isGlobalRecordsPageChanged = true;
            }
        }


        Vector3 vCurrent = sg.tGroup.position;

        // Easing runs only after touch-up and stops within 3 world units of the target. Each call
        // closes Time.deltaTime * smooth of the remaining gap, so the motion slows near the
        // target; for example smooth 5 at deltaTime 0.02 closes 10% per call. isSwipe is true
        // exactly while this easing runs.
        if (Mathf.Abs(vCurrent.x - sg.lerpPos[sg.curIndex].x) > 3f && isTouchUp)  // if its touching and also the track is not in target location then move 
        {
            if (!isSwipe) {
                isSwipe = true;
            }
            if (level_2 == Level2.ControlSettings) {
                vCurrent.x = Mathf.Lerp(vCurrent.x, sg.lerpPos[sg.curIndex].x, Time.deltaTime * smooth);
                sg.tGroup.position = vCurrent;
                // A flagged page change starts ResetLocalRecordsScroll, which is also the code
                // that clears isLocalRecordsPageChanged.
                if (isLocalRecordsPageChanged) {
                    StartCoroutine(ResetLocalRecordsScroll());
                }

            }
            else if (level_2 == Level2.RecordsGlobal) {
                vCurrent.x = Mathf.Lerp(vCurrent.x, sg.lerpPos[sg.curIndex].x, Time.deltaTime * smooth);
                sg.tGroup.position = vCurrent;
                if (isGlobalRecordsPageChanged) {
                    StartCoroutine(ResetGlobalRecordsScroll());
                }
            }
            else {
                vCurrent.x = Mathf.Lerp(vCurrent.x, sg.lerpPos[sg.curIndex].x, Time.deltaTime * smooth);
                sg.tGroup.position = vCurrent;
            }



        }
        else {
            isSwipe = false;
        }
    }

    /// <summary>
    /// Moves the local records camera and scroll bar to fixed positions after a page change, with
    /// one set of targets for aspect 1.5 or more and one for narrower screens. After 1.25 seconds
    /// it eases both every 0.03 seconds. The targets are fields shared with
    /// ResetGlobalRecordsScroll, so whichever coroutine started last sets them.
    /// </summary>
    IEnumerator ResetLocalRecordsScroll() {
        if (camMain.camera.aspect >= 1.5f) {
            recordsCamTargetY = 421.99f;
            recordsScrollBarX = 35f;
            recordsScrollBarY = 5.959999f;

        }
        else {
            recordsCamTargetY = 419.3f;
            recordsScrollBarX = 34.9f;
            recordsScrollBarY = 11.099998f;
        }

        yield return new WaitForSeconds(1.25f);
        while (true) {

            // selectObj sets isRecordChange on every page change. Seeing it ends this coroutine
            // and clears both flags, so a later page change can start a fresh reset.
            if (isRecordChange) {
                isRecordChange = false;
                isLocalRecordsPageChanged = false;


                yield break;
            }


            camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, Mathf.Lerp(camRecordsScrollLocal.transform.position.y, recordsCamTargetY, Time.deltaTime * smooth), camRecordsScrollLocal.transform.position.z);

            ScrollBarRecordsLocal.position = new Vector3(recordsScrollBarX, Mathf.Lerp(ScrollBarRecordsLocal.position.y, recordsScrollBarY, Time.deltaTime * smooth), ScrollBarRecordsLocal.position.z);
            // The two nested tests form the band target ± 0.2. A lerp only approaches its target,
            // so the exact snap inside this band is what ends the loop; the gesture deltas are
            // zeroed at the same moment.
            if (camRecordsScrollLocal.transform.position.y > recordsCamTargetY - 0.2f) {
                if (camRecordsScrollLocal.transform.position.y < recordsCamTargetY + 0.2f) {
                    camRecordsScrollLocal.transform.position = new Vector3(camRecordsScrollLocal.transform.position.x, recordsCamTargetY, camRecordsScrollLocal.transform.position.z);

                    ScrollBarRecordsLocal.position = new Vector3(recordsScrollBarX, recordsScrollBarY, ScrollBarRecordsLocal.position.z);
                    tchYDeltaFromStart = 0;
                    tchXDeltaFromStart = 0;
                    yield break;
                }
            }
            if (camRecordsScrollLocal.transform.position.y == recordsCamTargetY) {

                yield break;
            }
            else {
                yield return new WaitForSeconds(0.03f);
            }


        }
    }

    /// <summary>
    /// Same sequence as ResetLocalRecordsScroll for the global records camera and scroll bar; its
    /// camera targets are 50 units higher and it clears isGlobalRecordsPageChanged.
    /// </summary>
    IEnumerator ResetGlobalRecordsScroll() {
        if (camMain.camera.aspect >= 1.5f) {
            recordsCamTargetY = 471.99f;
            recordsScrollBarX = 35f;
            recordsScrollBarY = 5.959999f;

        }
        else {
            recordsCamTargetY = 469.3f;
            recordsScrollBarX = 34.9f;
            recordsScrollBarY = 11.099998f;
        }


        yield return new WaitForSeconds(1.25f);

        while (true) {

            if (isRecordChange) {
                isGlobalRecordsPageChanged = false;
                isRecordChange = false;

                yield break;
            }

            camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, Mathf.Lerp(camRecordsScrollGlobal.transform.position.y, recordsCamTargetY, Time.deltaTime * smooth), camRecordsScrollGlobal.transform.position.z);

            ScrollBarRecordsGlobal.position = new Vector3(recordsScrollBarX, Mathf.Lerp(ScrollBarRecordsGlobal.position.y, recordsScrollBarY, Time.deltaTime * smooth), ScrollBarRecordsGlobal.position.z);
            if (camRecordsScrollGlobal.transform.position.y > recordsCamTargetY - 0.2f) {
                if (camRecordsScrollGlobal.transform.position.y < recordsCamTargetY + 0.2f) {
                    camRecordsScrollGlobal.transform.position = new Vector3(camRecordsScrollGlobal.transform.position.x, recordsCamTargetY, camRecordsScrollGlobal.transform.position.z);

                    ScrollBarRecordsGlobal.position = new Vector3(recordsScrollBarX, recordsScrollBarY, ScrollBarRecordsGlobal.position.z);
                    tchXDeltaFromStart = 0;
                    tchYDeltaFromStart = 0;
                    yield break;
                }
            }
            if (camRecordsScrollGlobal.transform.position.y == recordsCamTargetY) {
                yield break;
            }
            else {
                yield return new WaitForSeconds(0.03f);
            }


        }
    }

    /// <summary>
    /// Overload that always loads the file and fills the on-screen table.
    /// </summary>
    void FetchLocalRecords(GS.DiffLevel diffLevel) {
        FetchLocalRecords(diffLevel, true);
    }

    /// <summary>
    /// GS.fileScores keeps one line per (difficulty, track) pair, at row difficulty * GS.nTracks +
    /// track. Each line has nLocalScoreTypes groups, each ended by ScoreTypeDelimiter, and each
    /// group has topRowsOfRecords fields split by ScoreDelimiter. With forDisplay false the method
    /// only makes sure the file exists.
    /// </summary>
    void FetchLocalRecords(GS.DiffLevel diffLevel, bool forDisplay) {
        // A GS.nTracks of 0 is taken as not yet counted; both counts then come from the number of
        // names in their enums.
        if (GS.nTracks == 0) {
            GS.nDifficulty = Enum.GetNames(typeof(GS.DiffLevel)).Length;
            GS.nTracks = Enum.GetNames(typeof(GS.SelectionStatus.Tracks)).Length;
        }
        int nTotalRows = GS.nDifficulty * GS.nTracks;

        int i, p;
        StringBuilder sb = new StringBuilder();
        // create file
        if (!File.Exists(GS.fileScores)) {
            // A new file holds only empty fields: each group is topRowsOfRecords ScoreDelimiters
            // followed by one ScoreTypeDelimiter. Example: 3 records and 2 types give three
            // ScoreDelimiters, a ScoreTypeDelimiter, three more and another ScoreTypeDelimiter.
            for (int c = 0; c < nTotalRows; c++) {
                for (i = 0; i < nLocalScoreTypes; i++) {
                    for (p = 0; p < topRowsOfRecords; p++)
                        sb.Append(ScoreDelimiter);

                    sb.Append(ScoreTypeDelimiter);
                }
                sb.Append('\n');
            }
            _PGS.SaveDataToFile(GS.fileScores, sb.ToString());
        }

        if (forDisplay) {
            // strScoresLocal is indexed by file row here and written back whole by
            // ResetCareerData.
            strScoresLocal = _PGS.ReadDataFromFile(GS.fileScores);
            int nDiffLevel = (int)diffLevel;
            // Example: with 5 tracks, difficulty 2 reads rows 10 to 14.
            int nStartRowInFile = nDiffLevel * GS.nTracks;
            for (i = 0; i < GS.nTracks; i++) {
                // Splitting on ScoreTypeDelimiter gives one piece per group plus an empty piece
                // after the last delimiter. A group of topRowsOfRecords delimiters splits into
                // topRowsOfRecords + 1 fields, so indices 0 to topRowsOfRecords - 1 exist in any
                // file this code wrote.
                string[] strSingle = strScoresLocal[nStartRowInFile + i].Split(ScoreTypeDelimiter);

                string[] arstrTimesSingle = strSingle[0].Split(ScoreDelimiter);        // top topRowsOfRecords times
                string[] arstrLapsAttempted = strSingle[1].Split(ScoreDelimiter);      // top topRowsOfRecords laps attempted

                for (p = 0; p < topRowsOfRecords; p++) {
                    // tmRecordsLocal is indexed [track, rank, column]; an empty field is shown as
                    // Filler.
                    tmRecordsLocal[i, p, 0].text =
                        arstrTimesSingle[p].Equals(string.Empty) ? Filler : arstrTimesSingle[p];
                    tmRecordsLocal[i, p, 1].text =
                        arstrLapsAttempted[p].Equals(string.Empty) ? Filler : arstrLapsAttempted[p];
                }
            }
        }
    }

    /// <summary>
    /// Clears the local records of the current GS.diffLevel only, then rebuilds that difficulty's
    /// unlock row from the reference row GS.unlockData[3]. The rows of other difficulties keep
    /// their records because the whole array is written back.
    /// </summary>
    void ResetCareerData() {
        if (strScoresLocal == null) { // so as to only keep updated records.. not the records and save them .. so if this scrn is revisited then the scores have to be fetched again
            // Loading first is needed, because the loop below writes into strScoresLocal by row
            // index.
            FetchLocalRecords(GS.diffLevel);
        }

        int nDiffLevel = (int)GS.diffLevel;
        int nStartRowInFile = nDiffLevel * GS.nTracks;
        int i, p;
        StringBuilder sb = new StringBuilder();
        for (i = 0; i < nLocalScoreTypes; i++) {
            for (p = 0; p < topRowsOfRecords; p++)
                sb.Append(ScoreDelimiter);
            sb.Append(ScoreTypeDelimiter);
        }
        // temp is the same empty-row template FetchLocalRecords writes into a new file.
        string temp = sb.ToString();
        for (i = nStartRowInFile; i < nStartRowInFile + GS.nTracks; i++) {
            strScoresLocal[i] = temp;
        }
        // save data to file
        _PGS.SaveDataToFile(GS.fileScores, strScoresLocal);

        //Unlock Tracks@
        string[] tempUnlockDataArray = GS.unlockData[nDiffLevel].Split(',');
        string[] tempdefaultDataArray = GS.unlockData[3].Split(',');
        // Entry 0 is never changed. For entries 1 to 10, a "1" in the reference row becomes "0", a
        // "0" becomes "-1", and other values stay. A "1" at entry 11, 12 or 13 then sets entries
        // 1–5, 6–10 or 1–10 to "0". Because the loop runs upward, these later writes override
        // earlier "-1"s. The difficulty's row needs as many entries as the reference row, and at
        // least 11 when those groups apply, or IndexOutOfRangeException is thrown.
        for (i = 1; i < tempdefaultDataArray.Length; i++) {
            if (tempdefaultDataArray[i].Equals("1") && i < 11) {
                tempUnlockDataArray[i] = 0.ToString();
            }
            else if (tempdefaultDataArray[i].Equals("0") && i < 11) {
                tempUnlockDataArray[i] = "-1";
            }
            else if (tempdefaultDataArray[i].Equals("1") && i == 11) {
                tempUnlockDataArray[1] = tempUnlockDataArray[2] = tempUnlockDataArray[3] = tempUnlockDataArray[4] = tempUnlockDataArray[5] = 0.ToString();
            }
            else if (tempdefaultDataArray[i].Equals("1") && i == 12) {
                tempUnlockDataArray[6] = tempUnlockDataArray[7] = tempUnlockDataArray[8] = tempUnlockDataArray[9] = tempUnlockDataArray[10] = 0.ToString();
            }
            else if (tempdefaultDataArray[i].Equals("1") && i == 13) {
                tempUnlockDataArray[1] = tempUnlockDataArray[2] = tempUnlockDataArray[3] = tempUnlockDataArray[4] = tempUnlockDataArray[5] = tempUnlockDataArray[6] = tempUnlockDataArray[7] = tempUnlockDataArray[8] = tempUnlockDataArray[9] = tempUnlockDataArray[10] = 0.ToString();
            }
        }
        // The rebuilt row replaces this difficulty's entry, and the whole unlock array is saved.
        GS.unlockData[nDiffLevel] = string.Join(",", tempUnlockDataArray);
        _PGS.SaveDataToFile(MainMenuUI.file.GetFileName(), GS.unlockData);

    }

    void UnlockAllTracksGUI() {
        for (int i = 0; i < GS.nTracks; i++) {
            UnLockCircuitData(i);
        }
    }

    /// <summary>
    /// Turns off the back, filler and latest-filled objects of every circuit. isActive is never
    /// true here, so this only hides them; goSetCktRound needs at least tCircuits.Length rows.
    /// </summary>
    void SetCareerStickers() {
        for (int i = 0; i < tCircuits.Length; i++) {
            GameObject goTemp = goSetCktRound[i, 0]; // cktRound Backs
            bool isActive = false;
            goSetCktRound[i, 2].active = isActive;// lifebelt : latest filled
            goSetCktRound[i, 1].active = isActive;// filler
            goTemp.active = isActive;// backs
        }
    }

    /// <summary>
    /// Finds the camera positions at both ends of a vertical list. The bounding rects of the first
    /// and last elements of tHelp, seen through camHelp, are joined into one. top and bottom are
    /// world points at that rect's horizontal centre; top is then moved down by offsetTop and
    /// bottom up by offsetBottom. tHelp needs at least one element.
    /// </summary>
    void SetScrollingBounds(Transform[] tHelp, ref Vector3 top, ref Vector3 bottom, float offsetTop
        , float offsetBottom) {
        Vector3 temp = Vector3.zero;
        // top pos of camera
        Rect r = GS.getBoundingRect(tHelp[0], camHelp);
        r.yMax = GS.getBoundingRect(tHelp[tHelp.Length - 1], camHelp).yMax;

        temp.x = r.x + r.width / 2f;
        // y is flipped with Screen.height before ScreenToWorldPoint, whose screen y grows upward.
        temp.y = Screen.height - r.y;
        // The first item's depth is used for both bounds, so they lie on the content's plane.
        temp.z = camHelp.WorldToScreenPoint(tHelp[0].position).z;
        top = camHelp.ScreenToWorldPoint(temp); // top bound for cam position
        top.y -= offsetTop;

        // bottom pos of camera
        temp.y = Screen.height - r.yMax;
        bottom = camHelp.ScreenToWorldPoint(temp);
        bottom.y += offsetBottom;
    }

    /// <summary>
    /// Picks the camera for the current level_1: camStore for the store, camHelp for the manual and
    /// credits. Any other section changes nothing.
    /// </summary>
    void ResetHelpCameraPos(ref Vector3 vTop) {
        switch (level_1) {
            case Level1.Manual:
                ResetHelpCameraPos(camHelp, ref vTop);

                break;
            case Level1.Store:
                ResetHelpCameraPos(camStore, ref vTop);
                break;

            case Level1.Credits:
                ResetHelpCameraPos(camHelp, ref vTop);

                break;

        }
    }

    /// <summary>
    /// The camHelp parameter hides the field of the same name, so camHelp below is the camera
    /// passed in. The camera jumps to vTop: x and y for the manual and credits, y only for the
    /// store. tchMoveSpeed gets the same y because ScrollCamHelp eases toward tchMoveSpeed once no
    /// finger is down; a stale value would pull the camera away again.
    /// </summary>
    void ResetHelpCameraPos(Camera camHelp, ref Vector3 vTop) {
        Vector3 temp;
        switch (level_1) {
            case Level1.Manual:
                temp = camHelp.transform.position;
                temp.x = vTop.x;
                temp.y = tchMoveSpeed = vTop.y;
                camHelp.transform.position = temp;

                break;
            case Level1.Store:
                temp = camHelp.transform.position;
                temp.y = vTop.y;
                temp.y = tchMoveSpeed = vTop.y;
                camHelp.transform.position = temp;
                break;

            case Level1.Credits:
                temp = camHelp.transform.position;
                temp.x = vTop.x;
                temp.y = tchMoveSpeed = vTop.y;
                camHelp.transform.position = temp;

                break;

        }

        // On wide screens the global records page also jumps to vTop's y, whatever level_1 is.
        if (camMain.camera.aspect >= 1.5f) {
            switch (level_2) {

                case Level2.RecordsGlobal:
                    temp = camHelp.transform.position;
                    temp.y = vTop.y;
                    temp.y = tchMoveSpeed = vTop.y;
                    camHelp.transform.position = temp;
                    break;
            }
        }
    }

    /// <summary>
    /// Store scrolling uses camStore and rectCamStore and is followed by SetBuyRect. Credits go to
    /// ScrollCamCredits with rectHelp. Every other section scrolls camHelp inside rectCamHelp.
    /// </summary>
    void ScrollCamHelp(ref Vector3 vTop, ref Vector3 vBtm) {
        if (level_1 == Level1.Store) {
            ScrollCamHelp(camStore, ref rectCamStore, ref vTop, ref vBtm);
            SetBuyRect();
        }
        else if (level_1 == Level1.Credits)
            ScrollCamCredits(camHelp, ref rectHelp, ref vTop, ref vBtm);
        else
            ScrollCamHelp(camHelp, ref rectCamHelp, ref vTop, ref vBtm);
    }

    /// <summary>
    /// While no button is held the credits roll on their own, down to a fixed y of -219, then
    /// restart from 0. A held drag moves them by hand.
    /// </summary>
    void ScrollCamCredits(Camera camHelp, ref Rect rectCamHelp, ref Vector3 vTop, ref Vector3 vBtm) {
        float autoScrollStep, creditsEndY;
        Vector3 vTemp;

        autoScrollStep = -5.0f;
        creditsEndY = -219.0f;

        vTemp = camHelp.transform.position;

        // At the start of a press mPrevY takes the press point, so the first drag delta is
        // measured from there.
        if (Input.GetMouseButtonDown(0)) {
            mPrevY = posTch.y;
        }

        if (Input.GetMouseButton(0) == false) {  // if touchup then:
            // No auto-roll happens while the last recorded press point posTchDown lies in the
            // given rect.
            if (rectCamHelp.Contains(posTchDown))
                return;

            if (vTemp.y > creditsEndY) {
                tchYDelta = autoScrollStep;
                // Example: on an 800-pixel-high screen each call moves -5 / 800 * 50 = -0.3125
                // units, so going from 0 to -219 takes about 700 calls.
                tchMoveSpeed = tchYDelta / Screen.height * 50;
                vTemp.y += tchMoveSpeed;

                camHelp.transform.position = vTemp;
            }
            else {
                vTemp.y = 0;
                camHelp.transform.position = new Vector3(camHelp.transform.position.x, 0, camHelp.transform.position.z);
            }
        }
        else { // if touch down then:
            tchYDelta = posTchDown.y - (mPrevY == mPosInvalid ? posTchDown.y : mPrevY);

            // Only deltas between 5 and 1000 pixels move the camera, and only while its y is below
            // 4. A single move can still carry it past 4.
            if (Mathf.Abs(tchYDelta) > 5f && Mathf.Abs(tchYDelta) < 1000f) {
                if (camHelp.transform.position.y < 4.0f) {
                    tchMoveSpeed = tchYDelta / Screen.height * 60;
                    vTemp.y += tchMoveSpeed;
                    camHelp.transform.position = vTemp;
                }
            }
            mPrevY = posTchDown.y;
        }
    }

    /// <summary>
    /// A drag-and-fling scroller. While posTchDown is inside rectCamHelp, the camera follows the
    /// finger by delta / Screen.height * 75. On the first call after the press leaves, a fling
    /// target is taken from the last delta and clamped to vBtm.y–vTop.y. Later calls ease toward
    /// that target. Only the fling target is clamped, not the drag.
    /// </summary>
    void ScrollCamHelp(Camera camHelp, ref Rect rectCamHelp, ref Vector3 vTop, ref Vector3 vBtm) {
        if (rectCamHelp.Contains(posTchDown)) {
            Vector3 temp = camHelp.transform.position;
            tchYDelta = posTchDown.y - (mPrevY == mPosInvalid ? posTchDown.y : mPrevY);
            tchMoveSpeed = tchYDelta / Screen.height * 75f;
            temp.y += tchMoveSpeed;
            camHelp.transform.position = temp;
            mPrevY = posTchDown.y;
        }
        else {
            Vector3 temp = camHelp.transform.position;
            if (mPrevY != mPosInvalid) {
                // Example: y 10, a last delta of 20 pixels and deltaTime 0.02 give 10 + 20 * 0.02
                // * 50 = 30, cut to vTop.y if higher. Resetting mPrevY makes this run once per
                // release; tchMoveSpeed then holds the target between calls.
                tchMoveSpeed = temp.y + tchYDelta * Time.deltaTime * 5 * 10;
                if (tchMoveSpeed > vTop.y) {
                    tchMoveSpeed = vTop.y;
                }
                else if (tchMoveSpeed < vBtm.y) {
                    tchMoveSpeed = vBtm.y;
                }
                mPrevY = mPosInvalid;
            }
            // Each call closes Time.deltaTime of the remaining gap, about 2% at 50 frames per
            // second, and stops within 0.0001.
            if (Mathf.Abs(temp.y - tchMoveSpeed) > 0.0001f) {
                temp.y = Mathf.Lerp(temp.y, tchMoveSpeed, Time.deltaTime * 1);
                camHelp.transform.position = temp;
            }
        }
        // @modification.. move scroll bar here:

        if (camMain.camera.aspect >= 1.5f) {
            // Wide screens (aspect 1.5 or more) and narrower ones use separate constants. Each bar
            // position is a linear map of the camera's local y, clamped to the bar's range.
            // Example for the wide records-control map: camera y 14.30 gives 24.3; 260.77 lower
            // gives 24.3 - 35.5 = -11.2, clamped to -7.3.
            if (level_1 == Level1.Store) {
                trScrollbar.localPosition = new Vector3(trScrollbar.localPosition.x, Mathf.Clamp(47.7f - ((27.810f - camStore.transform.localPosition.y) * 29.9f / 150.470f), 23.2f, 47.7f), trScrollbar.localPosition.z); // for screen : 1.6
            }
            else if (level_2 == Level2.ControlSettings) {
                trScrollbar_help.localPosition = new Vector3(trScrollbar_help.localPosition.x, Mathf.Clamp(24.3f - ((14.30f - camHelp.transform.localPosition.y) * 35.5f / 260.770f), -7.3f, 24.3f), trScrollbar_help.localPosition.z);
            }
            else {
                trScrollbar_help.localPosition = new Vector3(trScrollbar_help.localPosition.x, Mathf.Clamp(24.3f - ((14.30f - camHelp.transform.localPosition.y) * 35.5f / 100.60f), -7.3f, 24.3f), trScrollbar_help.localPosition.z);
            }
        }
        else {
            if (level_1 == Level1.Store) {
                // On narrower screens the store bar moves along its local z and reads camStore's
                // local z instead of y.
                trScrollbar.localPosition = new Vector3(trScrollbar.localPosition.x, trScrollbar.localPosition.y, Mathf.Clamp(52.2f - ((27.810f - camStore.transform.localPosition.z) * 29.9f / 120.470f), 22.2f, 52.2f)); // for screen : 1.6
            }
            else if (level_2 == Level2.ControlSettings) {
                trScrollbar_help.localPosition = new Vector3(trScrollbar_help.localPosition.x, Mathf.Clamp(27f - ((14.30f - camHelp.transform.localPosition.y) * 37.5f / 157.770f), -10.5f, 27f), trScrollbar_help.localPosition.z); // for screen 1.33..
            }
            else {
                trScrollbar_help.localPosition = new Vector3(trScrollbar_help.localPosition.x, Mathf.Clamp(27.2f - ((14.30f - camHelp.transform.localPosition.y) * 37.5f / 57.93f), -8.4f, 27.2f), trScrollbar_help.localPosition.z);
            }
        }
    }



    /// <summary>
    /// The events are static, so each billing, Facebook and alert handler added here is removed in
    /// OnDisable; otherwise a re-enabled menu would receive them twice.
    /// </summary>
    void OnEnable() {
        //Ads
        AdColony.OnVideoFinished += OnVideoFinished;
        //Store
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSuccessful;
        GoogleIABManager.purchaseFailedEvent += purchaseFailed;

        //Facebook
        FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
        FacebookManager.loginFailedEvent += loginFailedEvent;
        FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedEvent;
        FacebookManager.dialogFailedEvent += dialogFailedEvent;
        FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
        FacebookManager.facebookComposerCompletedEvent += facebookComposerCompletedEvent;
        FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
        FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;

        //Etc
        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;

    }

    void OnDisable() {
        //Store
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSuccessful;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailed;

        //Facebook
        FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
        FacebookManager.loginFailedEvent -= loginFailedEvent;
        FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedEvent;
        FacebookManager.dialogFailedEvent -= dialogFailedEvent;
        FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
        FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedEvent;
        FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
        FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;

        //Etc
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;

    }

    #region Etc
    /// <summary>
    /// Alert buttons are told apart by their label. "Purchase" also switches level_0 to the store.
    /// Both labels clear isInEtcPopUp half a second later through WaitForRay, and any other label
    /// leaves it set.
    /// </summary>
    void alertButtonClicked(string text) {
        if (text == "Purchase") {
            level_0 = Level0.Store;
            StartCoroutine(WaitForRay());
        }
        if (text == "Continue") StartCoroutine(WaitForRay());
    }
    IEnumerator WaitForRay() {
        yield return new WaitForSeconds(0.5f);
        isInEtcPopUp = false;
    }
    /// <summary>
    /// result is not read; every finish shows the same alert.
    /// </summary>
    void mailComposerFinished(string result) {
        EtceteraAndroid.showAlert("GarviZo Support", "Message sent successfully", "OK");
    }
    #endregion

    #region InAppStore

    void billingSupportedEvent() {
        MainMenuUI.isStoreReady = true;
    }

    /// <summary>
    /// The dialog shows only when no success came first. The flag is cleared either way, so a
    /// failure right after a success is silent once.
    /// </summary>
    void purchaseFailed(string error) {
        if (!isPurchaseSuccessful) {
            // The dialog's first child is moved to the store camera's x and y, keeping the
            // dialog's z. The OK button is activated before its hit rect is measured with
            // camStore, so the rect matches the button's new place.
            tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
            tDlgBoxOkYes.gameObject.active = true;
            dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
            tDlgBoxTitle.GetComponent<TextMesh>().text = "Store";
            tDlgBoxMsg.GetComponent<TextMesh>().text = "Purchase failed ! try again";
        }
        isPurchaseSuccessful = false;
    }

    void purchaseCancelled(string error) {
        tDlgBox.GetChild(0).transform.position = new Vector3(camStore.transform.position.x, camStore.transform.position.y, tDlgBox.position.z);
        tDlgBoxOkYes.gameObject.active = true;
        dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
        tDlgBoxTitle.GetComponent<TextMesh>().text = "Store";
        tDlgBoxMsg.GetComponent<TextMesh>().text = "Purchase cancelled";
    }

    /// <summary>
    /// Single tracks unlock indices 1 to 10, bundle1 unlocks 1–5 plus 11, bundle2 6–10 plus 12, and
    /// megapack 1–13. These are the groups ResetCareerData reads from entries 11 to 13.
    /// isPurchaseSuccessful is set first so a following failure shows no dialog. An unknown product
    /// ID unlocks nothing but still shows the dialog and reports only Country.
    /// </summary>
    void purchaseSuccessful(GooglePurchase transaction) {
        isPurchaseSuccessful = true;
        //@ Hashtable to send analytics datas// first time purchase
        Hashtable PurchaseData = new Hashtable();

        switch (transaction.productId) {
            case "track.florida":
                UnLockCircuitData(1);
                PurchaseData.Add("Track", "Florida");
                break;
            case "track.poland":
                UnLockCircuitData(2);
                PurchaseData.Add("Track", "Poland");
                break;
            case "track.instanbul":
                UnLockCircuitData(3);
                PurchaseData.Add("Track", "Istanbul");
                break;
            case "track.australia":
                UnLockCircuitData(4);
                PurchaseData.Add("Track", "Australia");
                break;
            case "track.japan":
                UnLockCircuitData(5);
                PurchaseData.Add("Track", "Japan");
                break;
            case "track.bahrain":
                UnLockCircuitData(6);
                PurchaseData.Add("Track", "Bahrain");
                break;
            case "track.austria":
                UnLockCircuitData(7);
                PurchaseData.Add("Track", "Austria");
                break;
            case "track.california":
                UnLockCircuitData(8);
                PurchaseData.Add("Track", "California");
                break;
            case "track.china":
                UnLockCircuitData(9);
                PurchaseData.Add("Track", "China");
                break;
            case "track.india":
                UnLockCircuitData(10);
                PurchaseData.Add("Track", "India");
                break;
            case "track.bundle1":
                UnLockCircuitData(1);
                UnLockCircuitData(2);
                UnLockCircuitData(3);
                UnLockCircuitData(4);
                UnLockCircuitData(5);
                UnLockCircuitData(11);
                PurchaseData.Add("Track", "Bundle1");
                break;
            case "track.bundle2":
                UnLockCircuitData(6);
                UnLockCircuitData(7);
                UnLockCircuitData(8);
                UnLockCircuitData(9);
                UnLockCircuitData(10);
                UnLockCircuitData(12);
                PurchaseData.Add("Track", "Bundle2");
                break;
            case "track.megapack":
                UnLockCircuitData(1);
                UnLockCircuitData(2);
                UnLockCircuitData(3);
                UnLockCircuitData(4);
                UnLockCircuitData(5);
                UnLockCircuitData(6);
                UnLockCircuitData(7);
                UnLockCircuitData(8);
                UnLockCircuitData(9);
                UnLockCircuitData(10);
                UnLockCircuitData(11);
                UnLockCircuitData(12);
                UnLockCircuitData(13);
                PurchaseData.Add("Track", "MegaPack");
                break;
            case "gk.removeads":
                PlayerPrefs.SetInt("RemoveAds", 1);
                // GameObject.Find finds the buy button by name, and only while it is active.
                Destroy(GameObject.Find("_RemoveAdsBtnBuy"));
                PurchaseData.Add("Ads", "Removed");
                break;
        }
        //@ show alert if its a new purchase... not a restore purchase
        if (!isRestorePurchase) {
            // Restored purchases skip the dialog and only unlock and report.
            tDlgBoxTitle.GetComponent<TextMesh>().text = "Congratulations!";
            tDlgBoxMsg.GetComponent<TextMesh>().text = "Product has been purchased \nsuccessfully ";
            dlgBoxInApp.rectOkYes = GS.getBoundingRect(tDlgBoxOkYes, camStore);
            tDlgBoxOkYes.gameObject.active = true;
        }

        //@ Hashtable to send analytics datas
        PurchaseData.Add("Country", _PGS.Country);
        // Each case adds one key besides Country, so Hashtable.Add never meets a duplicate key.
        FuseAPI.RegisterEvent("PurchaseData", PurchaseData);
    }
    #endregion
}
