using System;

/// <summary>
/// Names a view: its type, value and an id local to its owner.
/// </summary>
[Serializable]
public struct Identity
{
    public string type;
    public string value;
    public string localID;
}
