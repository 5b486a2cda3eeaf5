using UnityEngine;
using IxlaVel.Gaming.Engine;

public partial class MainMenuUI : MonoBehaviour
{
	/// <summary>Laps of a career race.</summary>
	const int careerLaps = 3;

	#region Selectables
	/// <summary>
	/// The carousel of the open section: karts or circuits, or the local or global records
	/// boards of the records page.
	/// </summary>
	SelectionGroup CurrentGroup()
	{
		switch (level_1)
		{
			case Level1.KartSelection:
				return sgKart;
			case Level1.CircuitSelection:
				return sgCircuit;
		}
		return (level_2 == Level2.RecordsGlobal) ? sgRecordsGlobal : sgRecordsLocal;
	}

	/// <summary>
	/// Shows the open section's carousel: the selection camera moves to that group's height and
	/// takes its viewport, and the pagination marker goes to the item shown.
	/// </summary>
	void EnableSelectables()
	{
		SelectionGroup sg = CurrentGroup();
		if (sg == sgKart)
			SelectionGroup.camView = SelectionGroup.cameraView.Karts;
		else if (sg == sgCircuit)
			SelectionGroup.camView = SelectionGroup.cameraView.Circuits;
		else if (sg == sgRecordsLocal)
			SelectionGroup.camView = SelectionGroup.cameraView.RecordsLocal;
		else
			SelectionGroup.camView = SelectionGroup.cameraView.RecordsGlobal;

		Vector3 v = camSelection.transform.position;
		v.y = SelectionGroup.camPosY[(int)SelectionGroup.camView];
		camSelection.transform.position = v;
		camSelection.orthographicSize = sg.sizeViewPort;
		camSelection.rect = sg.rectViewPort;
		camSelection.enabled = true;

		SetPaginationActive(sg);
		SetTitles_Races();
	}

	void DisableSelectables()
	{
		camSelection.enabled = false;
	}

	/// <summary>The pagination marker sits on the dot of the item the group shows.</summary>
	void SetPaginationActive(SelectionGroup sg)
	{
		Vector3 vDot = sg.tPagination[sg.lerpPos.Length - 1 - sg.curIndex].position;
		tPaginationActive.position = new Vector3(vDot.x, vDot.y, tPaginationActive.position.z);
	}

	/// <summary>
	/// Pages the open carousel by one item: to the next item (true) or the previous one (false).
	/// The item shown zooms in, and in the kart and circuit carousels it becomes the selection.
	/// </summary>
	void showSelection(bool next)
	{
		SelectionGroup sg = CurrentGroup();
		// Item n is shown at carousel index length - (n + 1).
		int n = sg.lerpPos.Length - 1 - sg.curIndex;
		sg.scripts[n].blnZoom = false;
		sg.scripts[n].enabled = true;

		sg.curIndex += next ? -1 : 1;
		n = sg.lerpPos.Length - 1 - sg.curIndex;
		sg.scripts[n].blnZoom = true;
		sg.scripts[n].enabled = true;
		SetPaginationActive(sg);

		if (sg == sgKart)
		{
			GS.selectionStatus.kartNumber = n;
			goKartsSelector[prevKartSelection].active = false;
			goKartsSelector[n].active = true;
			prevKartSelection = n;
		}
		else if (sg == sgCircuit)
		{
			GS.selectionStatus.circuitNumber = (GS.SelectionStatus.Tracks)n;
			goCircuitsSelector[prevCircuitSelection].active = false;
			goCircuitsSelector[n].active = true;
			prevCircuitSelection = n;
		}
	}

	/// <summary>
	/// Puts the kart and circuit carousels on the selected kart and circuit, zoomed in.
	/// </summary>
	void SetSelections()
	{
		ShowItem(sgKart, GS.selectionStatus.kartNumber);
		ShowItem(sgCircuit, (int)GS.selectionStatus.circuitNumber);
	}

	void ShowItem(SelectionGroup sg, int n)
	{
		sg.curIndex = sg.lerpPos.Length - 1 - n;
		sg.tGroup.position = sg.lerpPos[sg.curIndex];
		for (int i = 0; i < sg.scripts.Length; i++)
		{
			sg.scripts[i].blnZoom = (i == n);
			sg.scripts[i].enabled = true;
		}
	}

	/// <summary>
	/// Pages the control pads by one: back (true) or forward (false). The pad paged to is selected
	/// once a touch ends without a drag.
	/// </summary>
	void PageControlPads(bool back)
	{
		curIndexControls += back ? -1 : 1;
		isTouchActivate = true;
	}
	#endregion

	#region Career rounds
	/// <summary>
	/// Reads the current difficulty's row of the career file into _statusCktNum ("-1" locked,
	/// otherwise the round reached: 0 qualifier, 1 knockout, 2 championship) and shows on each
	/// circuit its round title or its locked screen.
	/// </summary>
	void Set_Diff_GameRound()
	{
		string[] row = GS.unlockData[(int)GS.diffLevel].Split(',');
		_statusCktNum = new int[row.Length];
		for (int i = 0; i < row.Length; i++)
			_statusCktNum[i] = int.Parse(row[i]);

		for (int i = 0; i < goSetCktRound.GetLength(0); i++)
		{
			int round = Mathf.Min(_statusCktNum[i], 2);
			for (int k = 0; k < 3; k++)
				goSetCktRound[i, k].active = (round == k);
			goSetCktRound[i, 3].active = (round == -1);
		}
	}

