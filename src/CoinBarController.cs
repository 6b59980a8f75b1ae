/*
 * Fills a UI ability bar by moving a mask's local y between -4.69 (empty) and 0.35 (full) as coins
 * land, and drains it while an ability runs. Each pickup takes a coin from a ring of 100 pooled
 * objects, places it at the matching UI-camera point and hands it to CoinMoveToBarScript, which
 * calls IncreaseCoinBar with the coin's value 1, 2 or 3 when it lands. Filling flags the bar,
 * starts the full-bar effects and, when no ability is active, calls
 * UIController.UseSpecialAbility. DecreaseCoinBar starts a per-frame drain, and near the bottom
 * TurnOffCurrentAbility clears the ability state in GameController.
 */
using UnityEngine;

public class CoinBarController : MonoBehaviour
{
     /// <summary>
     /// Assigned in Awake; with more than one bar in a scene, the one whose Awake runs last
     /// receives every landing coin.
     /// </summary>
     public static CoinBarController Instance;

    public Transform positionForCoinsToMove, uiMask;
    public float increaseValue;
    public GameObject coinToMovePrefab;
    public Camera mainCamera;
    public Camera uiCamera;
    public Transform semenoVrch;
    //colors
    public Color bronzeColor, silverColor, goldColor;
    //pool of coins for moving
    public GameObject[] poolOfCoins;
    //effects
    public ParticleSystem invulnerabilityGlow;
    public ParticleSystem magnetGlow;
    public Material invulnerabiltiyMaterial;
    public GameObject idolForMovingFromBarToPlayer;
    public GameObject fullBarEffektParticle;

    /// <summary>
    /// Mask local positions for the empty (y -4.69) and full (y 0.35) bar, built in Awake from the
    /// mask's scene x and z.
    /// </summary>
    private Vector3 _v3PositionOfEmptyCoinBar;
    private Vector3 _v3PositionOfFullCoinBar;
    /// <summary>
    /// Blocks IncreaseCoinBar until ResetBar or DecreaseCoinBar clears it.
    /// </summary>
    private bool _bIsFull = false;
    /// <summary>
    /// The number passed to DecreaseCoinBar; the drain tests it for 1 (magnet glow fade) and 2
    /// (invulnerability glow fade).
    /// </summary>
    private int _iCurrentAbility;
    private bool _bDecreasing;
    /// <summary>
    /// Slot handed out last; starting at 0 means the first coin used is slot 1.
    /// </summary>
    private int _iNextCoinIndex;
    private Color invulnerabilityStarterColor;

    void Awake()
    {
        Instance = this;

        //mask positions in bar
        _v3PositionOfEmptyCoinBar = new Vector3(uiMask.localPosition.x, -4.69f, uiMask.localPosition.z);
        _v3PositionOfFullCoinBar = new Vector3(uiMask.localPosition.x, 0.35f, uiMask.localPosition.z);
        // Tint put back on the invulnerability material each time the bar fills.
        invulnerabilityStarterColor = new Color32(27, 116, 120, 45);
    }

	void Start () 
    {
        //set ability bar always empty on begining
        uiMask.localPosition = _v3PositionOfEmptyCoinBar;
        fullBarEffektParticle.SetActive(false);
        // Replaces any inspector-assigned poolOfCoins with 100 new instances.
        InstantiatePoolOfCoins();
	}
	
	void Update () 
    {
        // A timeScale of 0 pauses the drain. The step is 0.025 per frame, not per second, so its
        // length depends on frame rate: from full 0.35 to the stop point -4.59 is 4.94 / 0.025,
        // about 198 frames.
        if(_bDecreasing && Time.timeScale!=0)
        { 
            uiMask.localPosition = new Vector3(uiMask.localPosition.x, uiMask.localPosition.y - 0.025f, uiMask.localPosition.z);

            // The drain ends 0.1 above empty and the mask stays there; the ability is turned off
            // and _bDecreasing cleared.
            if (uiMask.localPosition.y <= _v3PositionOfEmptyCoinBar.y + 0.1f)
            {
                TurnOffCurrentAbility();
                _bDecreasing = false;
            }
            else if(uiMask.localPosition.y<=-3.7f && _iCurrentAbility==2)
            {
                // Reached for ability 2 at y -3.7 or below; glow and tint fade with the mask as
                // 0.5*(y+4.7) and 0.15*(y+4.7), e.g. y -3.7 gives 0.5 and 0.15, y -4.5 gives 0.1
                // and 0.03.
                if (GameController.DISTANCE_WITH_INVULNERABILITY < 30)
                {
                    invulnerabilityGlow.startColor = new Color(1f, 0.55f, 0.12f, 0.5f*(uiMask.localPosition.y + 4.7f));
                    invulnerabiltiyMaterial.SetColor("_TintColor", new Color(0.5f, 0.2f, 0, 0.15f * (uiMask.localPosition.y + 4.7f)));
                }
            }
            else if(uiMask.localPosition.y <= -3.7f && _iCurrentAbility == 1 && !PlayerController.MAGNET_ON)
            {
                // Eases the magnet glow toward transparent white by a Time.deltaTime fraction of
                // the gap each frame.
                magnetGlow.startColor = Color.Lerp(magnetGlow.startColor ,new Color(1f, 1f, 1f, 0f), Time.deltaTime);
            }
        }


	}

