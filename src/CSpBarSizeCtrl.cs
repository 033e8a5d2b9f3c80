/*
 * Sizes an SP bar so its width grows with the character's maximum SP, and sets its fill to current
 * SP over maximum SP. The item manager is fetched from the loaded character on first use. Each
 * enable resizes the bar at once if items are loaded, or else waits in a coroutine. With
 * isChangeMaxValue set, the bar also resizes whenever the maximum of the Sp item changes.
 */
using UnityEngine;
using UnityEngine.UI;
using PlatformerPro;
using System.Collections;

public class CSpBarSizeCtrl : MonoBehaviour
{
    public bool isChangeMaxValue = false;
    protected ItemManager _itemManager;
    protected ItemManager itemManager
    {
        get
        {
            if (_itemManager == null)
            {
                _itemManager = CharacterLoader.GetCharacterLoader().character.GetComponent<ItemManager>();
            }

            return _itemManager;
        }
    }

    private RectTransform _barBg;
    public RectTransform _barFg;
    public Image _fgImage;

    protected float maxValue = 100.0f;
    public float maxBarWidth = 300.0f;
    public float bgWidthPlus = 21.0f;

    void Awake()
    {
        _barBg = GetComponent<RectTransform>();
        maxValue = 100.0f;
    }

    void Start()
    {
        if (isChangeMaxValue && itemManager != null)
        {
            itemManager.ItemMaxUpdated += HandleItemChanged;
        }
    }

    void OnDestroy()
    {
        // Reads the backing field, so destruction never triggers a new lookup of the character.
        if (_itemManager != null)
        {
            _itemManager.ItemMaxUpdated -= HandleItemChanged;
        }
    }

    protected virtual void HandleItemChanged(object sender, ItemEventArgs e)
    {
        if (e.Type == "Sp")
        {
            ResizeBar();
        }
    }

    void OnEnable()
    {
        // Without a loaded character, nothing is sized and only a log line is written, so the bar
        // keeps its previous size.
        if (CharacterLoader.GetCharacterLoader().character)
        {
            if (itemManager.loaded)
            {
                ResizeBar();
            }
            else
            {
                StartCoroutine(WaitItemManagerLoaded());
            }
        }
        else
        {
            Debug.Log("character is null=====");
        }
    }

    IEnumerator WaitItemManagerLoaded()
    {
        while (!itemManager.loaded)
        {
            yield return null;
        }
        ResizeBar();
    }

    private void ResizeBar()
    {
        int maxSp = itemManager.ItemMax("Sp");
        // Width scales with maximum SP per 100 and is capped at maxBarWidth. A maximum of 60 gives
        // 180 of 300, and a maximum of 150 is capped at 300. The background adds bgWidthPlus.
        float bgSize = Mathf.Min(maxBarWidth, (maxSp / maxValue) * maxBarWidth);
        _barBg.sizeDelta = new Vector2(bgSize + bgWidthPlus, _barBg.sizeDelta.y);
        _barFg.sizeDelta = new Vector2(bgSize, _barFg.sizeDelta.y);

        // The fill is current SP over maximum SP: 30 of 60 gives 0.5.
        _fgImage.fillAmount = (float)itemManager.ItemCount("Sp") / maxSp;
    }
}
