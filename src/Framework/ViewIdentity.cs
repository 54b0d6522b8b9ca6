using UnityEngine;

/// <summary>
/// Carries the Identity of the object it sits on.
/// </summary>
public class ViewIdentity : MonoBehaviour
{
    public Identity Identity;
}
