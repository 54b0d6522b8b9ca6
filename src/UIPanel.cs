/*
 * A tabbed window in which the children of panelRoot are pages and the children of toggleRoot are
 * their tabs, matched by sibling index. Awake hides all pages, puts every toggle in one
 * ToggleGroup, and shows or hides the page of the same index as each toggle changes, recording
 * CurrentChildIndex. Subclasses override IsChildOpen to lock tabs. Locked tabs are greyed and
 * non-interactable, and both SetChildPanel and the default pick skip them. If nothing chose a page
 * before Start, the first open tab is selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
public class UIPanel : UIWindow
{
    public Transform panelRoot;
    public Transform toggleRoot;
    public int CurrentChildIndex { get; private set; }

    protected List<Toggle> toggles = new List<Toggle>();
    protected List<Transform> panels = new List<Transform>();

    protected override void Awake()
    {
        base.Awake();
        // -1 means no page has been chosen yet; Start checks for it.
        CurrentChildIndex = -1;
        // The shared group turns the previous toggle off when another goes on, and its listener
        // then hides the old page.
        ToggleGroup group = gameObject.AddComponent<ToggleGroup>();
        for (int i = 0; i < panelRoot.childCount; i++)
        {
            var panel = panelRoot.GetChild(i);
            panels.Add(panel);
            panel.gameObject.SetActive(false);
        }

        for (int i = 0; i < toggleRoot.childCount; i++)
        {
            Toggle toggle = toggleRoot.GetChild(i).GetComponent<Toggle>();
            // Every toggle starts off, so no page shows until one is selected.
            toggle.isOn = false;
            toggle.group = group;
            toggles.Add(toggle);
            toggle.onValueChanged.AddListener((v) =>
            {
                // The index comes from the toggle's sibling position; a tab with no page at that
                // index changes nothing.
                var index = toggle.transform.GetSiblingIndex();
                if (index < panels.Count)
                {
                    panels[index].gameObject.SetActive(v);
                    if (v)
                    {
                        CurrentChildIndex = index;
                        Dorrimex.Analysis.AnalysisManager.Instance.Event("UI_Interview",
                            "Type", this.gameObject.name +":"+ panels[index].name);
                        if (AudioManager.Instance)
                        {
                            AudioManager.PlayClip(AudioManager.Clip.切页, 1f);
                        }
                    }

                }
            });
        }
    }

    public GameObject GetPanel(string name)
    {
        // The name is matched against the page GameObject's name; null is returned when no page
        // matches.
        var index = GetIndexByName(name);
        if (index >= 0)
        {
            return panels[index].gameObject;
        }
        return null;
    }

    protected virtual bool IsChildOpen(int index)
    {
        // By default every tab is open.
        return true;
    }

    protected override void Start()
    {
        base.Start();
        // A page chosen before Start, such as by WindowOpenBtn's SetChildPanel message sent right
        // after ShowView, is kept.
        if (CurrentChildIndex == -1)
            SetDefaultChild();
    }

    void SetDefaultChild()
    {
        for (int i = 0; i < toggles.Count; i++)
        {
            if (IsChildOpen(i))
            {
                SetChildPanel(i);
                break;
            }
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateToogleState();
    }

    /// <summary>
    /// This runs on every enable, so lock states update each time the window reopens.
    /// </summary>
    protected virtual void UpdateToogleState()
    {
        for (int i = 0; i < toggles.Count; i++)
        {
            bool canOpen = IsChildOpen(i);
            toggles[i].interactable = canOpen;
            var greySpriteToggle = toggles[i].GetComponent<GreySpriteToggle>();
            if (greySpriteToggle)
            {
                // A locked tab is shown greyed.
                greySpriteToggle.Value = !canOpen;
            }
        }
    }

    public int GetIndexByName(string name)
    {
        for (int i = 0; i < panels.Count; i++)
        {
            if (panels[i].gameObject.name == name)
                return i;
        }
        return -1;
    }

    public void SetChildPanel(string name)
    {
        // An unknown name gives -1, which the int overload ignores.
        SetChildPanel(GetIndexByName(name));
    }

    public void SetChildPanel(int id)
    {
        if (id >= 0
            && id < toggles.Count
            && IsChildOpen(id))
        {
            // An already-on toggle does not fire again, so the analytics event is sent here
            // directly; otherwise setting isOn triggers the listener, which logs it and plays the
            // sound.
            if (toggles[id].isOn)
            {
                   Dorrimex.Analysis.AnalysisManager.Instance.Event("UI_Interview",
                            "Type", this.gameObject.name + ":" + panels[id].name);
            }
            else
            {
                toggles[id].isOn = true;
            }
        }
    }
}
