/*
 * Pauses game time while the Steam overlay is open and logs the player's Steam name, each only
 * when SteamManager reports Steamworks as initialized.
 */
using Steamworks;
using UnityEngine;
// Include for SteamFriends + SteamUser
public class SteamScript : MonoBehaviour
{
    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;

    void OnEnable()
    {
        if (SteamManager.Initialized)
        {
            // The callback is registered in OnEnable, so none exists if Steamworks was not ready
            // at that moment.
            m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
    }
    private void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        // Opening the overlay sets timeScale to 0; closing it sets timeScale to 1, not to any
        // earlier value.
        if (pCallback.m_bActive != 0)
        {
           Time.timeScale = 0;
            Debug.Log("Steam Overlay has been activated");
        }
        else
        {
            Time.timeScale = 1;
            Debug.Log("Steam Overlay has been closed");
        }
    }
        void Start()
    {
            if(SteamManager.Initialized)
        {
            Debug.Log(SteamFriends.GetPersonaName());
        }
 
    }
}
