/*
 * Maps a dragged handle, the first child, to a 0–1 range over local x from -1.5 to 1.5. SliderDown
 * and SliderUp bracket a drag, while Update moves the handle under the pointer through the UI
 * camera, clamps it and recomputes range.
 */
using UnityEngine;

public class SliderScript : MonoBehaviour 
{
    [Range(0f, 1f)]
    public float range;
    public Camera uiCamera;

    private bool _bSliding;
    private GameObject _gSlider;
    private float _fMin = -1.5f, _fMax = 1.5f;

	// Use this for initialization
	void Start () 
    {
        _gSlider = transform.GetChild(0).gameObject;
        // x = range*3 - 1.5, e.g. range 0.5 puts the handle at 0.
        _gSlider.transform.localPosition = new Vector3(range * 3 - _fMin * -1, _gSlider.transform.localPosition.y, _gSlider.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(_bSliding)
        {
            _gSlider.transform.position = new Vector3(uiCamera.ScreenToWorldPoint(Input.mousePosition).x, _gSlider.transform.position.y, _gSlider.transform.position.z);
            _gSlider.transform.localPosition = new Vector3(Mathf.Clamp(_gSlider.transform.localPosition.x, _fMin, _fMax), _gSlider.transform.localPosition.y, _gSlider.transform.localPosition.z);
            // Inverse of Start: (x+1.5)*0.333, so x 0 gives 0.4995 and x 1.5 gives 0.999.
            range = Mathf.Clamp((_gSlider.transform.localPosition.x + _fMin * -1) * 0.333f, 0f, 1f);
        }
	}

    public void SliderDown()
    {
        _bSliding = true;
        AudioControllerScript.Instance.PlayClickButton();
    }


    public void SliderUp()
    {
        _bSliding = false;
    }

}
