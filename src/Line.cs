using UnityEngine;

/// <summary>
/// One segment of the wheel: _Letter holds the segment's Text.
/// </summary>
public class Line : MonoBehaviour
{
    public GameObject _Letter;
    public float Speed;
}
