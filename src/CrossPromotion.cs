using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CrossPromotion_Image
{
    public string url;
    public string frameColor;
}

[System.Serializable]
public class CrossPromotion_Game
{
    public int id;
    public string name;
    public string playStoreID;
    public string appStoreID;
    public string price;
    public CrossPromotion_Image[] images;
}

[System.Serializable]
public class CrossPromotion_Games
{
    public CrossPromotion_Game[] games;
}

public class CrossPromotion : MonoBehaviour
{
    [Header("")]
    [Header("Do not change:")]
    [Header("Frame")]
    public CrossPromotion_Database crossPromotion_Database;
    public GameObject Panel_CrossPromotion;
    public Image Image_Background;
    public Text Text_Corner;
    public Image Image_Tag;
    public Image Image_Frame;


    bool isNewGame;
    string global_playStoreID = string.Empty;
    string global_appStoreID = string.Empty;

    public bool CrossPromotion_Finished = false;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(Load_CrossPromotion());
	}

    public IEnumerator Load_CrossPromotion()
    {
        Debug.Log("Initilize Cross Promotion...");
        WWW wwwJSON = new WWW(crossPromotion_Database.jsonRawURL);
        yield return wwwJSON;
        if (wwwJSON.error != null)
        {
            Debug.LogWarning("Load json file error: " + wwwJSON.error);
            CrossPromotion_Finished = true;
        }
        else
        {
            string crossPromotionJSON = wwwJSON.text;
            CrossPromotion_Game crossPromotionGame = ParseJSON_ToGame(crossPromotionJSON);
            if (crossPromotionGame == null)
            {
                Debug.LogWarning("JSON Parsing returned null");
                CrossPromotion_Finished = true;
            }
            else
            {
                Debug.Log("Parsed game id: " + crossPromotionGame.id);
                global_appStoreID = crossPromotionGame.appStoreID;
                global_playStoreID = crossPromotionGame.playStoreID;
                // Get random image from array
                CrossPromotion_Image crossPromotionImage = GetRandomImage(crossPromotionGame.images);
                StartCoroutine(DisplayCrossPromotion(crossPromotionGame, crossPromotionImage));
            }
        }
    }
    // Parse JSON data
    CrossPromotion_Game ParseJSON_ToGame(string json)
    {
        CrossPromotion_Games cpGames = JsonUtility.FromJson<CrossPromotion_Games>(json);
        if (cpGames.games != null)
        {
            CrossPromotion_Game desiredGame = new CrossPromotion_Game();
            int firstOtherGame = System.Array.FindIndex(cpGames.games, game => game.id != crossPromotion_Database.gameID);
            int lastOtherGame = System.Array.FindLastIndex(cpGames.games, game => game.id != crossPromotion_Database.gameID);
            if (firstOtherGame < 0)
            {
                return null;
            }

            do
            {
                int randomPercentage = Random.Range(0, 100);
                Debug.Log(crossPromotion_Database.percentage + "% = " + randomPercentage + "%");

                if ((randomPercentage < crossPromotion_Database.percentage || firstOtherGame == cpGames.games.Length - 1) && lastOtherGame == cpGames.games.Length - 1)
                {
                    Debug.Log("Random % equals set % get newest game");
                    isNewGame = true;
                    desiredGame = cpGames.games[cpGames.games.Length - 1];
                }
                else
                {
                    Debug.Log("Random % is not equal set % get random older game");
                    isNewGame = false;
                    int randomGameIndex = Random.Range(0, cpGames.games.Length - 1);
                    desiredGame = cpGames.games[randomGameIndex];
                }
            } while (crossPromotion_Database.gameID == desiredGame.id);

            return desiredGame;
        }
        else
        {
            Debug.LogWarning("Cannot serialize json to object");
            return null;
        }
    }

    // Get random image for the crosspromotion
    CrossPromotion_Image GetRandomImage(CrossPromotion_Image[] images)
    {
        int randomIndex = Random.Range(0, images.Length);
        return images[randomIndex];
    }

    // Display the cross promotion stuff
    IEnumerator DisplayCrossPromotion(CrossPromotion_Game game, CrossPromotion_Image image)
    {
        string image_url = image.url;
        string frameColor = image.frameColor;
        string price = game.price;
        // Load the image
        WWW imageRequest = new WWW(image_url);
        yield return imageRequest;
        if (imageRequest.error != null)
        {
            Debug.LogWarning("Cannot load image: " + imageRequest.error);
        }
        else
        {
            Texture2D img_texture = imageRequest.texture;
            Image_Background.sprite = Sprite.Create(img_texture, new Rect(0, 0, img_texture.width, img_texture.height), Vector2.zero);
        }

        if(isNewGame)
        {
            Text_Corner.text = "NEW";
        }
        else
        {
            Text_Corner.text = price;
        }

        Image_Tag.color = HexColor_Parser(frameColor);
        Image_Frame.color = HexColor_Parser(frameColor);


        Panel_CrossPromotion.SetActive(true);
    }

    // Open the store
    public void OpenPlatformStore()
    {
#if UNITY_EDITOR || UNITY_ANDROID
        Application.OpenURL("market://details?id=" + global_playStoreID);
#elif UNITY_IOS
    Application.OpenURL("itms-apps://itunes.apple.com/app/id=" + global_appStoreID);
#endif
    }

    public void CloseCrossPromotion()
    {
        CrossPromotion_Finished = true;
        Panel_CrossPromotion.SetActive(false);
    }

    // Convert hex to color
    public Color HexColor_Parser(string hex)
    {
        hex = hex.Substring(1);
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }
}
