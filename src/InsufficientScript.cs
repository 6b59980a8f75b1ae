/*
 * Flashes a TextMeshPro text red and white, 0.08 s per state for ten states (0.8 s), then restores
 * the color read in Start.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class InsufficientScript : MonoBehaviour 
{
    private TextMeshPro _textMesh;
    private Color _startColor;

	// Use this for initialization
	void Start () 
    {
        _textMesh = GetComponent<TextMeshPro>();
        _startColor = _textMesh.color;
	}


    public IEnumerator TextBlik()
    {
        for (int i = 0; i < 10; i++)
        {
            // Even steps are red and odd white, so the flashing ends on white before the restore.
            if(i%2==0)
                _textMesh.color = Color.red;
            else
                _textMesh.color = Color.white;
            yield return new WaitForSeconds(0.08f);
        }
        _textMesh.color = _startColor;
    }

    public void StartBlinking()
    {
        StartCoroutine(TextBlik());
    }
}
