using UnityEngine;

/// <summary>
/// One bottom tile: Code is the index of the segment whose letter the tile shows.
/// </summary>
public class Poss : MonoBehaviour
{
    public int Code;
}
