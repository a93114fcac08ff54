/*
 * Drives a selection screen for three profiles. Each row has a name field, score, points and cash
 * labels, an active marker and an avatar dropdown filled from Avatars. Awake builds the Profile
 * objects, fills and hooks the dropdowns, then shows stats and marks the stored selection. Update
 * copies typed names into the profiles every frame and re-syncs each dropdown to its profile's
 * avatar. Picking a locked avatar opens a purchase dialog through DialogUI, and confirming charges
 * cash and unlocks the avatar for the active profile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Avatar
{
    public Sprite img;
    public int pointsRequired;
    public int cashRequired;
    public string name;
}

public class Profiles : MonoBehaviour
{
    public GameObject LevelManagerPrefab;
    public DialogUI Dialog;

    public Avatar[] Avatars;

    public UnityEngine.UI.Dropdown[] DropdownFields;
    public UnityEngine.UI.InputField[] ProfileNamesUI;
    public UnityEngine.UI.Text[] ProfileScoreUI;
    public UnityEngine.UI.Text[] ProfilePointsUI;
    public UnityEngine.UI.Text[] ProfileCashUI;
    public GameObject[] ProfileActiveIndicator;


    Profile[] ProfilesArray;

    void Awake()
    {
        // Every UI array is indexed by profile, so each must hold at least three entries.
        ProfilesArray = new Profile[3];
        for (int i = 0; i < ProfilesArray.Length; i++)
        {
            ProfilesArray[i] = new Profile(i);

            if (DropdownFields[i].options != null)
                DropdownFields[i].options.Clear();
            else
                DropdownFields[i].options = new List<UnityEngine.UI.Dropdown.OptionData>();

            for (int j = 0; j < Avatars.Length; j++)
            {
                DropdownFields[i].options.Add(new UnityEngine.UI.Dropdown.OptionData() { image = Avatars[j].img, text = Avatars[j].name });
            }

            // The listener receives only the selected index, so a change in any row's dropdown
            // acts on the currently active profile.
            DropdownFields[i].onValueChanged.AddListener(OnAvatarValueChanged);
        }


        UpdateProfiles();
        SelectProfile(GameSettings.SelectedProfile);

    }

    public void UpdateProfiles()
    {
        for (int i = 0; i < ProfilesArray.Length; i++)
        {
            ProfileNamesUI[i].text = ProfilesArray[i].Name;
            ProfileScoreUI[i].text = "Score " + ProfilesArray[i].GetAllScores(LevelManagerPrefab);
            ProfilePointsUI[i].text = "Points " + ProfilesArray[i].Points;
            ProfileCashUI[i].text = "Cash " + ProfilesArray[i].Cash;
        }
    }
    void Update()
    {
        for (int i = 0; i < ProfilesArray.Length; i++)
        {
            ProfilesArray[i].Name = ProfileNamesUI[i].text;
            RefreshAvatars(i);
        }
    }
    public void ResetProfile(int indx)
    {
        ProfilesArray[indx].Reset(LevelManagerPrefab, Avatars.Length);
        UpdateProfiles();
        Dialog.CloseDialog();
    }
    void ResetProfileNo(int indx)
    {
        Dialog.CloseDialog();
    }
    public void WarnResetProfile(int indx)
    {
        Dialog.ShowDialog("Reset profile", "Are you sure you want to reset your profile? This action can not be undone!", ResetProfile, ResetProfileNo, indx, true);
    }

    public void SelectProfile(int indx)
    {
        for (int i = 0; i < ProfileActiveIndicator.Length; i++)
        {
            if (i == indx)
            {
                // The indicator at the selected index is hidden and all others are shown, so these
                // objects mark the profiles that are not active.
                ProfileActiveIndicator[i].gameObject.SetActive(false);
            }
            else
            {
                ProfileActiveIndicator[i].gameObject.SetActive(true);
            }
        }
        GameSettings.SelectedProfile = indx;
    }

    public void LoadLevel(int id)
    {
        UnityEngine.Application.LoadLevel(id);
    }



    public void OnAvatarValueChanged(int id)
    {
        bool canAfford = true;

        // canAfford is passed to the dialog; points are checked against it, but only cash is
        // deducted on purchase.
        if (Avatars[id].cashRequired > GameSettings.GetCurrentActiveProfile().Cash ||
            Avatars[id].pointsRequired > GameSettings.GetCurrentActiveProfile().Points)
            canAfford = false;


        // Avatars that need neither points nor cash are selected directly, without a dialog and
        // without being unlocked.
        if (GameSettings.GetCurrentActiveProfile().IsAvatarUnlocked(id) || (Avatars[id].pointsRequired == 0 && Avatars[id].cashRequired == 0))
        {
            GameSettings.GetCurrentActiveProfile().AvatarID = id;
            return;
        }

        Dialog.ShowDialog("Buy avatar", "Points:" + Avatars[id].pointsRequired + "\nCash:" + Avatars[id].cashRequired,
            OnClickAvatarYes, OnClickAvatarNo, id, canAfford);

    }

    public void OnClickAvatarNo(int id)
    {
        Dialog.CloseDialog();
    }

    public void OnClickAvatarYes(int id)
    {
        GameSettings.GetCurrentActiveProfile().Cash -= Avatars[id].cashRequired;
		GameSettings.GetCurrentActiveProfile().UnlockAvatar(id);
        GameSettings.GetCurrentActiveProfile().AvatarID = id;
        Dialog.CloseDialog();
    }

    void RefreshAvatars(int i)
    {
        // The listener is detached while the value is set, so this per-frame sync does not start
        // the purchase flow.
        DropdownFields[i].onValueChanged.RemoveListener(OnAvatarValueChanged);
        DropdownFields[i].value = (ProfilesArray[i].AvatarID);
        DropdownFields[i].RefreshShownValue();
        DropdownFields[i].onValueChanged.AddListener(OnAvatarValueChanged);
    }
}
