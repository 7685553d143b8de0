using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The characters, each named by its store id (Character1..29) and bought with stars. Owned ones
/// lose their lock and price; the selected one, kept in PlayerPrefs, is highlighted.
/// </summary>
public class PurchaseManager : MonoBehaviour
{
    public static PurchaseManager Insatnce;
    public PlayerInfo[] characters;
    public Text balance;
    public Color selectedColor, normalColor;
    const string SELECTED_CHARACTER = "SelectedCharacter";

    void Awake()
    {
        if (Insatnce == null)
        {
            Insatnce = this;
        }
    }

    void Start()
    {
        GetBalance();
    }

    /// <summary>
    /// Refreshes the star balance and every character's look.
    /// </summary>
    public void GetBalance()
    {
        balance.text = IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY).ToString();
        string selected = PlayerPrefs.GetString(SELECTED_CHARACTER, IStoreIDS.CHARACTER_1);
        foreach (PlayerInfo character in characters)
        {
            bool owned = IStore.IsPurchased(character.name);
            character.locker.SetActive(!owned);
            character.price.SetActive(!owned);
            character.bg.color = character.name == selected ? selectedColor : normalColor;
        }
    }

    /// <summary>
    /// An owned character becomes the selected one; any other is bought.
    /// </summary>
    public void Select(PlayerInfo info)
    {
        if (IStore.IsPurchased(info.name))
        {
            PlayerPrefs.SetString(SELECTED_CHARACTER, info.name);
        }
        else
        {
            IStore.Buy(info.name);
        }
        GetBalance();
    }

    public void DeselectAll()
    {
        foreach (PlayerInfo character in characters)
        {
            character.bg.color = normalColor;
        }
    }

    public bool IsCharactersAvailable()
    {
        return Locked().Count > 0;
    }

    /// <summary>
    /// Buys one character not yet owned, at random, and returns it.
    /// </summary>
    public GameObject UnlockRandomCharacter()
    {
        List<PlayerInfo> locked = Locked();
        PlayerInfo unlocked = locked[Random.Range(0, locked.Count)];
        IStore.Buy(unlocked.name);
        return unlocked.gameObject;
    }

    List<PlayerInfo> Locked()
    {
        var locked = new List<PlayerInfo>();
        foreach (PlayerInfo character in characters)
        {
            if (!IStore.IsPurchased(character.name))
                locked.Add(character);
        }
        return locked;
    }
}
