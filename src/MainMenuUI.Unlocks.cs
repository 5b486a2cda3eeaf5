/*
 * Runs the main menu's delayed review prompt, an endless background zoom loop, and the store's
 * unlock bookkeeping. Unlocking edits the comma-separated string arrays tempReadDataBeginner,
 * Intermediate, Expert and Purchase. It joins them into GS.unlockData, saves that to the current
 * file, and then calls CheckLockUnlock, which reads the same arrays to show or hide each store
 * slot's buy and unlocked objects.
 */
using UnityEngine;
using System.Collections;

public partial class MainMenuUI : MonoBehaviour
{
    #region Review Pop-Up
    IEnumerator OpenReview()
    {
        // Waits half a second of scaled game time before asking for the pop-up.
        yield return new WaitForSeconds(0.5f);
        IxlaVel.Gaming.Engine._PGS.OpenReviewPopUp();
    }
    #endregion
    #region Background animations
    IEnumerator BGZoomEffect()
    {
        // Never exits on its own, so it runs until the coroutine is stopped or its object is
        // disabled; one full cycle takes 2 + 20.3 + 19.1 = 41.4 seconds.
        while (true)
        {
            yield return new WaitForSeconds(2f);

            // The zoomed-in scale is exactly 1.2 times the zoomed-out one (149.4 × 1.2 = 179.28,
            // 76.8 × 1.2 = 92.16), so the image keeps its aspect ratio.
            iTween.ScaleTo(tBgImage.gameObject, iTween.Hash("x", 179.28f, "y", 92.16f, "time", 20F));//Zoom In

            yield return new WaitForSeconds(20.3f);

            iTween.ScaleTo(tBgImage.gameObject, iTween.Hash("x", 149.4f, "y", 76.8f, "time", 20F)); //Zoom Out

            yield return new WaitForSeconds(19.1f);
        }
    }
    #endregion

    #region Calculate the bound rectangle of particular element in store - Store rects
    void SetBuyRect()
    {
        // tStoreBuy needs at least 13 entries, and the index order fixes which rect belongs to
        // which buy element.
        rectBuyFlorida = GS.getBoundingRect(tStoreBuy[0], camStore);
        rectBuyPoland = GS.getBoundingRect(tStoreBuy[1], camStore);
        rectBuyInstanbul = GS.getBoundingRect(tStoreBuy[2], camStore);
        rectBuyAustralia = GS.getBoundingRect(tStoreBuy[3], camStore);
        rectBuyJapan = GS.getBoundingRect(tStoreBuy[4], camStore);
        rectBuyBaharin = GS.getBoundingRect(tStoreBuy[5], camStore);
        rectBuyAustria = GS.getBoundingRect(tStoreBuy[6], camStore);
        rectBuyCalifornia = GS.getBoundingRect(tStoreBuy[7], camStore);
        rectBuyChina = GS.getBoundingRect(tStoreBuy[8], camStore);
        rectBuyIndia = GS.getBoundingRect(tStoreBuy[9], camStore);
        rectBuyBundle1 = GS.getBoundingRect(tStoreBuy[10], camStore);
        rectBuyBundle2 = GS.getBoundingRect(tStoreBuy[11], camStore);
        rectBuyAllTrackBundle = GS.getBoundingRect(tStoreBuy[12], camStore);
    }
    #endregion

    #region Unlock the particular circuit's Data
    void UnLockCircuitData(int cktNumber)
    {
        #region Get current file name
        // Refreshed on every call so both branches save to the current file.
        strFilePath = file.GetFileName();
        #endregion
        #region if unlocking circuits
        // Indices below GS.nTracks update all four arrays; any other index only touches the
        // purchase array.
        if (cktNumber < GS.nTracks)
        {
            // Only "-1" is replaced with "0", so any other stored value is left as it is.
            if (tempReadDataBeginner[cktNumber].Equals("-1"))
            {
                tempReadDataBeginner[cktNumber] = 0.ToString();
            }

            if (tempReadDataIntermediate[cktNumber].Equals("-1"))
            {
                tempReadDataIntermediate[cktNumber] = 0.ToString();
            }

            if (tempReadDataExpert[cktNumber].Equals("-1"))
            {
                tempReadDataExpert[cktNumber] = 0.ToString();
            }

            if (tempReadDataPurchase[cktNumber].Equals("0"))
            {
                tempReadDataPurchase[cktNumber] = 1.ToString();
            }
            // Each array is re-joined, so {"0","-1","0"} becomes "0,-1,0" in its slot.
            GS.unlockData[0] = string.Join(",", tempReadDataBeginner);
            GS.unlockData[1] = string.Join(",", tempReadDataIntermediate);
            GS.unlockData[2] = string.Join(",", tempReadDataExpert);
            GS.unlockData[3] = string.Join(",", tempReadDataPurchase);
            IxlaVel.Gaming.Engine._PGS.SaveDataToFile(strFilePath, GS.unlockData);
        }
        #endregion
        #region if unlocking bundles
        else
        {
            // Slots 0 to 2 are saved unchanged here.
            if (tempReadDataPurchase[cktNumber].Equals("0"))
            {
                tempReadDataPurchase[cktNumber] = 1.ToString();
            }

            GS.unlockData[3] = string.Join(",", tempReadDataPurchase);
            IxlaVel.Gaming.Engine._PGS.SaveDataToFile(strFilePath, GS.unlockData);
        }
        #endregion
        #region refresh the locked unlocked status
        // Runs after the save so the store buttons show the new state.
        CheckLockUnlock();
        #endregion
    }
    #endregion

    #region To check the locked unlocked status for currently saved data
    void CheckLockUnlock()
    {
        // Index j runs from 1 and maps to store slot j - 1, so index 0 of the read data never
        // drives a button; the bound is the track count, one store slot per track after France.
        for (int j = 1; j < GS.nTracks; j++)
        {
            // If any one of the three difficulties is still "-1", the slot stays purchasable.
            if (tempReadDataBeginner[j].Equals("-1") || tempReadDataIntermediate[j].Equals("-1") || tempReadDataExpert[j].Equals("-1"))
            {
                tStoreBuy[j - 1].gameObject.SetActiveRecursively(true);
                tStoreUnlocked[j - 1].gameObject.active = false;
            }
            else
            {
                tStoreBuy[j - 1].gameObject.SetActiveRecursively(false);
                tStoreUnlocked[j - 1].gameObject.active = true;
            }
        }

        // Runs after the first loop, so a "1" here overrides that loop's locked display; it spans
        // the whole purchase array, and index 12, for example, drives store slot 11.
        for (int k = 1; k < tempReadDataPurchase.Length; k++)
        {
            if (tempReadDataPurchase[k].Equals("1"))
            {
                tStoreBuy[k - 1].gameObject.SetActiveRecursively(false);
                tStoreUnlocked[k - 1].gameObject.active = true;
            }
        }
    }
    #endregion
}
