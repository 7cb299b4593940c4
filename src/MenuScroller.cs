/*
 * Scrolls a menu sideways one page at a time within the step bounds in Range, where a page is the
 * horizontal gap between the two ScrollRects. If the step stays within Range, Scroll picks a
 * target position, counts the step, advances any BackgroundSwitcher and locks ScrollButtons.
 * Update then eases toward the target and unlocks the buttons on arrival. Unless
 * PlayerPrefsValueName is empty, Start jumps straight to the step stored under that name.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Direction
{
    RIGHT, LEFT, STOP
}
public class MenuScroller : MonoBehaviour
{
    [Tooltip("Leave empty unless you don't want to set start step")]
    public string PlayerPrefsValueName;
    public int[] Range = new int[2];
    public float ScrollingSpeed;
    public int stepsDone;
    
    public int CurrentStep
    {
        get
        {
            return stepsDone;
        }
    }
    public Transform[] ScrollRects = new Transform[2];
    Vector2 targetPos;

    private Direction currentDir = Direction.STOP;

    float StepSize;

    BackgroundSwitcher backgroundSwitcher;

    public Button[] ScrollButtons;

    public void Scroll(int d)
    {
        Scroll(d, 1);
    }
    public void Scroll(int d, int steps)
    {
        // Any exception inside is caught and dropped, keeping whatever was already changed before
        // it.
        try
        {
            // 0 is RIGHT and 1 is LEFT; STOP or any other value returns without change.
            Direction dir = (Direction)d;

            //scroll right
            if (dir == Direction.RIGHT)
            {
                if (stepsDone + 1 > Range[1])
                    return;
                if(backgroundSwitcher != null)
                backgroundSwitcher.Switch(Iterators.NEXT);
                // Moving right shifts the content left by StepSize * steps, but stepsDone rises by
                // one whatever steps is, and not at all when steps is 0.
                targetPos = new Vector2(transform.position.x - StepSize * steps, transform.position.y);
                if(steps != 0)
                    stepsDone += 1;
            }
            //scroll left
            else if (dir == Direction.LEFT)
            {
                if (stepsDone - 1 < Range[0])
                    return;
                if (backgroundSwitcher != null)
                    backgroundSwitcher.Switch(Iterators.PREVIOUS);
                targetPos = new Vector2(transform.position.x + StepSize * steps, transform.position.y);
                if (steps != 0)
                    stepsDone -= 1;
            }
            else
                return;
            currentDir = dir;
            for (int i = 0; i < ScrollButtons.Length; i++)
            {
                ScrollButtons[i].interactable = false;
            }

            
        }
        catch
        {

        }
    }

    private bool startPosSetted = false;
    void SetStartPos()
    {
        StepSize = Mathf.Abs(ScrollRects[0].position.x - ScrollRects[1].position.x);
        // Example: StepSize 10 and a stored step of 3, starting from x 0, give a target of x -30,
        // which is snapped to at once before stepsDone is set to 3.
        var step = ZPlayerPrefs.GetInt(PlayerPrefsValueName);

        var lastSpeed = ScrollingSpeed;
        ScrollingSpeed = 100;
        
        Scroll(0, step);
        transform.position = targetPos;

        ScrollingSpeed = lastSpeed;
       
        stepsDone = step;
    }

    void Start()
    {
        backgroundSwitcher = GetComponent<BackgroundSwitcher>();
        targetPos = transform.position;


        if (PlayerPrefsValueName != string.Empty)
            SetStartPos();
    }


    void Update()
    {
        // Recomputed every frame so the page width follows any layout change of the ScrollRects.
        StepSize = Mathf.Abs(ScrollRects[0].position.x - ScrollRects[1].position.x);
        if (currentDir != Direction.STOP)
        {
            transform.position = Vector2.Lerp(transform.position, targetPos, Time.deltaTime * ScrollingSpeed);
            // Within one unit the content snaps to the target, scrolling stops and the buttons are
            // usable again.
            if (Vector2.Distance(transform.position, targetPos) < 1)
            {
                transform.position = targetPos;
                targetPos = Vector2.zero;
                currentDir = Direction.STOP;
                for (int i = 0; i < ScrollButtons.Length; i++)
                {
                    ScrollButtons[i].interactable = true;
                }
            }

        }
    }
}
