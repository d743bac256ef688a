/*
 * Lays out a level on the board: one slot and one tile per letter, bonus-word stars, and the
 * tutorial when the level asks for it. After a tile is released, RemoveActiveTile reads the
 * letters in slot order and picks a win, a bonus word or a tutorial error. SetUpLevel must run
 * first, since it fills slots and currentLevel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WordGameLevel : MonoBehaviour
{
    [SerializeField]
    private RectTransform board;
    [SerializeField]
    private TileBackground slotPrefab;
    [SerializeField]
    private Tile tilePrefab;
    [SerializeField]
    private StarObject[] stars;
    [SerializeField]
    private TutorialHandeler tutorial;
    [SerializeField]
    private WinScreen winScreen;

    private TileBackground[] slots;
    private Tile activeTile;
    private level currentLevel;
    private int currentPackId;
    private int currentLevelId;

    public Tile getActiveTile
    {
        get { return activeTile; }
    }

    public void SetActiveTile(Tile tile)
    {
        activeTile = tile;
    }

    public void SetUpLevel(level theLevel, int packId, int levelId)
    {
        tutorial.Close();
        if (slots != null)
        {
            foreach (TileBackground slot in slots)
            {
                slot.Clear();
                Destroy(slot.gameObject);
            }
        }
        currentLevel = theLevel;
        currentPackId = packId;
        currentLevelId = levelId;

        int count = theLevel.letters.Length;
        // With a width of 1000 and 4 letters, each slot is 250 and x offsets are (i-1.5)*250:
        // -375, -125, 125, 375.
        float size = board.rect.width / count;
        slots = new TileBackground[count];
        for (int i = 0; i < count; i++)
        {
            slots[i] = Instantiate(slotPrefab, board);
            slots[i].SetUp(new Vector3((i - (count - 1) / 2f) * size, 0), board, this, new Vector2(size, size));
            // Tile i starts in slot i, so the board first reads the letters exactly as given.
            Instantiate(tilePrefab, board).SetUp(theLevel.letters[i], slots[i], this, size, board);
        }

        // Each star is hidden first, and only as many are shown as the level has bonus words, lit
        // if already saved.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].HideObject();
            if (i < theLevel.extraWords.Length)
            {
                stars[i].ShowObject(GameSave.instance.ExtraWordCheck(packId, levelId, i), theLevel.extraWords[i]);
            }
        }

        if (theLevel.tutorial)
        {
            // Levels without bonus words get the simple tutorial.
            if (theLevel.extraWords.Length == 0)
            {
                tutorial.StartSimpleTutorial(slots);
            }
            else
            {
                tutorial.StartTutorial(slots);
            }
        }
    }

    public void RemoveActiveTile(Tile tile)
    {
        activeTile = null;
        List<Tile> tiles = new List<Tile>();
        string word = string.Empty;
        foreach (TileBackground slot in slots)
        {
            tiles.Add(slot.CurrentTile);
            word += slot.CurrentTile.getTileLetter;
        }
        int extraWord = Array.IndexOf(currentLevel.extraWords, word);

        // The main word is checked first, so a word also listed as a bonus counts as a win.
        if (word == currentLevel.word)
        {
            tutorial.SimpleClose();
            winScreen.OpenWinScreen(tiles, currentLevel, currentPackId, currentLevelId);
        }
        else if (extraWord >= 0)
        {
            // A star is saved and lit only on the first find, but the tutorial hears of every
            // find.
            if (!GameSave.instance.ExtraWordCheck(currentPackId, currentLevelId, extraWord))
            {
                GameSave.instance.SaveExtraWord(currentPackId, currentLevelId, extraWord);
                stars[extraWord].ShowStar(true);
            }
            if (currentLevel.tutorial)
            {
                tutorial.ExtraWordFound();
            }
        }
        else if (currentLevel.tutorial)
        {
            tutorial.Stage1Error();
        }
    }
}