	/// <summary>
	/// The round of the chosen circuit at the current difficulty. In career mode it sets the race
	/// to that round, with the career lap count.
	/// </summary>
	void SetGameRound()
	{
		profileGameData = GS.unlockData[(int)GS.diffLevel].Split(',');
		indexGameRound = int.Parse(profileGameData[(int)GS.selectionStatus.circuitNumber]);
		if (level_0 == Level0.CareerMode && indexGameRound >= 0)
		{
			GS.selectionStatus.playMode = GS.SelectionStatus.PlayMode.QualifyRound + Mathf.Min(indexGameRound, 2);
			GS.selectionStatus.totalLaps = careerLaps;
		}
	}

	/// <summary>The Karts and Circuits titles: the open section's in yellow.</summary>
	void SetTitles_Races()
	{
		rndTextKarts.sharedMaterial = (level_1 == Level1.KartSelection) ? matFont_OpenSans_Bold_Yellow : matFont_OpenSans_Bold_White;
		rndTextCircuits.sharedMaterial = (level_1 == Level1.CircuitSelection) ? matFont_OpenSans_Bold_Yellow : matFont_OpenSans_Bold_White;
	}

	/// <summary>Loads the chosen circuit's race scene, named like "01_France".</summary>
	void StartRace()
	{
		GS.SelectionStatus.Tracks track = GS.selectionStatus.circuitNumber;
		Application.LoadLevel(string.Format("{0:00}_{1}", (int)track + 1, track));
	}
	#endregion

	#region Settings
	/// <summary>
	/// Puts the settings controls and the menu sounds in line with selectionStatus and the
	/// profile: switches, knobs, vibration, difficulty tokens and the lap selector.
	/// </summary>
	void SyncUIControls()
	{
		GS.SelectionStatus s = GS.selectionStatus;
		posSoundSwitchSelector.x = s.blnSounds ? xSoundOn : xSoundOff;
		tSoundSwitchSelector.localPosition = posSoundSwitchSelector;
		posSoundSwitchSelectorBG.x = s.blnSoundsBG ? xSoundOn : xSoundOff;
		tSoundSwitchSelectorBG.localPosition = posSoundSwitchSelectorBG;
		posKphMphSelector.x = s.kph ? xKph : xMph;
		tKphMphSelector.localPosition = posKphMphSelector;

		knobBgTrack.SetValue(s.musicValue, 1f);
		knobSoundFx.SetValue(s.soundValue, 1f);
		asMenuBgSound.mute = !s.blnSoundsBG;
		asClickSound.mute = asSwapSound.mute = !s.blnSounds;
		asMenuBgSound.volume = s.musicValue;
		asClickSound.volume = asSwapSound.volume = s.soundValue;

		Vector3 v = VibrationSelector.transform.localPosition;
		v.x = _PGS.CurrentProfile.isVibrationOff ? 0.2412304f : -0.239427f;
		VibrationSelector.transform.localPosition = v;

		Transform[] tDiff = { tDiffBeginner, tDiffIntermediate, tDiffExpert };
		Transform[] tISDiff = { tISDiffBeginner, tISDiffIntermediate, tISDiffExpert };
		v3DiffSelection = tDiffSelection.position;
		v3DiffSelection.y = tDiff[(int)GS.diffLevel].position.y;
		tDiffSelection.position = v3DiffSelection;
		v3ISDiffSelection = tISDiffSelection.position;
		v3ISDiffSelection.y = tISDiff[(int)GS.diffLevel].position.y;
		tISDiffSelection.position = v3ISDiffSelection;

		// Lap slot i stands for i + 2 laps.
		tLapSelector.position = posLapSelector[Mathf.Clamp(s.totalLaps - 2, 0, posLapSelector.Length - 1)];
		// The controls page jumps to the saved pad the next time it opens.
		isAdjustControl = true;
	}

	/// <summary>
	/// Puts the settings back to their defaults (sounds on at full volume, first control pad,
	/// mph as a new profile starts, vibration on), keeping the kart, circuit, laps and mode, and
	/// saves them.
	/// </summary>
	void ResetSettings()
	{
		GS.SelectionStatus s = GS.selectionStatus;
		int kart = s.kartNumber, laps = s.totalLaps;
		GS.SelectionStatus.Tracks circuit = s.circuitNumber;
		GS.SelectionStatus.PlayMode mode = s.playMode;
		s.SetDefaults();
		s.kartNumber = kart;
		s.circuitNumber = circuit;
		s.totalLaps = laps;
		s.playMode = mode;

		_PGS.CurrentProfile.isKph = s.kph;
		_PGS.CurrentProfile.isVibrationOff = false;
		_PGS.SavePlayerPrefabs();
		GS.SetPlayerPrefsData();
		SyncUIControls();
	}
	#endregion

	#region Store and ads
	/// <summary>Asks billing for the player's purchases; queryInventorySucceededEvent replays them.</summary>
	void RestoreProducts()
	{
		isRestoreClick = true;
		GoogleIAB.queryInventory(productIdentifiers);
	}

	/// <summary>An AdColony video that played to its end rewards the player like Applifier's.</summary>
	void OnVideoFinished(bool adShown)
	{
		if (adShown)
			ApplifierImpactVideoCompleted(string.Empty, false);
	}
	#endregion

	#region Notifications
	/// <summary>A locked circuit was tapped: the locked pop-up shows.</summary>
	void LockedEvent()
	{
		LockedPopUp.SetActive(true);
	}

	void LockedEventFinish()
	{
		LockedPopUp.SetActive(false);
	}

	void CloseDialogFrance()
	{
		DialogBoxFrance.SetActive(false);
	}
	#endregion
}
