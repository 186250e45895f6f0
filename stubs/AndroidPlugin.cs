// Stand-in for the game's Android plug-in: the device's native dialog and share sheet, on the
// console. The pressed button's label is read from the next line of standard input.
using System;
using System.Linq;

public class AndroidPlugin
{
    public static AndroidPlugin instance;

    public static void Init()
    {
        instance = new AndroidPlugin();
    }

    public void CreateAlert(string title, string message, int buttonCount, string button1, string button2, string button3, bool cancelable, Action<string> callback)
    {
        Console.WriteLine(title + ": " + message);
        Console.WriteLine("buttons: " + string.Join(", ", new[] { button1, button2, button3 }.Take(buttonCount)));
        string pressed = Console.ReadLine();
        // With no input left no button is pressed, and the dialog calls nothing back.
        if (pressed != null)
        {
            callback(pressed.Trim());
        }
    }

    public void ShareText(string text)
    {
        Console.WriteLine("share: " + text);
    }
}
