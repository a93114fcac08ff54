/*
 * Shows a window with a title and text, and routes Yes and No clicks to the callbacks passed to
 * ShowDialog, each called with the dialog's id. Callbacks stay subscribed until CloseDialog clears
 * both events and hides the window; ClickNo closes the dialog afterwards, while ClickYes leaves it
 * open.
 */
using UnityEngine.UI;
using UnityEngine;

public class DialogUI : MonoBehaviour
{
    public Text WindowName;
    public Text Information;
    public Button YesButton;

    private int ID;

    public void ShowDialog(string winName, string info, OnClick clickYesDelegate, OnClick clickNoDelagate,int id,bool canClickYes = true)
    {
        gameObject.SetActive(true);

        ID = id;
        WindowName.text = winName;
        Information.text = info;

        if (clickYesDelegate != null)
        {
            // Subscribed with +=, so showing again without closing makes both the old and new
            // callbacks run on one click.
            OnClickYesEvent += clickYesDelegate;
        }
        if (clickNoDelagate != null)
        {
            OnClickNoEvent += clickNoDelagate;
        }

        YesButton.interactable = canClickYes;
    }
    
    public delegate void OnClick(int id);
    public event OnClick OnClickYesEvent;
    public event OnClick OnClickNoEvent;

    public void ClickYes()
    {
        if(OnClickYesEvent != null)
            OnClickYesEvent(ID);

    }

    public void ClickNo()
    {
        if(OnClickNoEvent != null)
            OnClickNoEvent(ID);
        
        CloseDialog();
    }

    public void CloseDialog()
    {
        OnClickYesEvent = null;
        OnClickNoEvent = null;
        gameObject.SetActive(false);
    }
}
