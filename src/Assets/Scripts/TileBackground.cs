/*
 * A board slot that holds one Tile reference, sizes its artwork and swaps tiles when a dragged
 * tile hovers over it. SwapTile and ISwapTile exchange tiles between two slots and send each tile
 * to its new slot. Locking blocks hover swaps and tile input, whether it comes from a hint or,
 * temporarily, from the tutorial. hintLock and frontPlate are reparented while shown, and Clear
 * moves them back under this slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TileBackground : MonoBehaviour
{

    [SerializeField]
    private Image backGround;

    [SerializeField]
    private RectTransform trans;
    [SerializeField]
    private Image tileBackGround;

    [SerializeField]
    private Tile myTile;
    [SerializeField]
    private Image hintLock;
    [SerializeField]
    private RectTransform frontPlate;

    private WordGameLevel level;
    private bool locked;
    private Action tutcallBack;

    public float width
    {
        get { return trans.rect.width; }
    }
    public float hight
    {
        get { return trans.rect.height; }
    }

    public Tile CurrentTile
    {
        get { return myTile; }
    }
    public Transform getRect
    {
        get { return trans; }
    }
    public bool getLocked
    {
        get { return locked; }
    }

    public void SetUp(Vector3 position, RectTransform parent, WordGameLevel thislevel, Vector2 size)
    {
        trans.SetParent(parent);
        trans.localPosition = position;
        level = thislevel;
        trans.localScale = new Vector3(1, 1, 1);
        trans.sizeDelta = size;
        // Height is the width times 1.1157557, e.g. width 100 gives about 111.6.
        tileBackGround.rectTransform.sizeDelta = new Vector2(size.x, size.x * 1.1157557f);
        frontPlate.gameObject.SetActive(false);
    }

    public void SetFront(bool active)
    {
        // Reparenting to the slot's parent and moving last draws the plate above its sibling
        // slots.
        frontPlate.SetParent(trans.parent);
        frontPlate.SetAsLastSibling();
        frontPlate.gameObject.SetActive(active);
    }

    public void GiveTile(Tile newTile)
    {
        myTile = newTile;
    }

    public Tile SwapTile(Tile newTile)
    {
        Tile returnTile = myTile;
        // The incoming tile is told of its new slot here; the caller takes care of the returned
        // tile.
        myTile = newTile;
        myTile.NewBackground(this);
        return returnTile;
    }

    public void ISwapTile(TileBackground back)
    {
        // The other slot takes this slot's tile and hands back its own, which moves here; each
        // tile not being dragged animates to its new slot.
        myTile = back.SwapTile(myTile);
        myTile.NewBackground(this);
    }

    public RectTransform LockTile()
    {
        locked = true;

        // Parenting the tile under the slot fixes it in place, and locked stops click, drag and
        // hover swaps.
        myTile.transform.SetParent(this.transform);
        hintLock.transform.SetParent(trans);
        hintLock.gameObject.SetActive(true);
        return hintLock.rectTransform;
    }

    public void OnHoverOver()
    {
        // A locked slot never takes part in a swap.
        if (locked) { return; }
        Tile activeTile = level.getActiveTile;
        // Swaps only while some tile is being dragged and it is not already this slot's tile.
        if (activeTile != null && activeTile != myTile)
        {
            ISwapTile(activeTile.getBack);
            AudioScript.instance.PlaySound(3);

        }
    }

    public void ActivateTut(Action TutcallBack = null)
    {
        myTile.transform.SetParent(this.transform);
        hintLock.transform.SetParent(trans);
        hintLock.gameObject.SetActive(true);
        // Unlike LockTile, a tutorial step leaves the slot unlocked so its tile can be dragged;
        // the callback waits for DeactivateTut.
        locked = false;
        tutcallBack = TutcallBack;
        myTile.GetComponent<Image>().color = Color.white;
    }

    public void HiddenLock()
    {
        // A gray tint marks a tutorial-locked tile; HiddenUnlock restores white.
        locked = true;
        myTile.GetComponent<Image>().color = Color.gray;
    }
    public void HiddenUnlock()
    {
        locked = false;
        myTile.GetComponent<Image>().color = Color.white;
    }

    public void DeactivateTut()
    {
        hintLock.gameObject.SetActive(false);
        if (tutcallBack != null)
        {
            tutcallBack.Invoke();
            // Cleared after the call so the callback runs once per ActivateTut.
            tutcallBack = null;
        }
    }

    public void Clear()
    {
        hintLock.transform.SetParent(this.transform);
        frontPlate.transform.SetParent(this.transform);
    }

    public void SetBackGround(Sprite newBack)
    {
        tileBackGround.sprite = newBack;
    }
}
