/*
 * Forwards a sector-finished call to Manager.Instance's phase one handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerRefer : MonoBehaviour
{
    public void OnFinishedSector()
    {
        Manager.Instance.OnFinishedSectorPhase1();
    }
}
