/*
 * Routes each trigger the player's capsule enters to the game's controllers, picking the handling
 * by the other collider's tag. The tags cover spawning and hiding platforms, hazards judged
 * against the player's current state, power-ups and coins that update UI, objectives and audio,
 * and tunnel and tutorial markers. Entering a RotationPlace records revive data. Leaving it
 * attempts the turn and records whether the player missed it or turned the wrong way. The public
 * event methods forward to the PlayerController methods of the same name.
 */
using UnityEngine;

public class PlayerTriggerScript : MonoBehaviour {

    /// <summary>
    /// Not assigned in this class; its center is moved every frame in Update.
    /// </summary>
    public CapsuleCollider col;
    public Transform _hipsPosition;

    public PlayerController playerController;
	// Use this for initialization
	void Start () {
        // Cached once here; nearly every trigger branch and all forwarding methods use it.
        playerController = GetComponentInParent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
        // Keeps the capsule at the hips' local height so it rises and falls with them; x and z
        // stay at 0.
        col.center = new Vector3(0, _hipsPosition.localPosition.y, 0);
	}

    void OnTriggerEnter(Collider other)
    {
        // Tags are tested in order and only the first matching branch runs. The three spawn
        // branches differ in the end index and flag passed on: Forward uses index 0 with false,
        // Stairs index 0 with true, Left index 1 with false.
        if (other.tag == "SpawnForward")
        {
            print ("--------------SPAWNUJEM z " + other.transform.parent.name);
            SpawningController.Instance.SpawnNextPlatform( other.GetComponentInParent<PlatformScript>().endOfPlatformPosition[0],false);
            playerController.RefreshInvulnerabilityRoads();
            // Hiding the spawn trigger keeps the same platform from spawning a second one.
            other.gameObject.SetActive(false);
            // Forward and Left spawns clear both revive flags; the Stairs branch leaves them as
            // they are.
            playerController.diedAfterDidntRotate = false;
            playerController.rotate180degreesOnRevive = false;
        }
        else if (other.tag == "SpawnStairs")
        {
            print("--------------SPAWNUJEM z " + other.transform.parent.name);
            SpawningController.Instance.SpawnNextPlatform(other.GetComponentInParent<PlatformScript>().endOfPlatformPosition[0],true);
            playerController.RefreshInvulnerabilityRoads();
            other.gameObject.SetActive(false);
        }
        else if (other.tag == "SpawnLeft")
        {
            print("--------------SPAWNUJEM z " + other.transform.parent.name);
            SpawningController.Instance.SpawnNextPlatform(other.GetComponentInParent<PlatformScript>().endOfPlatformPosition[1],false);
            other.gameObject.SetActive(false);
            playerController.diedAfterDidntRotate = false;
            playerController.rotate180degreesOnRevive = false;
        }
        else if (other.tag == "Despawn")
        {
            // Hides the whole platform that owns the trigger, not only the trigger object.
            other.gameObject.GetComponentInParent<PlatformScript>().gameObject.SetActive(false);
        }
        else if(other.tag == "RotationPlace")
        {
            print("is in rotate pos");
            GetComponentInParent<PlayerController>().isInRotatePos = true;
            playerController.transformToPlaceOnRevive = other.transform;
            // A parent x scale of exactly 1 means the corner turns right (false); any other value,
            // such as -1, means left.
            playerController.rotateleftOnRevive = other.transform.parent.transform.localScale.x == 1? false: true;

        }
        else if (other.tag == "Slide")
        {
            // Slide obstacles kill unless sliding, Jump ones unless jumping, and JumpOrSlide ones
            // unless in either state.
            if (playerController.playerState != PLAYER_STATE.SLIDING)
            {
                playerController.PlayerDie(false);
            }
        }
        else if (other.tag == "Jump")
        {
            if (playerController.playerState != PLAYER_STATE.JUMPING)
            {
                playerController.PlayerDie(false);
            }
        }
        else if (other.tag == "Flames")
        {
            // Flames use the JumpOrSlide test but burn the player instead of killing.
            if (playerController.playerState != PLAYER_STATE.JUMPING && playerController.playerState != PLAYER_STATE.SLIDING)
            {
                playerController.PLayerBurn();
            }
        }
        else if (other.tag == "JumpOrSlide")
        {
            if (playerController.playerState != PLAYER_STATE.JUMPING && playerController.playerState != PLAYER_STATE.SLIDING)
            {
                playerController.PlayerDie(false);
            }
        }else if (other.tag == "SpikeTrigger")
        {
            other.gameObject.GetComponentInParent<SpikeTrigger>().SpikeIn();
            AudioControllerScript.Instance.PlayOstne();
        }
        else if (other.tag == "Idol")
        {
            print("idol hit");
            other.gameObject.SetActive(false);
            UIController.Instance.AddIdol();
            // The current run distance is stored as the mark of the last power-up, then both the
            // specific and the general power-up counters go up by 1.
            ObjectivesController.Instance.distanceWithoutPowerUp = UIController.Instance.distanceRun;
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_IDOL, 1);
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_POWER_UP, 1);
            AudioControllerScript.Instance.PlayCollectPowerUp();
        }
        else if (other.tag == "Magnet")
        {
            print("Magnet hit");
            other.gameObject.SetActive(false);
            playerController.ActivateMagnet(true);
            ObjectivesController.Instance.distanceWithoutPowerUp = UIController.Instance.distanceRun;
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_MAGNET, 1);
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_POWER_UP, 1);
            AudioControllerScript.Instance.PlayCollectPowerUp();
        }
        else if (other.tag == "BronzeCoin")
        {
            // A coin is only collected when neither the PlayerController magnet nor the Magnet
            // ability is active; otherwise it stays in place.
            if (!PlayerController.MAGNET_ON)
            {
                // While the Magnet ability is active, coins are left to the magnet.
                if (!GameController.PLAYER_ABILITY_ACTIVE || GameController.PLAYER_ABILITY != PlayerAbility.Magnet)
                {
                    // Detaching keeps the coin's world position, which is then handed to the coin
                    // bar before the coin is hidden.
                    other.transform.parent = null;
                    CoinBarController.Instance.AddCoinBronze(other.transform.position);
                    UIController.Instance.AddCoinBronze();
                    other.gameObject.SetActive(false);
                    AudioControllerScript.Instance.PlayCoinSound();
                }
            }
            
            // Updated on every coin contact, whether or not the coin was collected.
            ObjectivesController.Instance.distanceWithoutCoin = UIController.Instance.distanceRun;
        }
        else if (other.tag == "SilverCoin")
        {
            if (!PlayerController.MAGNET_ON)
            {
                if (!GameController.PLAYER_ABILITY_ACTIVE || GameController.PLAYER_ABILITY != PlayerAbility.Magnet)
                {
                    other.transform.parent = null;
                    CoinBarController.Instance.AddCoinSilver(other.transform.position);
                    UIController.Instance.AddCoinSilver();
                    other.gameObject.SetActive(false);
                    AudioControllerScript.Instance.PlayCoinSound();
                }
            }
            ObjectivesController.Instance.distanceWithoutCoin = UIController.Instance.distanceRun;
        }
        else if (other.tag == "GoldCoin")
        {
            if (!PlayerController.MAGNET_ON)
            {
                if (!GameController.PLAYER_ABILITY_ACTIVE || GameController.PLAYER_ABILITY != PlayerAbility.Magnet)
                {
                    other.transform.parent = null;
                    CoinBarController.Instance.AddCoinGold(other.transform.position);
                    UIController.Instance.AddCoinGold();
                    other.gameObject.SetActive(false);
                    AudioControllerScript.Instance.PlayCoinSound();
                }
            }
            ObjectivesController.Instance.distanceWithoutCoin = UIController.Instance.distanceRun;
        }
        else if (other.tag == "Stumble")
        {
            print("rock hit");
            playerController.PLayerTrip();
        }
        else if (other.tag == "Explosion")
        {
            print("bomb hit");
            // Plays the first ParticleSystem under the bomb's parent. This death passes true,
            // unlike the obstacle deaths, which pass false.
            other.transform.parent.GetComponentInChildren<ParticleSystem>().Play();
            other.gameObject.SetActive(false);
            playerController.PlayerDie(true);
            ObjectivesController.Instance.AddValue(ObjectiveType.HIT_BOMB, 1);
            AudioControllerScript.Instance.PlayExplosion();
        }
        else if (other.tag == "Invulnerability")
        {
            print("Invulnerability hit");
            other.gameObject.SetActive(false);
            playerController.ActivateInvulnerability();
            ObjectivesController.Instance.distanceWithoutPowerUp = UIController.Instance.distanceRun;
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_INVULNERABILITY, 1);
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_POWER_UP, 1);
            AudioControllerScript.Instance.PlayCollectPowerUp();
        }
        else if (other.tag == "TunelIn")
        {
            print("Tunel in" );
            // Only reports the tunnel entry; there is no matching exit tag here.
            SpawningController.Instance.TunelEnter();
        }
        else if (other.tag == "TutorialJump")
        {
            UIController.Instance.NextTutorialStage();
        }


    }

    /// <summary>
    /// Only RotationPlace exits matter. The corner is hidden so it can fire once, then RotatePlayer
    /// tries a 90 degree turn using the same scale-based direction as on entry.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "RotationPlace")
        {
            print("com to tolko triggerujem");
            other.gameObject.SetActive(false);


            bool rotatedLeft = false;
            bool rotate = playerController.RotatePlayer(new Vector3(0, 90, 0), other.transform.parent.transform.localScale.x == 1 ? false : true, out rotatedLeft);
            playerController.isInRotatePos = false;

            // A false result means no turn happened, so the player is marked to revive at this
            // corner facing its direction.
            if (!rotate)
            {
                print("tuna volam?");
                playerController.transformToPlaceOnRevive = other.transform;
                playerController.diedAfterDidntRotate = true;
                playerController.rotateleftOnRevive = other.transform.parent.transform.localScale.x == 1 ? false : true;
            }
            else if (rotate)
            {
                // Maps both sides to 0 or 1; a mismatch means the player turned, but the wrong
                // way, e.g. rotatedLeft true on a scale 1 corner.
                if ((rotatedLeft ? 1 : 0) != (other.transform.parent.transform.localScale.x == 1 ? 0 : 1) )
                {
                    print("otocil som sa do zlej strany");
                    // A wrong-way turn also sets a 180 degree rotation for the revive.
                    playerController.transformToPlaceOnRevive = other.transform;
                    playerController.diedAfterDidntRotate = true;
                    playerController.rotate180degreesOnRevive = true;
                }
            }

        }
    }


       
    /// <summary>
    /// Forwarding methods that other code can call on this object to reach the parent
    /// PlayerController.
    /// </summary>
    public void JumpStartedEvent()
    {
        playerController.JumpStartedEvent();
    }

    public void EventEndOfMovingUp()
    {
        playerController.EventEndOfMovingUp();   
    }

    public void JumpEndedEvent()
    {
        playerController.JumpEndedEvent();
    }

    public void SlideStartedEvent()
    {
        playerController.SlideStartedEvent();

    }

    public void SlideEndedEvent()
    {
        playerController.SlideEndedEvent();
    }

    public void PlayerDieEvent()
    {
        // Calls PlayerDie without the argument the trigger branches pass.
        playerController.PlayerDie();
    }
    
}
