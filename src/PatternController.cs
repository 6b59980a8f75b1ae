/*
 * Fills one track segment with pooled decor, obstacles, coins and sometimes a power-up, and
 * returns them all to their pools when the segment is deactivated. PlatformScript activates a
 * pattern, copies the current pattern type and theme into it, calls SpawnObjectsInPattern, then
 * polls IsSpawning until the staged coroutine finishes. Spawning reads and writes shared static
 * state on GameController: the difficulty counters, the current environment and the current
 * pattern type. Everything placed is recorded in the attached lists and the ability field so
 * OnDisable can deactivate it and hand the power-up back to SpawningController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One candidate coin path; SpawnCoins picks a whole route at random and places one coin at each of
/// its transforms, in array order.
/// </summary>
[System.Serializable]
public class CoinRoute
{
    [SerializeField]
    public Transform[] coinPosition;
}

public class PatternController : MonoBehaviour {
	public PatternShape patternShape;
	/// <summary>
	/// Slots for jump and slide obstacles; each slot's ObstacleScript type chooses which pooled
	/// obstacle fills it, and the slot's transform supplies its position and rotation.
	/// </summary>
	public ObstacleScript[] obstacleScriptsPositions;
	/// <summary>
	/// Trip and spike slots are all filled on every spawn unless the theme is ROCK, ROCK_TO_TEMPLE
	/// or WOODEN; these obstacles are not parented to the pattern.
	/// </summary>
	public Transform[] obstacleTripPositions;
	public Transform[] obstacleSpikePositions;
	public List<CoinRoute> coinRoutes;
	/// <summary>
	/// Candidate spots for a single power-up; an empty array turns ability spawning off for this
	/// pattern.
	/// </summary>
	public Transform[] positionsForAbility;

	/// <summary>
	/// Pooled objects this pattern activated; OnDisable deactivates each one and empties the lists.
	/// </summary>
	public List<GameObject> attachedObstacles;
	public List<GameObject> attachedCoins;
	public List<GameObject> attachedDecors;
	/// <summary>
	/// The one power-up placed here, if any; OnDisable returns it to
	/// SpawningController.availablePowerUps.
	/// </summary>
	public GameObject attachedAbility;

	/// <summary>
	/// Set by PlatformScript from GameController.CURRENT_PATTERN_TYPE before spawning starts; it is
	/// passed to the obstacle getters and checked for TUNEL_STARTER in SpawnDecors.
	/// </summary>
	public PatternType currentPatternType = PatternType.CLASSIC;
	public PlatformTheme currentPlatformTheme;
    /// <summary>
    /// Handle of the running SpawningCoroutine. Non-null means a run is in progress, which
    /// IsSpawning reports and SpawnObjectsInPattern uses to refuse a second start.
    /// </summary>
    private IEnumerator spawningCoroutineVar;
    /// <summary>
    /// Cycles 1..15 over every coin this pattern spawns and is not reset in OnDisable, so the gold,
    /// silver and bronze cycle carries on when a pooled pattern is reused.
    /// </summary>
    private int counter;

	/// <summary>
	/// Returns everything this pattern placed by deactivating it, then clears the tracking lists so
	/// the next use starts empty.
	/// </summary>
	void OnDisable()
	{
		// Deactivating stops the spawning coroutine, so a reused pattern may spawn again.
		spawningCoroutineVar = null;
		for (int i = 0; i < attachedCoins.Count; i++)
		{
			if (attachedCoins[i] != null)
			{
				attachedCoins[i].SetActive(false);
				attachedCoins[i] = null;
			}
		}
		attachedCoins.Clear();
		
		for (int i = 0; i < attachedObstacles.Count; i++)
		{
			if (attachedObstacles[i] != null)
			{
				attachedObstacles[i].SetActive(false);
				attachedObstacles[i] = null;
			}
		}
		attachedObstacles.Clear();

        // The Contains check keeps the power-up from being added to the free list twice. A
        // power-up that is still active at this point counts as one MISSED_POWERUP objective point
        // before it is deactivated and freed.
        if (attachedAbility != null && !SpawningController.Instance.availablePowerUps.Contains(attachedAbility))
		{
            print("despawnujem ability " + attachedAbility.name);
            if (attachedAbility.activeSelf)
                ObjectivesController.Instance.AddValue(ObjectiveType.MISSED_POWERUP, 1);
			attachedAbility.SetActive(false);
			SpawningController.Instance.availablePowerUps.Add(attachedAbility);
			attachedAbility = null;
		}

		for (int i = 0; i < attachedDecors.Count; i++)
		{
			if (attachedDecors[i] != null)
			{
				attachedDecors[i].SetActive(false);
				attachedDecors[i] = null;
			}
		}
		attachedDecors.Clear();
	}

	public bool IsSpawning()
    {
		return (spawningCoroutineVar != null);
    }

	/// <summary>
	/// Repeated calls made while a run is in progress are ignored.
	/// </summary>
	public void SpawnObjectsInPattern()
    {
        if (spawningCoroutineVar == null)
        {
			spawningCoroutineVar = SpawningCoroutine();
			StartCoroutine(spawningCoroutineVar);
        }
    }

	/// <summary>
	/// Spreads the work over frames, one stage per yield: difficulty and decor, trip and spike
	/// obstacles, typed obstacles, coins, then a possible ability. The two trailing yields hold
	/// IsSpawning true for two more frames before the handle is cleared.
	/// </summary>
	private IEnumerator SpawningCoroutine()
    {
		// Each pattern spawned counts toward difficulty, which is capped at 5. Example: with
		// NEXT_DIFFICULTY 10 and an increment of 10, the 11th pattern raises the difficulty by one
		// and moves the threshold to 20, so the 21st raises it again.
		GameController.CURRENT_DIFFICULTY_COUNTER++;
		if(GameController.CURRENT_DIFFICULTY_COUNTER > GameController.NEXT_DIFFICULTY && GameController.GAME_DIFFICULTY < 5)
		{
			GameController.GAME_DIFFICULTY ++;
			GameController.NEXT_DIFFICULTY += GameController.DIFFICULTY_INCREMENTATOR;
		}
		SpawnDecors();

		yield return null;

		// Trip and spike obstacles are skipped entirely on ROCK, ROCK_TO_TEMPLE and WOODEN themes.
		if(currentPlatformTheme != PlatformTheme.ROCK && currentPlatformTheme != PlatformTheme.ROCK_TO_TEMPLE && currentPlatformTheme != PlatformTheme.WOODEN)
		{
			for (int i = 0; i < obstacleTripPositions.Length; i++)
			{
				GameObject go = SpawningController.Instance.GetSimpleTripObstacle();
				go.transform.position = obstacleTripPositions[i].transform.position;
				go.transform.rotation = obstacleTripPositions[i].transform.rotation;
				// The trip obstacle's first child is switched on each time, so a reused trip
				// obstacle shows it again.
				go.transform.GetChild(0).gameObject.SetActive(true);
				go.SetActive(true);
				attachedObstacles.Add(go);
			}

			for (int i = 0; i < obstacleSpikePositions.Length; i++)
			{
				GameObject go = SpawningController.Instance.GetSimpleSpikeObstacle();
				go.transform.position = obstacleSpikePositions[i].transform.position;
				go.transform.rotation = obstacleSpikePositions[i].transform.rotation;
				go.SetActive(true);
				attachedObstacles.Add(go);
			}
		}

		yield return null;

		// Typed obstacles appear in about 90% of patterns and always during the tutorial.
		if(Random.value > 0.1f || UIController.Instance.tutorialOn)
		{
			// maxAllowed is the budget of typed obstacles. At difficulty 0 it becomes 1 in the
			// tutorial, and otherwise 1 only about 10% of the time.
			int maxAllowed = GameController.GAME_DIFFICULTY;

			if(maxAllowed == 0)
			{
                if (UIController.Instance.tutorialOn)
                {
                    maxAllowed = 1;
                }
                else {
			        maxAllowed = Random.value > 0.9f ? 1 : 0;
                }
			}

			for (int i = 0; i < obstacleScriptsPositions.Length; i++)
			{
				// A slot fires with a chance that grows with the remaining budget. Example: with 6
				// slots and a budget of 2, the test is 2 >= 4 * r, which holds for r <= 0.5. With
				// a budget of 0, only r = 0 passes. At difficulty 0 or 1, any positive budget
				// fills slots in order until it is spent.
				if((maxAllowed >= (obstacleScriptsPositions.Length - maxAllowed) * Random.value)
					|| ((GameController.GAME_DIFFICULTY == 1 || GameController.GAME_DIFFICULTY == 0) && maxAllowed > 0) ){
						
					// In environment 4 each chosen slot gets a further 60% chance. The budget is
					// only spent when an obstacle is actually attempted.
					if(GameController.CURRENT_ENVIRONMENT != 4 || Random.value > 0.4f)
					{
						maxAllowed --;
						GameObject go = null;

						// JUMP and SLIDE keep the slot's isSmall flag, the _SMALL types force
						// small, and the RANDOM types pick jump or slide at 50/50.
						if(obstacleScriptsPositions[i].obstacleType == OBSTACLE_TYPE.JUMP)
                        {
                            go = SpawningController.Instance.GetSimpleJumpObstacle(obstacleScriptsPositions[i].isSmall, currentPatternType);
						}
                        else if(obstacleScriptsPositions[i].obstacleType == OBSTACLE_TYPE.SLIDE)
                        {
                            go = SpawningController.Instance.GetSimpleSlideObstacle(obstacleScriptsPositions[i].isSmall, currentPatternType);
						}
                        else if(obstacleScriptsPositions[i].obstacleType == OBSTACLE_TYPE.SLIDE_SMALL)
                        {
                            go = SpawningController.Instance.GetSimpleSlideObstacle(true, currentPatternType);
						}
                        else if(obstacleScriptsPositions[i].obstacleType == OBSTACLE_TYPE.JUMP_SMALL)
                        {
                            go = SpawningController.Instance.GetSimpleJumpObstacle(true, currentPatternType);
						}
                        else if(obstacleScriptsPositions[i].obstacleType == OBSTACLE_TYPE.RANDOM_SMALL)
                        {
							if (Random.value > 0.5f)
								go = SpawningController.Instance.GetSimpleJumpObstacle(true, currentPatternType);
							else
                                go = SpawningController.Instance.GetSimpleSlideObstacle(true, currentPatternType);
						}
                        else if (obstacleScriptsPositions[i].obstacleType == OBSTACLE_TYPE.RANDOM)
                        {
							if (Random.value > 0.5f)
								go = SpawningController.Instance.GetSimpleJumpObstacle(false, currentPatternType);
							else
                                go = SpawningController.Instance.GetSimpleSlideObstacle(false, currentPatternType);
						}

						// go stays null for any other obstacle type, which leaves the slot empty.
						// Unlike trip and spike obstacles, these are parented to the pattern.
						if(go != null)
						{
							go.transform.position = obstacleScriptsPositions[i].transform.position;
							go.transform.rotation = obstacleScriptsPositions[i].transform.rotation;
							go.transform.parent = transform;
							go.SetActive(true);

							attachedObstacles.Add(go);
						}
					}
				}
			}
		}

		yield return null;

		SpawnCoins();

		yield return null;

        // A power-up is attempted in 25% of patterns that have ability positions.
        if (positionsForAbility.Length > 0 && Random.value > 0.75f)
        {
            SpawnAbility();
        }

		yield return null;

		yield return null;

		spawningCoroutineVar = null;
	}

	/// <summary>
	/// Picks one route uniformly at random and places a pooled coin on each of its points, parented
	/// to the pattern.
	/// </summary>
	void SpawnCoins()
    {
        if (coinRoutes.Count == 0)
            return;
        int index = Random.Range(0, coinRoutes.Count);
		float degree = 0;
        float separation = 1.2f;
        float count = coinRoutes[index].coinPosition.Length;

        for (int i = 0; i < count; i++)
        {
            GameObject coin = SpawningController.Instance.GetFreeCoin();
            // counter runs 1..15 and then wraps. Positions 1-5 become gold and 6-10 become silver
            // when those kinds are enabled and the run distance passes their threshold, and all
            // other coins are bronze. Example: counter 7 with double coins unlocked gives silver;
            // if double is still locked, it falls to bronze.
            counter++;
            if (counter > 15)
            {
                counter = 1;
            }
            if (GameController.CAN_SPAWN_TRIPPLE && GameController.DISTANCE_FOR_ADDING_TRIPPLE < UIController.Instance.distanceRun && counter <= 5)
            {
                coin.tag = "GoldCoin";
                coin.GetComponent<Renderer>().material = SpawningController.Instance.coinGolden;
            }
            else if (GameController.CAN_SPAWN_DOUBLE && GameController.DISTANCE_FOR_ADDING_DOUBLE < UIController.Instance.distanceRun && counter <= 10 && counter > 5)
            {
                coin.tag = "SilverCoin";
                coin.GetComponent<Renderer>().material = SpawningController.Instance.coinSilver;
            }
            else
            {
                coin.tag = "BronzeCoin";
                coin.GetComponent<Renderer>().material = SpawningController.Instance.coinBronze;
            }
            coin.transform.parent = this.transform;
            coin.transform.position = coinRoutes[index].coinPosition[i].position;
            // Each coin is turned 15 degrees further on Y than the previous one on this route (0,
            // 15, 30, ...), with a fixed 90 degrees on Z.
            coin.transform.localRotation = Quaternion.Euler(0, degree, 90);
            
			degree += 15;

            attachedCoins.Add(coin);
        }
    }

	/// <summary>
	/// Stairs and zigurat shapes take priority over the environment. Otherwise the environment
	/// picks the decor set and writes GameController.CURRENT_PATTERN_TYPE. This pattern's own
	/// currentPatternType was copied before this runs, so that write affects patterns spawned after
	/// this one.
	/// </summary>
	void SpawnDecors()
	{
        print("current pattern type " + currentPatternType + " pattern shape " + patternShape);
		if(patternShape == PatternShape.STAIRS_UP)
		{
			GameObject go = SpawningController.Instance.GetJungleStairsUpDecor();
			// Stairs decor sits one unit below the pattern origin.
			go.transform.position = new Vector3(transform.position.x, transform.position.y - 1f, transform.position.z);
			go.transform.rotation = transform.rotation;
			go.transform.localScale = transform.localScale;
			go.SetActive(true);
			attachedDecors.Add(go);
		}
		else if(patternShape == PatternShape.STAIRS_DOWN)
		{
			GameObject go = SpawningController.Instance.GetJungleStairsDownDecor();
			go.transform.position = new Vector3(transform.position.x, transform.position.y - 1f, transform.position.z );
			go.transform.rotation = transform.rotation;
			go.transform.localScale = transform.localScale;
			go.SetActive(true);
			attachedDecors.Add(go);
		}
		else if(patternShape == PatternShape.ZIGURAT)
		{
			GameObject go = SpawningController.Instance.GetSeaTDecor();
			go.transform.position = transform.position;
			go.transform.rotation = transform.rotation;
			go.SetActive(true);
			attachedDecors.Add(go);
		}
		else if(GameController.CURRENT_ENVIRONMENT == 1)
        {
			if(patternShape == PatternShape.STRAIGHT)
			{
				GameObject go = SpawningController.Instance.GetSeaNormalDecor();
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);

				go = SpawningController.Instance.GetClassicDecor(1);
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);
			}
			else if(patternShape == PatternShape.CORNER)
			{
				GameObject go = SpawningController.Instance.GetSeaTDecor();
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);

				go = SpawningController.Instance.GetClassicDecor(2);
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.transform.localScale = transform.localScale;
				go.SetActive(true);
				attachedDecors.Add(go);
			}
			else if(patternShape == PatternShape.T)
			{
				GameObject go = SpawningController.Instance.GetSeaTDecor();
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);

				go = SpawningController.Instance.GetClassicDecor(3);
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.transform.localScale = transform.localScale;
				go.SetActive(true);
				attachedDecors.Add(go);
			}

			GameController.CURRENT_PATTERN_TYPE = PatternType.CLASSIC;
		}
		else if(GameController.CURRENT_ENVIRONMENT == 2)
		{
			if(patternShape == PatternShape.STRAIGHT)
			{
				GameObject go = SpawningController.Instance.GetSeaNormalDecor();
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);

				go = SpawningController.Instance.GetIslandsDecor(1);

				if(go != null)
				{
					go.transform.position = transform.position;
					go.transform.rotation = transform.rotation;
					go.SetActive(true);
					attachedDecors.Add(go);
				}
			}
			else if(patternShape == PatternShape.CORNER)
			{ 
				GameObject go = SpawningController.Instance.GetSeaTDecor();
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);

				go = SpawningController.Instance.GetIslandsDecor(2);
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.transform.localScale = transform.localScale;
				go.SetActive(true);
				attachedDecors.Add(go);
			}
			else if(patternShape == PatternShape.T)
			{
				GameObject go = SpawningController.Instance.GetSeaTDecor();
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);

				go = SpawningController.Instance.GetIslandsDecor(3);
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.SetActive(true);
				attachedDecors.Add(go);
			}

			GameController.CURRENT_PATTERN_TYPE = PatternType.ISLANDS;
		}
		else if(GameController.CURRENT_ENVIRONMENT == 3)
		{
			GameObject go = null;
			GameController.CURRENT_PATTERN_TYPE = PatternType.JUNGLE;
			if(patternShape == PatternShape.STRAIGHT)
			{
				go = SpawningController.Instance.GetJungleNormalDecor();
			}
			else if(patternShape == PatternShape.CORNER)
			{
				go = SpawningController.Instance.GetJungleCornerDecor();
			}
			else if(patternShape == PatternShape.T)
			{
				go = SpawningController.Instance.GetJungleTDecor();
			}
			else if(patternShape == PatternShape.STAIRS_UP)
			{
				go = SpawningController.Instance.GetJungleStairsUpDecor();
				GameController.CURRENT_PATTERN_TYPE = PatternType.STAIRS_UP;
			}

			go.transform.position = new Vector3(transform.position.x, transform.position.y - 0.75f, transform.position.z);
			go.transform.rotation = transform.rotation;
			go.transform.localScale = transform.localScale;
			go.SetActive(true);
			attachedDecors.Add(go);
		}
		else if(GameController.CURRENT_ENVIRONMENT == 4)
		{
			if(currentPatternType == PatternType.TUNEL_STARTER)
			{
				GameObject go = SpawningController.Instance.GetTunelStarter();
				go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				go.transform.rotation = transform.rotation;
				go.transform.localScale = transform.localScale;
				go.SetActive(true);
				attachedDecors.Add(go);
				GameController.CURRENT_PATTERN_TYPE = PatternType.TUNEL;
			}
			else
			{
				GameObject go = null;
				GameController.CURRENT_PATTERN_TYPE = PatternType.TUNEL;
				if(patternShape == PatternShape.CORNER)
				{
					go = SpawningController.Instance.GetTunelCornerDecor();

					// After more than 10 segments, a corner can end the tunnel when r * 20 > 20 -
					// SEGMENT_COUNTER. At 11 segments that needs r > 0.45 (about 55%), and at 15
					// it needs r > 0.25 (75%). Ending the tunnel hides the first child, returns
					// the environment to 3, clears CHANGING_FORWARD, resets the segment count and
					// marks the type CLASSIC.
					if(GameController.CURRENT_ENVIRONMENT == 4 && GameController.SEGMENT_COUNTER > 10 && Random.value * 20f > (20 - GameController.SEGMENT_COUNTER))
					{
						go.transform.GetChild(0).gameObject.SetActive(false);
						GameController.CURRENT_ENVIRONMENT = 3;

						if(GameController.CHANGING_FORWARD)
							GameController.CHANGING_FORWARD = false;

						GameController.SEGMENT_COUNTER = 0;
						GameController.CURRENT_PATTERN_TYPE = PatternType.CLASSIC;
					}
					else
						go.transform.GetChild(0).gameObject.SetActive(true);
				}
				else if(patternShape == PatternShape.T)
				{
					go = SpawningController.Instance.GetTunelTDecor();

					// Same exit test as the corner piece, but a T piece hides both its first and
					// second children on exit and re-enables both otherwise.
					if(GameController.CURRENT_ENVIRONMENT == 4 && GameController.SEGMENT_COUNTER > 10 && Random.value * 20f > (20 - GameController.SEGMENT_COUNTER))
					{
						go.transform.GetChild(0).gameObject.SetActive(false);
						go.transform.GetChild(1).gameObject.SetActive(false);
						GameController.CURRENT_ENVIRONMENT = 3;

						if(GameController.CHANGING_FORWARD)
							GameController.CHANGING_FORWARD = false;
						
						GameController.SEGMENT_COUNTER = 0;
						GameController.CURRENT_PATTERN_TYPE = PatternType.CLASSIC;
					}
					else
					{
						go.transform.GetChild(0).gameObject.SetActive(true);
						go.transform.GetChild(1).gameObject.SetActive(true);
					}

				}

				go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				go.transform.rotation = transform.rotation;
				go.transform.localScale = transform.localScale;
				go.SetActive(true);
				attachedDecors.Add(go);
			}
		}
	}

    /// <summary>
    /// GetRandomAbility may return null, and then nothing is placed. Otherwise the power-up goes to
    /// a random ability position, is recorded for OnDisable, and has its canBeSpawned flag cleared.
    /// </summary>
    void SpawnAbility()
    {
        GameObject freePowerUp = SpawningController.Instance.GetRandomAbility();

        if (freePowerUp != null)
        {
            int spawnPosition = Random.Range(0, positionsForAbility.Length);
            freePowerUp.transform.position = positionsForAbility[spawnPosition].transform.position;
            freePowerUp.gameObject.SetActive(true);
            attachedAbility = freePowerUp;
            freePowerUp.GetComponent<PowerUpsRotation>().canBeSpawned = false;
        }
    }
}
