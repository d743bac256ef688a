/*
 * Loads every pack and level from the levels JSON text resource in Awake, and opens pack 0, level
 * 0 on Start. A level starts behind the transition animation, with the win screen closed first.
 */
using UnityEngine;

public class WordGameManager : MonoBehaviour
{
    public static WordGameManager instance;

    [SerializeField]
    private WordGameLevel gameLevel;
    [SerializeField]
    private WinScreen winScreen;

    public levelData data;

    private void Awake()
    {
        instance = this;
        data = JsonUtility.FromJson<levelData>(Resources.Load<TextAsset>("levels").text);
    }

    private void Start()
    {
        OpenGame(0, 0);
    }

    /// <summary>
    /// Takes the level before the pack, the reverse of SetUpLevel's argument order.
    /// </summary>
    public void OpenGame(int levelId, int packId)
    {
        TransitionMananger.instance.PlayAnimation(() => StartGame(data, levelId, packId));
    }

    public void StartGame(levelData theData, int levelId, int packId)
    {
        winScreen.Close();
        gameLevel.SetUpLevel(theData.packs[packId].levels[levelId], packId, levelId);
    }
}
