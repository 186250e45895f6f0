using UnityEngine;

/// <summary>
/// The wheel: turns its transform about z by Speed degrees a second until it is stopped.
/// </summary>
public class Circle : MonoBehaviour
{
    public static Circle instance;
    public float Speed;
    public bool isStop;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (!isStop)
        {
            transform.Rotate(0, 0, Speed * Time.deltaTime);
        }
    }
}
