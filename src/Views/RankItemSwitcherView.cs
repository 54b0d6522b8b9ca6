using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rank row, switching to the player's look for the player's own row.
/// </summary>
public class RankItemSwitcherView : MonoBehaviour
{
    public Text rank_lab;
    public Text name_lab;
    public Text earning_lab;
    public GameObject self_obj;

    public void SetItem(int rank, string name, BigInteger earning, bool isSelf)
    {
        rank_lab.text = rank.ToString();
        name_lab.text = name;
        earning_lab.text = earning.NumberToString();
        self_obj.SetActive(isSelf);
    }
}
