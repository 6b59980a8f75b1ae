/*
 * Plays the game's audio through four AudioSources: one looping music source, one shared source
 * for one-shot effects, and two looping sources of their own. The magnet and invulnerability loops
 * can therefore start and stop without cutting each other or any effect. Awake publishes the
 * singleton and Start begins the menu music. Update then copies the slider values into the volumes
 * every frame, so a slider change is heard on the next frame.
 */
using UnityEngine;

/// <summary>
/// The sound singleton. Music loops on its source, effects play once on theirs, and the magnet and
/// invulnerability loops each have their own. The options sliders set the music and effects volumes.
/// </summary>
public class AudioControllerScript : MonoBehaviour {

    /// <summary>
    /// Assigned in each Awake, so if a second instance exists, the last one to wake wins, and a
    /// caller that runs before any Awake finds it null.
    /// </summary>
    public static AudioControllerScript Instance;

    [Header("Sources")]
    public AudioSource musicSource;
    public AudioSource effectsSource;
    public AudioSource magnetSource;
    public AudioSource invulnerabilitySource;

    [Header("Options sliders")]
    public SliderScript musicSlider;
    public SliderScript soundSlider;

    [Header("Music")]
    public AudioClip menuMusic;
    public AudioClip gameMusic;

    [Header("Loops")]
    public AudioClip magnetActive;
    public AudioClip invulnerabilityActive;

    [Header("Sounds")]
    public AudioClip clickButton;
    public AudioClip coinSound;
    public AudioClip collectPowerUp;
    public AudioClip explosion;
    public AudioClip ostne;
    public AudioClip burn;
    public AudioClip damage;
    public AudioClip waterSplash;
    public AudioClip jump;
    public AudioClip slide;
    public AudioClip abilityReady;
    public AudioClip stamp;
    public AudioClip newRecord;
    public AudioClip changeOutfit;
    public AudioClip multiplier;
    public AudioClip achievement;
    public AudioClip x;
    // One per objective slot.
    public AudioClip[] fajka;

    void Awake() {
        Instance = this;
    }

    void Start() {
        PlayMenuMusic();
    }

    void Update() {
        musicSource.volume = musicSlider.range;
        // The sound slider drives the effects source and both loop sources, so the magnet and
        // invulnerability loops follow the effects volume, not the music volume.
        effectsSource.volume = soundSlider.range;
        magnetSource.volume = soundSlider.range;
        invulnerabilitySource.volume = soundSlider.range;
    }

    //music
    public void PlayMenuMusic() {
        PlayMusic(menuMusic);
    }

    public void PlayGameMusic() {
        PlayMusic(gameMusic);
    }

    private void PlayMusic(AudioClip clip) {
        // Swapping the clip and calling Play restarts the track from its start, so switching from
        // menu music to game music replaces it at once rather than queueing it.
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
    }

    //loops
    public void PlayMagnetActive() {
        magnetSource.clip = magnetActive;
        magnetSource.loop = true;
        magnetSource.Play();
    }

    public void StopMagnetActive() {
        // Stop affects only this source, so the invulnerability loop and any one-shot effects keep
        // playing.
        magnetSource.Stop();
    }

    public void PlayInvulnerabilityActive() {
        invulnerabilitySource.clip = invulnerabilityActive;
        invulnerabilitySource.loop = true;
        invulnerabilitySource.Play();
    }

    public void StopInvulnerabilityActive() {
        invulnerabilitySource.Stop();
    }

    //effects
    public void PlayClickButton() {
        // PlayOneShot mixes each sound on top of whatever the source is already playing, so rapid
        // effects such as a stream of coins overlap instead of cutting each other off, and the
        // source's clip stays unchanged.
        effectsSource.PlayOneShot(clickButton);
    }

    public void PlayCoinSound() {
        effectsSource.PlayOneShot(coinSound);
    }

    public void PlayCollectPowerUp() {
        effectsSource.PlayOneShot(collectPowerUp);
    }

    public void PlayExplosion() {
        effectsSource.PlayOneShot(explosion);
    }

    public void PlayOstne() {
        effectsSource.PlayOneShot(ostne);
    }

    public void PlayBurn() {
        effectsSource.PlayOneShot(burn);
    }

    public void PlayDamage() {
        effectsSource.PlayOneShot(damage);
    }

    public void PlayWaterSplash() {
        effectsSource.PlayOneShot(waterSplash);
    }

    public void PlayJump() {
        effectsSource.PlayOneShot(jump);
    }

    public void PlaySlide() {
        effectsSource.PlayOneShot(slide);
    }

    public void PlayAbilityReady() {
        effectsSource.PlayOneShot(abilityReady);
    }

    public void PlayStamp() {
        effectsSource.PlayOneShot(stamp);
    }

    public void PLayNewRecord() {
        effectsSource.PlayOneShot(newRecord);
    }

    public void PLayChangeOutfit() {
        effectsSource.PlayOneShot(changeOutfit);
    }

    public void PlayMultiplier() {
        effectsSource.PlayOneShot(multiplier);
    }

    public void PlayAchievement() {
        effectsSource.PlayOneShot(achievement);
    }

    public void PlayX() {
        effectsSource.PlayOneShot(x);
    }

    public void PlayFajka(int slot) {
        // The slot indexes the array directly, so a slot outside its length throws
        // IndexOutOfRangeException.
        effectsSource.PlayOneShot(fajka[slot]);
    }
}
