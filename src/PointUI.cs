/*
 * A panel row that shows a text label and its numeric id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointUI : MonoBehaviour {

	public Text TextUI;
	public Text ID_UI;

	public void Show(string text, int id)
	{
		ID_UI.text = id.ToString();
		TextUI.text = text;
	}
		
}
