/*
 * Draws a row of maxUpgrade boxes under rtStart, the first curUpgrade filled and the rest empty,
 * destroying any row built by an earlier Init call.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradesLevelUI : MonoBehaviour
{
    public float Spacing = 40;
    public RectTransform rtStart;
    public GameObject EmptyBoxUI;
    public GameObject FilledBoxUI;

    List<GameObject> objs = new List<GameObject>();

    public void Init(int maxUpgrade,int curUpgrade)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            Destroy(objs[i].gameObject);
        }
        objs.Clear();

        for (int i = 0; i < maxUpgrade; i++)
        {
            GameObject prefab = EmptyBoxUI;
            if (i < curUpgrade)
                prefab = FilledBoxUI;

            GameObject obj = Instantiate(prefab,rtStart,false);
            Vector3 posi = obj.transform.localPosition;
            // Each box is shifted from the prefab's own local position; e.g. with Spacing 40 the
            // fourth box (i = 3) moves 120 units right.
            posi.x += Spacing*i;
            obj.transform.localPosition = posi;
            objs.Add(obj);
        }
    }
}
