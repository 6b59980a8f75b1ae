/*
 * Flies one pooled coin to the bar in two phases and credits it on landing. MoveToBarPosition sets
 * target, value and a random drift. Each frame Update then eases the coin toward the target by
 * 3*deltaTime of the gap and drifts it during the first 8 frames. Within 0.9 units it calls
 * FallInBar, which shrinks the coin and jitters x by up to 0.2. The coin then drops 0.2 per frame
 * to the fall transform's y, calls CoinBarController.IncreaseCoinBar with its value and
 * deactivates itself.
 */
using UnityEngine;

public class CoinMoveToBarScript : MonoBehaviour {

    private Vector3 _v3PositionToMove;
    private Transform _tPositionToFall;
    private bool _bMovingToBar, _bFallInBar;
    /// <summary>
    /// count tallies drift frames; direction picks one of six drift patterns, 0 to 5.
    /// </summary>
    private int count, direction;
    private int value;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(_bMovingToBar)
        {
          
            transform.position = Vector3.Lerp(transform.position, _v3PositionToMove, Time.deltaTime*3f);


            // Drift is 0.1 per frame in local space for 8 frames; four of the six patterns push
            // left, and 3 and 4 are identical.
            if(count < 8)
            {
                switch (direction)
                {
                    case 0:
                        transform.Translate(Vector3.up * 0.10f);
                        break;
                    case 1:
                        transform.Translate(Vector3.up * 0.10f);
                        transform.Translate(Vector3.right * 0.1f);
                        break;
                    case 2:
                        transform.Translate(Vector3.up * 0.10f);
                        transform.Translate(Vector3.left * 0.1f);
                        break;
                    case 3:
                        transform.Translate(Vector3.left * 0.1f);
                        
                        break;
                    case 4:
                        transform.Translate(Vector3.left * 0.1f);
                        break;
                    case 5:
                        transform.Translate(Vector3.down * 0.10f);
                        transform.Translate(Vector3.left * 0.1f);
                        break;
                }
                count++;
            }

            // Only x and y are compared; z already equals the target's from MoveToBarPosition.
            if (Vector2.Distance(transform.position, _v3PositionToMove) < 0.9f)
            {
                _bMovingToBar = false;
                FallInBar();
            }
        }

        if (_bFallInBar)
        {
            transform.Translate(Vector3.down * 0.2f);
            

            // The fall transform's y is read every frame, so landing follows its current position.
            if (transform.position.y <= _tPositionToFall.position.y)
            {
                _bFallInBar = false;
                CoinBarController.Instance.IncreaseCoinBar(value);
                gameObject.SetActive(false);
            }
        }
	}
    
    public void MoveToBarPosition(Vector3 pos, Transform semenoVrch, int coinValue)
    {
        // Only z jumps to the target at once; x and y are eased in Update.
        transform.position = new Vector3(transform.position.x, transform.position.y, pos.z);

        _v3PositionToMove = pos;
        _tPositionToFall = semenoVrch;
        _bMovingToBar = true;
        // The integer Random.Range excludes its upper bound, giving 0 to 5.
        direction = UnityEngine.Random.Range(0, 6);
        count = 0;
        value = coinValue;
    }

    public void FallInBar()
    {
        _bMovingToBar = false;
        _bFallInBar = true;
        transform.localScale = new Vector3(0.4f, 0.4f, 1f);
        transform.position = new Vector3(UnityEngine.Random.Range(_v3PositionToMove.x - 0.2f, _v3PositionToMove.x + 0.2f), transform.position.y, transform.position.z);
    }

}
