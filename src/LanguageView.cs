using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Dorrimex.Analysis;

public class LanguageView : MonoBehaviour
{
    public Image select_img;

    public Transform root;

    SetLanguage[] items;

    /// <summary>
    /// Each language button switches the localization language and moves the selection marker onto
    /// itself.
    /// </summary>
    private void Start()
    {
        items = root.GetComponentsInChildren<SetLanguage>();
        foreach(var l in items)
        {
            l.GetComponent<Button>().onClick.AddListener(() =>
            {
                LocalizationManager.CurrentLanguage = l._Language;
                select_img.transform.parent = l.transform;
                select_img.transform.localPosition = Vector3.zero;
                AnalysisManager.Instance.Event("FunctionBtn","Type","Language", "Data",l._Language);
            });
        }

        UpdateView();
    }

    /// <summary>
    /// Places the marker on the button for the current language. If no button matches, the marker
    /// stays where it was.
    /// </summary>
    void UpdateView()
    {
        foreach (var l in items)
        {
            if(l._Language == LocalizationManager.CurrentLanguage)
            {
                select_img.transform.parent = l.transform;
                select_img.transform.localPosition = Vector3.zero;
            }
        }
    }
}
