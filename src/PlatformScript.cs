/*
 * Drives one pooled track platform. On each activation after the first, it waits a frame, fetches
 * the pattern that matches the platform type, copies the current pattern type and theme into it,
 * and waits for that pattern to finish spawning. Activation also subscribes DespawnPlatform to
 * SpawningController.spawnedPlatformsOnScene and registers the sprinting road. Deactivation undoes
 * both and switches off the attached pattern, which in turn frees the pattern's own objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformScript : MonoBehaviour {

	public PlatformState platformType;
	public PlatformTheme platformTheme;
	public Transform[] endOfPlatformPosition;
	public List<GameObject> attachedObstacles;
	public GameObject[] attachedDecors;
	public List<GameObject> attachedCoins;
	public PatternController patternAttached;
	public GameObject rotatePosCollider;
	public GameObject sprintingRoad;
    public GameObject spawningColliderLeft;
    public GameObject spawningColliderRight;
	public bool starter;
	private IEnumerator spawningObjectOnEnable;
    /// <summary>
    /// False until the first OnEnable finishes, so the very first activation spawns nothing and
    /// does not subscribe.
    /// </summary>
    private bool _bCanSpawn;
	
	void OnEnable ()
	{
		if(_bCanSpawn)
		{
            if (rotatePosCollider != null)
            {
                rotatePosCollider.SetActive(true);
            }
			if(spawningObjectOnEnable == null)
	        {
	        	print("spawnol som " + gameObject.name);
				spawningObjectOnEnable = SpawningObjectsCoroutine();

				// A starter platform builds the coroutine but never starts it, so it
				// spawns no pattern.
				if(!starter)
					StartCoroutine(spawningObjectOnEnable);
	        }

	        // Subscribing lets one invocation of spawnedPlatformsOnScene deactivate every active
	        // platform at once. OnDisable removes the handler, and removing a handler that was
	        // never added has no effect.
	        SpawningController.Instance.spawnedPlatformsOnScene += DespawnPlatform;
		}
        
        _bCanSpawn = true;

        if (sprintingRoad != null)
		{
			// The road is added on every enable and removed on disable, so the shared list tracks
			// only active platforms.
			SpawningController.Instance.referancesToInvulnerabilityRoads.Add(sprintingRoad);
		}

        if (spawningColliderLeft != null)
        {
            spawningColliderLeft.SetActive(true);
        }

        if (spawningColliderRight != null)
        {
            spawningColliderRight.SetActive(true);
        }
	}

	public void DespawnPlatform()
	{
		gameObject.SetActive(false);
	}

	void OnDisable ()
	{
		SpawningController.Instance.spawnedPlatformsOnScene -= DespawnPlatform;
		// Deactivating stops the spawning coroutine, so the next enable may spawn again.
		spawningObjectOnEnable = null;

		if(patternAttached != null)
		{
			// Deactivating the pattern runs PatternController.OnDisable, which returns its coins,
			// obstacles, decor and power-up.
			patternAttached.gameObject.SetActive(false);
            patternAttached = null;
        }
		
		if(sprintingRoad != null)
		{
			sprintingRoad.SetActive(false);
			SpawningController.Instance.referancesToInvulnerabilityRoads.Remove(sprintingRoad);
		}
	}

	/// <summary>
	/// Waits one frame before picking a pattern, then holds the handle until the pattern reports it
	/// has finished spawning.
	/// </summary>
	IEnumerator SpawningObjectsCoroutine()
	{
		yield return null;
		
		patternAttached = SpawnPattern();

		if(patternAttached != null)
		{
			// The pattern reads the pattern type and theme current at this moment, before its own
			// decor step changes GameController.CURRENT_PATTERN_TYPE.
			patternAttached.currentPatternType = GameController.CURRENT_PATTERN_TYPE;
			patternAttached.currentPlatformTheme = GameController.CURRENT_PLATFORM_THEME;
			patternAttached.SpawnObjectsInPattern();
			
			while(patternAttached.IsSpawning())
				yield return null;
		}

		spawningObjectOnEnable = null;
	}

	void SpawnCoins()
	{

	}

	/// <summary>
	/// Any platform type without a case leaves the pattern null, so that platform spawns nothing.
	/// </summary>
	PatternController SpawnPattern()
	{
		PatternController pattern = null;

		switch(platformType)
		{
		case PlatformState.TEMPLE_FOWARD:
			pattern = SpawningController.Instance.GetPatternForTempleNormal();
			pattern.transform.position = transform.position;
			pattern.transform.rotation = transform.rotation;

			break;

		case PlatformState.TEMPLE_RIGHT:
			// The right-turn and side-hole getters also receive the platform's x scale.
			pattern = SpawningController.Instance.GetPatternForTempleRight(transform.localScale.x);
			pattern.transform.position = transform.position;
			pattern.transform.rotation = transform.rotation;

			break;

		case PlatformState.TEMPLE_T:
			pattern = SpawningController.Instance.GetPatternForTempleT();
			pattern.transform.position = transform.position;
			pattern.transform.rotation = transform.rotation;
			break;

		case PlatformState.STAIRS_UP:
			pattern = SpawningController.Instance.GetPatternForStairsUp();
			pattern.transform.position = transform.position;
			pattern.transform.rotation = transform.rotation;
			break;

		case PlatformState.STAIRS_DOWN:
			pattern = SpawningController.Instance.GetPatternForStairsDown();
			pattern.transform.position = transform.position;
			pattern.transform.rotation = transform.rotation;
			break;

		case PlatformState.ZIGURAT:
		print("zigurat");
			pattern = SpawningController.Instance.GetPatternForZigurat();
			pattern.transform.position = transform.position;
			pattern.transform.rotation = transform.rotation;
			break;

        case PlatformState.TEMPLE_HOLE:

            pattern = SpawningController.Instance.GetPatternForTempleHole();
            pattern.transform.position = transform.position;
            pattern.transform.rotation = transform.rotation;
            break;

        case PlatformState.TEMPLE_SIDEHOLE:

            pattern = SpawningController.Instance.GetPatternForTempleSidehole(transform.localScale.x);
            pattern.transform.position = transform.position;
            pattern.transform.rotation = transform.rotation;
            break;
		}

		if(pattern != null)
		{
			pattern.gameObject.SetActive(true);
		}

		return pattern;
	}
}
