/*
 * Builds every object of the scene "Main" from scratch and wires the pieces into a new
 * GameManager. It makes a music object, a menu area with its level text and sound image, and a
 * game area. The game area holds the wheel with an inactive segment template, fourteen tiles, a
 * tap area and two hidden result panels. Host registers this builder with the scene manager, which
 * runs it on each load, so every reload rebuilds the whole scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "Main" in code, as the game's scene holds it.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        GameObject music = new GameObject("BackgroundMusics");
        music.AddComponent<BackgroundMusics>()._audio = music.AddComponent<AudioSource>();

        GameObject menu = new GameObject("MainmenuArea");
        Text levelText = Child(menu, "LevelText").AddComponent<Text>();
        Image soundImage = Child(menu, "SoundImage").AddComponent<Image>();

        GameObject game = new GameObject("GameArea");
        Text levelText2 = Child(game, "LevelText2").AddComponent<Text>();
        GameObject center = Child(game, "Center");
        Circle circle = center.AddComponent<Circle>();
        GameObject linePrefab = Child(center, "Line_Prefab");
        // The template is switched off before its Line is added, so AddComponent finds it inactive
        // and runs no Awake on it. Screen and the tests list only active children of Center, so
        // they skip it.
        linePrefab.SetActive(false);
        Line line = linePrefab.AddComponent<Line>();
        line._Letter = Child(Child(linePrefab, "Pivot"), "Letter");
        line._Letter.AddComponent<Text>();
        Child(linePrefab, "FilledImage").AddComponent<Image>().enabled = false;
        GameObject tiles = Child(game, "BottomTextsArea");
        for (int i = 0; i < 14; i++)
        {
            // Each tile gets a Poss and a Text child at index 0, which is the layout Screen and
            // the tests read back as letter and code.
            GameObject tile = Child(tiles, "Tile" + i);
            tile.AddComponent<Poss>();
            Child(tile, "Text").AddComponent<Text>();
        }
        GameObject target = Child(game, "BottomTextsTarget");
        Child(game, "TapArea").AddComponent<TapArea>();
        GameObject levelUp = Child(game, "LevelUp");
        levelUp.SetActive(false);
        GameObject failed = Child(game, "FailedBackground");
        failed.SetActive(false);

        // Made last, so each frame it reads the wheel's angle after the wheel has turned.
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.GameArea = game;
        manager.MainmenuArea = menu;
        manager.LevelText = levelText;
        manager.LevelText2 = levelText2;
        manager.SoundImage = soundImage;
        manager.BottomTextsTarget = target.transform;
        manager.LevelUp = levelUp;
        manager.FailedBackground = failed;
        manager.Line_Prefab = linePrefab;
        manager.BottomTextsArea = tiles.transform;
        manager.Center = center.transform;
        manager._Circle = circle;
    }

    /// <summary>
    /// The object is parented first and its components are added afterwards. AddComponent's Awake
    /// then sees the parent's active state, which keeps behaviours under inactive parents asleep.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
