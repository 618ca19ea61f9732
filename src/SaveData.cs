/// <summary>
/// The progress that is saved: the furthest level reached and each level's stars.
/// </summary>
[System.Serializable]
public class SaveData
{
    /// <summary>
    /// JsonUtility writes each public field under its name, so renaming a field makes existing
    /// saves load it as 0.
    /// </summary>
    public int levelReached;
    /// <summary>
    /// There is one star field per level, 21 in all, to match the number of levels Scenes builds.
    /// </summary>
    public int level1Stars;
    public int level2Stars;
    public int level3Stars;
    public int level4Stars;
    public int level5Stars;
    public int level6Stars;
    public int level7Stars;
    public int level8Stars;
    public int level9Stars;
    public int level10Stars;
    public int level11Stars;
    public int level12Stars;
    public int level13Stars;
    public int level14Stars;
    public int level15Stars;
    public int level16Stars;
    public int level17Stars;
    public int level18Stars;
    public int level19Stars;
    public int level20Stars;
    public int level21Stars;

    public SaveData () { }

    /// <summary>
    /// Used by SaveLoad.Save to snapshot GameManager's progress. Adding a level means adding a
    /// field here, a matching one in GameManager, and a copy line below.
    /// </summary>
    public SaveData (GameManager gameManager)
    {
        levelReached = gameManager.levelReached;
        level1Stars = gameManager.level1Stars;
        level2Stars = gameManager.level2Stars;
        level3Stars = gameManager.level3Stars;
        level4Stars = gameManager.level4Stars;
        level5Stars = gameManager.level5Stars;
        level6Stars = gameManager.level6Stars;
        level7Stars = gameManager.level7Stars;
        level8Stars = gameManager.level8Stars;
        level9Stars = gameManager.level9Stars;
        level10Stars = gameManager.level10Stars;
        level11Stars = gameManager.level11Stars;
        level12Stars = gameManager.level12Stars;
        level13Stars = gameManager.level13Stars;
        level14Stars = gameManager.level14Stars;
        level15Stars = gameManager.level15Stars;
        level16Stars = gameManager.level16Stars;
        level17Stars = gameManager.level17Stars;
        level18Stars = gameManager.level18Stars;
        level19Stars = gameManager.level19Stars;
        level20Stars = gameManager.level20Stars;
        level21Stars = gameManager.level21Stars;
    }
}
