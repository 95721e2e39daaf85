/*
 * Asset holding the settings CrossPromotion uses to fetch and pick a promoted game.
 */
using UnityEngine;

public class CrossPromotion_Database : ScriptableObject
{
    public string jsonRawURL = string.Empty;

    /// <summary>
    /// A game with this id is never returned for promotion.
    /// </summary>
    public int gameID;
    /// <summary>
    /// Percent chance, checked against Random.Range(0, 100), of picking the list's last game.
    /// </summary>
    public int percentage = 50;
}
