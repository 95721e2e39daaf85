/*
 * These tests drive CrossPromotion through Engine.Start against file URLs: a temp JSON file lists
 * the games, and their images point at promo.png next to the test binaries. They check the newest
 * game shown as NEW, the pick of another game at percentage 0, and the end state when the JSON is
 * unreadable or offers no other game. They also check a panel shown without a background when only
 * the image fails, and the store and close buttons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CrossPromotionTests
{
    /// <summary>
    /// promo.png must sit in the output folder. ShowsNewestGame expects it to be 4 by 2 pixels.
    /// </summary>
    static readonly string Promo = new Uri(Path.Combine(AppContext.BaseDirectory, "promo.png")).AbsoluteUri;

    static string Write(string json)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, json);
        return new Uri(path).AbsoluteUri;
    }

    /// <summary>
    /// The $$ raw string makes {{ }} the interpolation marks, so single braces stay literal JSON.
    /// Game 3 is the newest.
    /// </summary>
    static string Games(string imageUrl)
    {
        return Write($$"""
            {"games": [
                {"id": 1, "playStoreID": "com.one", "price": "$1", "images": [{"url": "{{imageUrl}}", "frameColor": "#102030"}]},
                {"id": 2, "playStoreID": "com.two", "price": "$2", "images": [{"url": "{{imageUrl}}", "frameColor": "#405060"}]},
                {"id": 3, "playStoreID": "com.three", "price": "$3", "images": [{"url": "{{imageUrl}}", "frameColor": "#FF8000"}]}]}
            """);
    }

    [Fact]
    public void ShowsNewestGame()
    {
        // With percentage 100 and current game 1, game 3 is expected. Its frame colour #FF8000
        // gives (1, 128/255, 0, 1).
        CrossPromotion shown = Engine.Start(Games(Promo), 1, 100);

        Assert.True(shown.Panel_CrossPromotion.activeSelf);
        Assert.Equal("NEW", shown.Text_Corner.text);
        Assert.Equal(new Color(1f, 128 / 255f, 0f, 1f), shown.Image_Tag.color);
        Assert.Equal(shown.Image_Tag.color, shown.Image_Frame.color);
        Assert.Equal(4, shown.Image_Background.sprite.texture.width);
        Assert.Equal(2, shown.Image_Background.sprite.texture.height);
    }

    [Fact]
    public void PicksTheOlderGameThatIsNotThisOne()
    {
        // Repeated because the pick may be random: game 1 is the current game and game 3 is the
        // newest, which leaves only game 2 ($2).
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal("$2", Engine.Start(Games(Promo), 1, 0).Text_Corner.text);
        }
        // The current game is the newest here, so NEW must not appear.
        Assert.NotEqual("NEW", Engine.Start(Games(Promo), 3, 100).Text_Corner.text);
    }

    [Fact]
    public void ErrorsEndOrShowWithoutImage()
    {
        // The inputs are a file that doesn't exist, JSON without games, and a list holding only
        // the current game.
        foreach (string jsonUrl in new[] { Write("{}") + ".missing", Write("{}"), Write("""{"games": [{"id": 1}]}""") })
        {
            CrossPromotion ended = Engine.Start(jsonUrl, 1, 50);
            Assert.True(ended.CrossPromotion_Finished);
            Assert.False(ended.Panel_CrossPromotion.activeSelf);
        }

        CrossPromotion withoutImage = Engine.Start(Games(Promo + ".missing"), 1, 100);
        Assert.True(withoutImage.Panel_CrossPromotion.activeSelf);
        Assert.Null(withoutImage.Image_Background.sprite);
    }

    [Fact]
    public void OpensStoreOfShownGameAndCloses()
    {
        CrossPromotion shown = Engine.Start(Games(Promo), 1, 0);
        // Console output is captured only after Start, so the capture holds just the button
        // output.
        StringWriter output = new StringWriter();
        Console.SetOut(output);

        shown.OpenPlatformStore();
        shown.CloseCrossPromotion();

        Assert.Contains("market://details?id=com.two", output.ToString());
        Assert.False(shown.Panel_CrossPromotion.activeSelf);
        Assert.True(shown.CrossPromotion_Finished);
    }
}
