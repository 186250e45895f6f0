using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The area a touch lands on during a round. TapCount counts the tiles matched so far; the tiles are
/// matched left to right.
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

    /// <summary>
    /// A tap hits when the next tile's segment is at the pointer (Rank): the segment is filled, and
    /// the last hit wins the level. Any other tap loses it.
    /// </summary>
    public void Tap()
    {
        if (!PermissionForTap)
        {
            return;
        }
        GameManager manager = GameManager.instance;
        if (manager.BottomTextsArea.GetChild(TapCount).GetComponent<Poss>().Code != manager.Rank)
        {
            EndRound(manager.FailedBackground);
            return;
        }
        manager.FilledAreas[manager.Rank].enabled = true;
        TapCount++;
        if (TapCount == manager.AreaCount)
        {
            PlayerPrefs.SetInt("Level", manager.ThisLevel + 1);
            EndRound(manager.LevelUp);
        }
    }

    private void EndRound(GameObject panel)
    {
        panel.SetActive(true);
        Circle.instance.isStop = true;
        PermissionForTap = false;
        Invoke("Reload", 1.5f);
    }

    private void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
