using UnityEngine;

/// <summary>
/// The player's money, health and rounds survived, kept static so every script of the level can
/// read them; Start sets them afresh for each level.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public static int Money;
    public int startMoney = 400;

    public static int PlayerHealth;
    public int startHealth = 10;

    public static int Rounds;

    void Start ()
    {
        Money = startMoney;
        PlayerHealth = startHealth;
        Rounds = 0;
    }
}
