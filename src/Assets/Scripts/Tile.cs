/*
 * A draggable letter tile that sits on one TileBackground slot. SetUp places and sizes it and
 * registers it with its slot and the WordGameLevel. A click lifts it above its siblings and marks
 * it active with the level, and a drag makes it follow the pointer within a vertical band. On
 * release it returns to whatever slot it holds then. Moves use a TweenPosition added on demand and
 * destroyed when a tween ends or a drag begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tile : MonoBehaviour
{
    [SerializeField]
    private Text tileValue;

    [SerializeField]
    private char currentLetter;

    [SerializeField]
    private RectTransform trans;
    [SerializeField]
    private float selectedScale = 1.2f;

    private WordGameLevel level;

    private TileBackground currentBack;

    private Transform mainParent;

    /// <summary>
    /// True between click and release; while set, NewBackground snaps instead of tweening so the
    /// dragged tile is not pulled away from the pointer.
    /// </summary>
    private bool thisActiveTile;

    public char getTileLetter
    {
        get { return currentLetter; }
    }

    public TileBackground getBack
    {
        get { return currentBack; }
    }

    public void SetUp(char thisLetter, TileBackground position, WordGameLevel gameLevel, float size, RectTransform par)
    {
        trans.SetParent(par);
        currentLetter = thisLetter;
        tileValue.text = thisLetter.ToString().ToUpper();
        // Passing animate false snaps the tile onto its slot at setup.
        NewBackground(position, false);
        level = gameLevel;
        position.GiveTile(this);

        // The tile takes 90% of the given size, e.g. 100 becomes 90, leaving a margin inside its
        // slot.
        size *= 0.9f;

        trans.sizeDelta = new Vector2(size, size);
        trans.localScale = new Vector3(1, 1, 1);
        mainParent = par;
    }

    public void NewBackground(TileBackground position, bool animate = true)
    {
        currentBack = position;
        if (!thisActiveTile && animate)
        {
            MoveTile(currentBack.transform.position);
        }
        else
        {
            transform.position = currentBack.transform.position;
        }
    }

    public void ResetPosition(bool animate = false)
    {
        if (animate)
        {
            MoveTile(currentBack.transform.position);
        }
        else
        {
            transform.position = currentBack.transform.position;
        }
    }

    public void OnTileClicked()
    {
        if (!currentBack.getLocked && enabled)
        {
            thisActiveTile = true;
            // Moving up one parent level and to last sibling draws the dragged tile above the
            // other tiles.
            trans.SetParent(trans.parent.parent);
            trans.SetAsLastSibling();
            level.SetActiveTile(this);
            trans.localScale = new Vector3(selectedScale, selectedScale, selectedScale);
            AudioScript.instance.PlaySound(2);
            // Removing a running tween keeps it from fighting the drag for the position.
            TweenPosition tween = GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.enabled = false;
                Destroy(tween);
            }
            // Touching a tile ends any tutorial step on its slot, running that slot's callback
            // once.
            currentBack.DeactivateTut();
        }

    }

    public void OnTileRelesed()
    {
        if (!currentBack.getLocked && enabled)
        {
            thisActiveTile = false;
            // Tweens back to the current slot, which hover swaps may have changed during the drag.
            ResetPosition(true);
            trans.SetParent(mainParent);
            level.RemoveActiveTile(this);
            trans.localScale = new Vector3(1, 1, 1);
            AudioScript.instance.PlaySound(2);
        }
    }


    public void MoveTile(Vector3 position, bool local = false)
    {
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = this.gameObject.AddComponent<TweenPosition>();
        }
        tween.SetTween(position, local);
    }

    public void MoveTileEnd()
    {
        // Keeps the slot's x and takes the new parent's y; disabling the component makes click,
        // drag and release ignore the tile.
        MoveTile(new Vector3(currentBack.transform.position.x, transform.parent.position.y));
        this.enabled = false;
    }

    public void OnTileDraged()
    {
        if (!currentBack.getLocked && enabled)
        {
            // Allows 1.5 tile widths above or below the slot, e.g. a 90 wide tile may move 135
            // either way, while x follows the pointer freely.
            var tempWidth = trans.sizeDelta.x * 1.5f;
            transform.position = new Vector3(Input.mousePosition.x, Mathf.Clamp(Input.mousePosition.y, currentBack.transform.position.y - tempWidth, currentBack.transform.position.y + tempWidth));
        }
    }
}
