/*
 * Shows a random hint each time the object is enabled or ChangeHint is called. No hint repeats
 * until every hint has been shown, because shown hints move to displayedHintList. When hintList
 * empties, they all move back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hints : MonoBehaviour
{
    [SerializeField]
    private Text hintText;
    [SerializeField]
    private List<string> hintList;

    private List<string> displayedHintList = new List<string>();

    private void OnEnable()
    {
        ChangeHint();
    }

    public void ChangeHint()
    {

        // An empty hintList leaves the text unchanged.
        if (hintList.Count > 0)
        {
            int index = Random.Range(0, hintList.Count);
            hintText.text = hintList[index];
            displayedHintList.Add(hintList[index]);
            hintList.Remove(hintList[index]);

            if (hintList.Count == 0)
            {
                for (int i = 0; i < displayedHintList.Count; i++)
                {
                    hintList.Add(displayedHintList[i]);
                }

                displayedHintList.Clear();
            }
        }
    }
}
