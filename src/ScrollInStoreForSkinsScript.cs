using UnityEngine;

/// <summary>
/// Slides the skins row horizontally to a chosen slot.
/// </summary>
public class ScrollInStoreForSkinsScript : MonoBehaviour {
    private bool _bMove;
    private float step;
    private float _fProgress;
    private float speed = 5.5f;
    Vector3 _v3TargetPosition = Vector3.zero;
	// Use this for initialization
	void Start () 
    {
        step = speed * Time.fixedDeltaTime;
	}

    void FixedUpdate()
    {
        if (_bMove)
        {
            // Runs in FixedUpdate, so _fProgress grows by about 5.5 × 0.02 = 0.11 per step at the default
            // timestep.
            _fProgress += step;
            transform.localPosition = Vector3.Lerp(transform.localPosition, _v3TargetPosition, _fProgress);

            // Snaps to the target once _fProgress passes 0.95, roughly 9 physics steps.
            if (_fProgress >= 0.95f)
            {
                transform.localPosition = _v3TargetPosition;
                _fProgress = 0f;
                _bMove = false;
            }
        }
    }

    public void SetTargetPosition(int position)
    {
        _fProgress = 0f;
        _bMove = true;

        // Each slot is 1.3 units wide; slot 2 goes to x = -2.6.
        _v3TargetPosition = new Vector3(-1.3f * position, transform.localPosition.y, transform.localPosition.z);
    }
}