    public void InstantiatePoolOfCoins()
    {
        // GetNextFreeCoin cycles this fixed pool, so a slot is handed out again after 100 further
        // coins, reactivated whether or not its earlier flight ended.
        poolOfCoins = new GameObject[100];
        for (int i = 0; i < 100; i++)
        {
            poolOfCoins[i] = Instantiate(coinToMovePrefab);
        }
    }

    public void ResetBar()
    {
        // Drops the mask straight to empty and clears _bIsFull; _bDecreasing keeps its value.
        uiMask.localPosition = _v3PositionOfEmptyCoinBar;
        if (UIController.Instance.currentActivePowerUp != null)
        {
            UIController.Instance.currentActivePowerUp.canRotate = false;
        }
        fullBarEffektParticle.SetActive(false);
        _bIsFull = false;
    }

    public void EmptyCoinBar(Vector3 starterPos)
    {
        idolForMovingFromBarToPlayer.SetActive(true);
        // Maps starterPos from the UI camera to the main camera through screen space, the reverse
        // of the coin mapping; the UI depth becomes the main-camera depth.
        Vector3 targetPos = uiCamera.WorldToScreenPoint(starterPos);
        idolForMovingFromBarToPlayer.transform.position = mainCamera.ScreenToWorldPoint(targetPos);
        // The bar is emptied before the idol flies, so the charge is spent at once;
        // IdolMovingScript calls UIController.AddIdol when its flight ends.
        ResetBar();
        idolForMovingFromBarToPlayer.GetComponent<IdolMovingScript>().StartMoving();
    }

    /// <summary>
    /// Only flags the drain, which Update performs. Clearing _bIsFull lets coins keep adding to the
    /// bar while it drains.
    /// </summary>
    public void DecreaseCoinBar(int currentAbility)
    {
        _iCurrentAbility = currentAbility;
        _bDecreasing = true;
        _bIsFull = false;
    }

    public bool IsBarFull()
    {
        return _bIsFull;
    }

    public void TurnOffCurrentAbility()
    {
        // Chooses by GameController.PLAYER_ABILITY, not _iCurrentAbility; each of the four listed
        // cases clears PLAYER_ABILITY_ACTIVE.
        switch (GameController.PLAYER_ABILITY)
        {
            case PlayerAbility.Magnet:
                if (!PlayerController.MAGNET_ON)
                {
                    AudioControllerScript.Instance.StopMagnetActive();
                    UIController.Instance.playerController.DisableMagnet(false);
                }
                GameController.PLAYER_ABILITY_ACTIVE = false;
                break;
            case PlayerAbility.Invulnerability:
                // The player's invulnerability is ended only while DISTANCE_WITH_INVULNERABILITY
                // is under 20; otherwise only the active flag is cleared.
                if (GameController.DISTANCE_WITH_INVULNERABILITY < 20)
                {
                    print("vypinam invulnerabilitu");
                    PlayerController.ANIM.SetTrigger("run");
				    PlayerController.ANIM.SetBool("InvulnerabilityOn", false);
                    UIController.Instance.playerController.DisableInvulnerability(true);
                    AudioControllerScript.Instance.StopInvulnerabilityActive();
                }
                GameController.PLAYER_ABILITY_ACTIVE = false;
                break;
            case PlayerAbility.Immortality:
                GameController.PLAYER_ABILITY_ACTIVE = false;
                break;
            case PlayerAbility.CoinUpgrade:
                GameController.PLAYER_ABILITY_ACTIVE = false;
                break;

        }
        fullBarEffektParticle.gameObject.SetActive(false);
        // Dereferenced without a check, so currentActivePowerUp must be set whenever a drain ends.
        UIController.Instance.currentActivePowerUp.canRotate = false;
    }

