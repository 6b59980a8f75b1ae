/*
 * Spins the object while canRotate is set and restores its starting local rotation once cleared;
 * TurnOff hides the object about 1.5 seconds later.
 */
using UnityEngine;

public class PowerUpsRotation : MonoBehaviour {
	
	public bool canRotate = false;

   private bool _bResetRotation;
   private Quaternion _qStarterRotation;
    private bool _bTurnOff;
    private float _fCouter;

    
   public bool canBeSpawned = true;

	// Use this for initialization
	void Start () {
       _qStarterRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {

        if(_bTurnOff)
        {
            _fCouter += Time.deltaTime;
            if (_fCouter > 1.5f)
            {
                _bTurnOff = false;
                this.gameObject.SetActive(false);
            }
        }

		if(canRotate){
			// Turns 5 degrees per frame, so the speed depends on frame rate: 300 degrees a second
			// at 60 fps.
			transform.Rotate(Vector3.up*5);

           _bResetRotation = true;
		}else if (_bResetRotation)
        {
            transform.localRotation = _qStarterRotation;
            _bResetRotation = false;
        }
	}

    public void TurnOff()
    {
        _bTurnOff = true;
        _fCouter = 0;
    }
}
