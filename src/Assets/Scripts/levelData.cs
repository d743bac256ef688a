/// <summary>
/// JSON shape of the level file: packs of levels, each with letters, target word, bonus words and
/// tutorial flag.
/// </summary>
[System.Serializable]
public class levelData
{
    public pack[] packs;
}

[System.Serializable]
public class pack
{
    public level[] levels;
}

[System.Serializable]
public class level
{
    public string letters;
    public string word;
    public string[] extraWords;
    public bool tutorial;
}
