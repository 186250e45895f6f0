using UnityEngine;

/// <summary>
/// The area a touch lands on during a round. TapCount counts the tiles matched so far.
/// </summary>
public class TapArea : MonoBehaviour
{
    public static TapArea instance;
    public int TapCount;
    public bool PermissionForTap;

    private void Awake()
    {
        instance = this;
    }
}
