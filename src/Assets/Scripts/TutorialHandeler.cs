/*
 * Guides the player through a tutorial over three TileBackground slots. Each start method locks
 * slots 0 and 1, arms slot 2 with Stage1Clicked and loops a swipe hint. When a bonus word is
 * found, all three slots lock and the hint stops looping. Three seconds later FinalStage arms slot
 * 1 with Stage2Clicked and a second hint animation. The array must hold at least three slots, and
 * Close drops it so SimpleClose does nothing afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHandeler : MonoBehaviour
{
    [SerializeField]
    private Animation swipeTut;
    [SerializeField]
    private Animation extraWordTut;
    [SerializeField]
    private Text tutText;

    TileBackground[] positions;

    public void StartSimpleTutorial(TileBackground[] thePositions)
    {
        swipeTut.Play("TutAnim");
        this.gameObject.SetActive(true);
        tutText.text = "Slide the I tile to the middle to make PIE";
        positions = thePositions;

        positions[0].HiddenLock();
        positions[1].HiddenLock();
        // Slot 2 stays unlocked with its marker shown; touching its tile runs Stage1Clicked
        // through DeactivateTut.
        positions[2].ActivateTut(Stage1Clicked);

        swipeTut.wrapMode = WrapMode.Loop;
        swipeTut.Play("TutAnim");
    }

    public void StartTutorial(TileBackground[] thePositions)
    {
        swipeTut.Play("TutAnim");
        this.gameObject.SetActive(true);
        tutText.text = "Slide the A tile to the middle to make CAT";
        positions = thePositions;

        positions[0].HiddenLock();
        positions[1].HiddenLock();
        positions[2].ActivateTut(Stage1Clicked);

        swipeTut.wrapMode = WrapMode.Loop;
        swipeTut.Play("TutAnim");
    }

    public void Stage1Clicked()
    {
        // Frees slots 1 and 2 so the armed tile can be swapped into the middle, while slot 0 stays
        // locked.
        positions[1].HiddenUnlock();
        positions[2].HiddenUnlock();
    }

    /// <summary>
    /// Restores the opening lock state and re-arms slot 2.
    /// </summary>
    public void Stage1Error()
    {
        positions[0].HiddenLock();
        positions[1].HiddenLock();
        positions[2].ActivateTut(Stage1Clicked);

    }

    public void ExtraWordFound()
    {
        swipeTut.wrapMode = WrapMode.ClampForever;
        tutText.text = "Find bonus words to fill up the free hints bar.";
        // Invoked by name after 3 seconds, so renaming FinalStage would leave this call without a
        // target.
        Invoke("FinalStage", 3F);
        positions[0].HiddenLock();
        positions[1].HiddenLock();
        positions[2].HiddenLock();
    }

    private void FinalStage()
    {
        positions[2].HiddenLock();
        positions[0].HiddenLock();
        positions[1].ActivateTut(Stage2Clicked);

        swipeTut.wrapMode = WrapMode.Loop;
        swipeTut.Play("TutAnim2");

        tutText.text = "Now slide the A to the left to make ACT.";

    }

    public void Stage2Clicked()
    {
        // Frees slots 0 and 1 for the leftward swap while slot 2 stays locked.
        positions[0].HiddenUnlock();
        positions[1].HiddenUnlock();
        positions[2].HiddenLock();
    }

    public void SimpleClose()
    {
        // Skipped when no tutorial was started or Close has already run.
        if (positions != null)
        {
            positions[0].HiddenUnlock();
            positions[1].HiddenUnlock();
            positions[2].HiddenUnlock();
            swipeTut.wrapMode = WrapMode.ClampForever;
        }
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
        positions = null;
    }

}
