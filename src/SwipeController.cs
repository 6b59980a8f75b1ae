/*
 * Reads single-pointer drags through Unity's mouse input and reports one direction per press to
 * the static FINGER_SWIPE_DELEGATE. Update tracks press, release and hold time. In length mode
 * FixedUpdate fires once the pointer moves _fMinLength pixels from the start on either axis;
 * otherwise Update classifies the drag by its larger axis after durationOfSwipe. EndSwipe clears
 * the pressed flag, so each press gives at most one swipe.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SwipeController : MonoBehaviour
{
    [Header("Settings")]
    [Tooltip("Percentual length of screen size to reconize swipe")]
    [Range(0f, 0.5f)]
    public float lengthOfSwipe = 0.1f;
    [Tooltip("Duration of finger moving util recognize swipe")]
    [Range(0.02f, 1f)]
    public float durationOfSwipe = 0.02f;
    [Tooltip("Check if you want swipe to be recognize, on reaching minimal swipe length, otherwise it will be recognize after swipe duration")]
    [SerializeField]
    private bool recognizeOnMinimalLength = true;

    public delegate void FingerSwipe(SWIPE swipe);
    public static FingerSwipe FINGER_SWIPE_DELEGATE;

    private float _fHorizontalRes, _fVerticalRes, _fMinLength;
    private Vector3 _v3StarterMouseButtonPos;
    private bool _bFingerDown;
    private float _fTimer;
    private bool _bWasTriggeredSwipe;

    void Awake()
    {
        // One touch only, so a single finger drives the mouse-style input.
        Input.multiTouchEnabled = false;
        _fHorizontalRes = Screen.width;
        _fVerticalRes = Screen.height;
        // Height sets the threshold for both axes, e.g. 1920 px and 0.1 give 192 px; it is read
        // once, in Awake.
        _fMinLength = _fVerticalRes * lengthOfSwipe;
        print("Horizontal " + _fHorizontalRes + " Vertical " + _fVerticalRes + " Min " + _fMinLength);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _bFingerDown = true;
            _v3StarterMouseButtonPos = Input.mousePosition;
            _fTimer = 0f;
        }

        if (Input.GetMouseButtonUp(0))
        {
            _bFingerDown = false;
        }

        if (_bFingerDown)
        {
            // Unscaled time keeps the timer running while Time.timeScale is 0.
            _fTimer += Time.unscaledDeltaTime;

            // Only without length recognition is a swipe read when the duration is over.
            if (!recognizeOnMinimalLength && _fTimer > durationOfSwipe)
            {
                SwipeAfterTime();   
            }
        }
    }

    void FixedUpdate()
    {
        if (_bFingerDown && recognizeOnMinimalLength)
        {
            // Checked at fixed steps; horizontal tests come first, so they win when both axes
            // pass. The delegate is called without a null check, so a subscriber must exist before
            // any swipe.
            if (Input.mousePosition.x > _v3StarterMouseButtonPos.x + _fMinLength)
            {
                // swipe to the right
                FINGER_SWIPE_DELEGATE(SWIPE.RIGHT);
                EndSwipe();
            }
            else if (Input.mousePosition.x < _v3StarterMouseButtonPos.x - _fMinLength)
            {
                // swipe to the left
                FINGER_SWIPE_DELEGATE(SWIPE.LEFT);
                EndSwipe();

            }
            else if (Input.mousePosition.y > _v3StarterMouseButtonPos.y + _fMinLength)
            {
                // swipe to the up
                FINGER_SWIPE_DELEGATE(SWIPE.UP);
                EndSwipe();
            }
            else if (Input.mousePosition.y < _v3StarterMouseButtonPos.y - _fMinLength)
            {
                // swipe to the down
                FINGER_SWIPE_DELEGATE(SWIPE.DOWN);
                EndSwipe();
            }
        }
    }

    void SwipeAfterTime()
    {
        float fHorizontal, fVertical;
        // Both axes divide by screen height, so only their ratio matters; ties and no movement go
        // horizontal, and zero horizontal movement counts as LEFT.
        fHorizontal = (Input.mousePosition.x - _v3StarterMouseButtonPos.x) / _fVerticalRes;
        fVertical = (Input.mousePosition.y - _v3StarterMouseButtonPos.y) / _fVerticalRes;

        if (Mathf.Abs(fVertical) > Mathf.Abs(fHorizontal))
        {
            if (fVertical > 0)
            {
                FINGER_SWIPE_DELEGATE(SWIPE.UP);
                EndSwipe();
            }
            else
            {
                FINGER_SWIPE_DELEGATE(SWIPE.DOWN);
                EndSwipe();
            }
        }
        else
        {
            if (fHorizontal > 0)
            {
                FINGER_SWIPE_DELEGATE(SWIPE.RIGHT);
                EndSwipe();
            }
            else
            {
                FINGER_SWIPE_DELEGATE(SWIPE.LEFT);
                EndSwipe();
            }
        }
    }

    void EndSwipe()
    {
        // Stops both the timed and the length checks until the next press.
        _bFingerDown = false;
    }
}
