// Does the engine's part: builds the CrossPromotion as the inspector would, calls Start, presses the buttons.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The arguments are the games JSON URL, this game's ID and the percentage. int.Parse throws on
// non-numeric text, and a missing argument throws IndexOutOfRangeException.
CrossPromotion crossPromotion = Engine.Start(args[0], int.Parse(args[1]), int.Parse(args[2]));
GameObject panel = crossPromotion.Panel_CrossPromotion;
// The sprite stays null when the background image fails to load, so ?. gives a null texture, which
// is printed as "none".
Texture2D background = crossPromotion.Image_Background.sprite?.texture;
Console.WriteLine("Panel shown: " + panel.activeSelf);
Console.WriteLine("Corner: " + crossPromotion.Text_Corner.text);
Console.WriteLine("Tag: " + crossPromotion.Image_Tag.color + ", frame: " + crossPromotion.Image_Frame.color);
Console.WriteLine(background == null ? "Background: none" : "Background: " + background.width + "x" + background.height);

// The buttons are pressed only when the panel is shown; otherwise the last line just repeats the
// state Start left.
if (panel.activeSelf)
{
    crossPromotion.OpenPlatformStore();
    crossPromotion.CloseCrossPromotion();
}
Console.WriteLine("Panel shown: " + panel.activeSelf + ", finished: " + crossPromotion.CrossPromotion_Finished);

public static class Engine
{
    public static CrossPromotion Start(string jsonRawURL, int gameID, int percentage)
    {
        GameObject panel = new GameObject();
        // A new GameObject starts active, so it is switched off here; after Start, activeSelf then
        // tells whether Start showed the panel.
        panel.SetActive(false);
        CrossPromotion crossPromotion = new CrossPromotion
        {
            crossPromotion_Database = new CrossPromotion_Database { jsonRawURL = jsonRawURL, gameID = gameID, percentage = percentage },
            Panel_CrossPromotion = panel,
            Image_Background = new Image(),
            Text_Corner = new Text(),
            Image_Tag = new Image(),
            Image_Frame = new Image()
        };
        // Start is a non-public instance method, so it is found and called through reflection. Any
        // exception it throws arrives wrapped in TargetInvocationException.
        typeof(CrossPromotion).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(crossPromotion, null);
        return crossPromotion;
    }
}
