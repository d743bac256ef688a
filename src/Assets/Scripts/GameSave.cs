/*
 * Records which bonus words were found, one PlayerPrefs integer per pack, level and word index; an
 * unsaved key reads 0, meaning not found.
 */
using UnityEngine;

public class GameSave : MonoBehaviour
{
    public static GameSave instance;

    private void Awake()
    {
        instance = this;
    }

    public bool ExtraWordCheck(int packId, int levelId, int wordIndex)
    {
        return PlayerPrefs.GetInt("extraWord" + packId + "_" + levelId + "_" + wordIndex) == 1;
    }

    public void SaveExtraWord(int packId, int levelId, int wordIndex)
    {
        PlayerPrefs.SetInt("extraWord" + packId + "_" + levelId + "_" + wordIndex, 1);
        PlayerPrefs.Save();
    }
}
