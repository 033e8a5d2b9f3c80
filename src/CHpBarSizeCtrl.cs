/*
 * Sizes a health bar to the character's max health and fills it with current health. The
 * foreground width scales so that maxValue health spans maxBarWidth, capped there, and the
 * background is wider by bgWidthPlus. Sizing runs on enable, once the character has loaded, and on
 * max-health changes when isChangeMaxValue is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using PlatformerPro;

public class CHpBarSizeCtrl : MonoBehaviour {

    public bool isChangeMaxValue = false;
    public Character _character;
    public CharacterHealth _characterHealth;

    /// <summary>
    /// Taken from this object's own RectTransform in Awake.
    /// </summary>
    private RectTransform _barBg;
    public RectTransform _barFg;
    public Image _fgImage;

    protected float maxValue = 100f;
    public float maxBarWidth = 300f;
    public float bgWidthPlus = 21f;

    void Awake() {
        _barBg = GetComponent<RectTransform>();

        maxValue = 100;
    }

    void Start() {
        // Subscribed only when isChangeMaxValue is set. The removal in OnDestroy does nothing
        // otherwise.
        if (isChangeMaxValue && _characterHealth != null) {
            _characterHealth.MaxValuesUpdated += OnMaxValueChanged;
        }
    }

    void OnDestroy() {
        if (_characterHealth != null) {
            _characterHealth.MaxValuesUpdated -= OnMaxValueChanged;
        }
    }

    protected virtual void OnMaxValueChanged(object sender, HealedEventArgs e) {
        ResizeBarImages();
    }


    void OnEnable() {
        // Falls back to the character the loader holds when none is assigned.
        if (_character == null) {
            _character = CharacterLoader.GetCharacterLoader().character;
        }

        if (_character) {
            if (_character.IsLoaded) {
                ResizeBarImages();
            }
            else {
                // Polls each frame until the character reports loaded, then sizes the bar.
                StartCoroutine(WaitCharacterLoaded());
            }

            ResizeBarImages();
        }
    }

    IEnumerator WaitCharacterLoaded() {
        while (!_character.IsLoaded) {
            yield return null;
        }

        ResizeBarImages();
    }

    private void ResizeBarImages() {
        int maxHealth = _characterHealth.MaxHealth;
        
        // maxHealth is divided by the float maxValue, so nothing is truncated. Example: a max
        // health of 60 gives 0.6 × 300 = 180 wide and a 201-wide background, while 150 is capped
        // at 300.
        float barWidth = Mathf.Min(maxBarWidth, (maxHealth / maxValue) * maxBarWidth);
        _barBg.sizeDelta = new Vector2(barWidth + bgWidthPlus, _barBg.sizeDelta.y);
        _barFg.sizeDelta = new Vector2(barWidth, _barFg.sizeDelta.y);

        _fgImage.fillAmount = _characterHealth.CurrentHealthAsPercentage;
    }

}