    public GameObject GetNextFreeCoin()
    {
        // Pre-increment with wrap gives 1, 2, ..., 99, 0, 1, ..., so slot 0 is first used on the
        // 100th call.
        _iNextCoinIndex++;
        if (_iNextCoinIndex >= 100)
            _iNextCoinIndex = 0;
        // Scale is restored because FallInBar shrinks a coin to 0.4 before it is deactivated.
        poolOfCoins[_iNextCoinIndex].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        poolOfCoins[_iNextCoinIndex].SetActive(true);
        return poolOfCoins[_iNextCoinIndex];
    }

    //add one coin for ability bar
    public void AddCoinBronze(Vector3 coinPlace)
    {
        GameObject coin = GetNextFreeCoin();
        coin.GetComponent<tk2dSprite>().color = bronzeColor;
        // Goes from main-camera world to UI-camera world through screen space, so the coin starts
        // where the pickup showed on screen.
        Vector3 coinPos = mainCamera.WorldToScreenPoint(coinPlace);
        coin.transform.position = uiCamera.ScreenToWorldPoint(coinPos);
        // The last argument is the bar value (bronze 1, silver 2, gold 3), returned later as
        // IncreaseCoinBar's value.
        coin.GetComponent<CoinMoveToBarScript>().MoveToBarPosition(positionForCoinsToMove.position, semenoVrch, 1);
    }

    public void AddCoinSilver(Vector3 coinPlace)
    {
        GameObject coin = GetNextFreeCoin();
        coin.GetComponent<tk2dSprite>().color = silverColor;
        Vector3 coinPos = mainCamera.WorldToScreenPoint(coinPlace);
        coin.transform.position = uiCamera.ScreenToWorldPoint(coinPos);
        coin.GetComponent<CoinMoveToBarScript>().MoveToBarPosition(positionForCoinsToMove.position, semenoVrch, 2);
    }

    public void AddCoinGold(Vector3 coinPlace)
    {
        GameObject coin = GetNextFreeCoin();
        coin.GetComponent<tk2dSprite>().color = goldColor;
        Vector3 coinPos = mainCamera.WorldToScreenPoint(coinPlace);
        coin.transform.position = uiCamera.ScreenToWorldPoint(coinPos);
        coin.GetComponent<CoinMoveToBarScript>().MoveToBarPosition(positionForCoinsToMove.position, semenoVrch, 3);
    }


    //increase ability bar
    public void IncreaseCoinBar(float value)
    {
        // No fill once the player is dead or burned; coins still in flight land without effect.
        if((PlayerController.PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.DEAD || PlayerController.PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.BURNED))
        {
            return;
        }

        if (_bIsFull)
        {
            return;
        }

        // Halves the coin's value when this holds, e.g. gold 3 becomes 1.5, so the mask rises by
        // increaseValue*1.5.
        if (PlayerController.MAGNET_ON || PlayerController.ANIM)
        {
            value *= 0.5f;
        }

        //edit canvas and increase scroll by the coin's value, no higher than full
        uiMask.localPosition = new Vector3(uiMask.localPosition.x, Mathf.Min(uiMask.localPosition.y + increaseValue * value, _v3PositionOfFullCoinBar.y), uiMask.localPosition.z);

        // The line above caps y at 0.35, so this holds exactly on filling, e.g. increaseValue 0.1
        // with silver 2 adds 0.2. While draining, _bIsFull stays false, so later coins can run
        // this block again.
        if (uiMask.localPosition.y >= _v3PositionOfFullCoinBar.y)
        {
            if (!_bDecreasing)
            {
                _bIsFull = true;
            }
            UIController.Instance.currentActivePowerUp.canRotate = true;
            fullBarEffektParticle.SetActive(true);
            invulnerabilityGlow.startColor = new Color32(83, 102, 197, 255);
            invulnerabiltiyMaterial.color = invulnerabilityStarterColor;
            magnetGlow.startColor = new Color32(255, 171, 146, 255);

            //if there is no current active ability, automatically use this one
            if (!GameController.PLAYER_ABILITY_ACTIVE)
            {
                // Auto-use and the ready sound happen only when no ability is active; otherwise
                // the bar simply stays full.
                UIController.Instance.UseSpecialAbility();
                AudioControllerScript.Instance.PlayAbilityReady();
            }
        }
    }
}
