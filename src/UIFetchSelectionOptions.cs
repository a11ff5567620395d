using UnityEngine;
using System.Collections.Generic;

public class UIFetchSelectionOptions : MonoBehaviour
{
    //--->This function will allow input location changes inside the current settings UILabel --> Uses UIPopupList <--
    public string functionName;

    void Awake () 
    {
        UIPopupList popup = GetComponent<UIPopupList>();
        popup.items = GetOptions(functionName);
    }

    List<string> GetOptions(string name)
    {
        // Stays null for any functionName other than QUALITY or INPUT, and that null becomes the
        // popup's items.
        List<string> items = null;

        switch (functionName)
        {
        case "QUALITY": 
            items = ConfigListener.GetQualityOptions();
            break;
        case "INPUT":
            items = ConfigListener.GetInputOptions();
            break;
        }

        return items;
    }
}
