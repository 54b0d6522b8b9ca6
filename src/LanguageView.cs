/*
 * Finds the SetLanguage buttons under root and marks the current language by reparenting
 * select_img onto that button. Clicking a button sets the I2 Localization current language, moves
 * the marker and logs a FunctionBtn analytics event with the language.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Dorrimex.Analysis;

public class LanguageView : MonoBehaviour
{
    public Image select_img;

    public Transform root;

    SetLanguage[] items;

    private void Start()
    {
        items = root.GetComponentsInChildren<SetLanguage>();
        foreach(var language in items)
        {
            // Each lambda captures its own language, because foreach gives a fresh loop variable
            // on each pass.
            language.GetComponent<Button>().onClick.AddListener(() =>
            {
                LocalizationManager.CurrentLanguage = language._Language;
                select_img.transform.parent = language.transform;
                select_img.transform.localPosition = Vector3.zero;
                AnalysisManager.Instance.Event("FunctionBtn","Type","Language", "Data",language._Language);
            });
        }

        UpdateView();
    }

    void UpdateView()
    {
        foreach (var language in items)
        {
            if(language._Language == LocalizationManager.CurrentLanguage)
            {
                select_img.transform.parent = language.transform;
                select_img.transform.localPosition = Vector3.zero;
            }
        }
    }
}
