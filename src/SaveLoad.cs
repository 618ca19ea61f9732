using System.IO;
using UnityEngine;

/// <summary>
/// Writes and reads the progress file. It sits in a folder per Steam ID, at the path that
/// GameManager, LevelSelector and Stars test before they load.
/// </summary>
public static class SaveLoad
{
    static string FilePath ()
    {
        return Application.persistentDataPath + "/" + Steamworks.SteamUser.GetSteamID() + "/" + "UFOKO.sav";
    }

    public static void Save (GameManager gameManager)
    {
        string path = FilePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonUtility.ToJson(new SaveData(gameManager)));
    }

    public static SaveData Load ()
    {
        return JsonUtility.FromJson<SaveData>(File.ReadAllText(FilePath()));
    }
}
