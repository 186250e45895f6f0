using UnityEngine;

/// <summary>
/// Holds the music's AudioSource, whose volume the sound setting controls.
/// </summary>
public class BackgroundMusics : MonoBehaviour
{
    public static BackgroundMusics instance;
    public AudioSource _audio;

    private void Awake()
    {
        instance = this;
    }
}
