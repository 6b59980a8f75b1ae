using UnityEngine;

public class IdolMovingScript : MonoBehaviour {

    public Transform playerTransform;
    private bool _bMoving;
    private float step;
    private float speed = 1.2f;
    private float _fSlerpFactor;
    private Vector3 starterPosition;

	// Use this for initialization
	void Start () {
        // The step is based on the fixed timestep and applied once per fixed step, so the flight
        // takes the same time at any frame rate.
        step = speed * Time.fixedDeltaTime;
	}
	
	void FixedUpdate () {
	
        if (_bMoving)
        {
            _fSlerpFactor += step;
            // Slerp on a growing factor accelerates the idol toward the player each frame.
            transform.position = Vector3.Slerp(transform.position, playerTransform.position, _fSlerpFactor);

            // Stops halfway on _fSlerpFactor, near the player, then returns to the start and awards the idol.
            if (_fSlerpFactor >= 0.5f)
            {
                transform.position = starterPosition;
                _bMoving = false;
                gameObject.SetActive(false);
                UIController.Instance.AddIdol();
                AudioControllerScript.Instance.PlayCollectPowerUp();
            }
        }
	}


    public void StartMoving()
    {
        starterPosition = transform.position;
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        transform.localRotation = playerTransform.localRotation;
        _fSlerpFactor = 0f;
        _bMoving = true;
        
    }


}
