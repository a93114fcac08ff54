/*
 * Fills this object's Text from a fixed template, replacing #1, #2 and #3 with the weapon type
 * name, its upgrade level and the secondary weapon's upgrade level.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponInfo : MonoBehaviour {

    Text text;
    string Template = "Weapon type:#1\nUpgrade Level:#2\n\nSec. Weapon\nUpgrade Level:#3";
    string ToShow = string.Empty;

	void Awake () {
        text = this.gameObject.GetComponent<Text>();
	}
	
    void EditTemplate(string WeaponTypeName, string UpgradeLevel, string SecUpgadeLevel)
    {
        ToShow = Template;
        ToShow = ToShow.Replace("#1", WeaponTypeName);
        ToShow = ToShow.Replace("#2", UpgradeLevel);
        ToShow = ToShow.Replace("#3", SecUpgadeLevel);

        // Without a Text component, the filled string stays in ToShow and is not displayed.
        if (text)
        {
            text.text = ToShow;
        }
    }

    public void ChangeWeaponInfoUI(string WeaponTypeName, string UpgradeLevel, string SecUpgadeLevel)
    {
        EditTemplate(WeaponTypeName, UpgradeLevel, SecUpgadeLevel);
    }
}
