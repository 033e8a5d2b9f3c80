using UnityEngine;
using PlatformerPro;

public class CDieEventHandler : MonoBehaviour
{
	public GameObject _deathBg;

    public GameObject _reviveRespawnPoint;
    public SpriteRenderer _spriteRenderer;
    public CFogCtrl _fogCtrl;
    public GameObject _mainUI;
	[HideInInspector] public bool _isSwimming;
	[HideInInspector] public SpecialMovement_Swim _swimMovement;

    public void ShowDieDialog()
    {
#if GR_AREA
		CWaterController waterController = GetComponentInParent<CWaterController>();
		if(waterController)
		{
			_reviveRespawnPoint.transform.position = waterController.chracterPosAfterMove;
		}
		else
		{
			_reviveRespawnPoint.transform.position = gameObject.transform.position;
		}
#else
        _reviveRespawnPoint.transform.position = gameObject.transform.position;
#endif
        _reviveRespawnPoint.GetComponent<RespawnPoint>().isFog = _fogCtrl._isFog;

        CMainButtonCtrl.instance.SetInteractable(false);
        CCommonUIReference.Instance.HideControllerUI();

#if GR_AREA
        CCommonUIReference.Instance.HideReviveReflasher();
#endif

		// 저승길 가기전 Bg
		_deathBg.SetActive(true);
		
		iTween.FadeFrom(_deathBg, iTween.Hash("alpha", 0f,
		                                      "easeType",
		                                      "easeInOutSine",
		                                      "ignoretimescale", true,
		                                      "time", 2f,
		                                      "delay", 0.1f,
		                                      "oncomplete", "CompleteTime",
		                                      "oncompletetarget", gameObject));
		
		_mainUI.SetActive(false);
		
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.6f,
                                               "to", 0f,
                                               "easeType",
                                               "easeInOutQuart", 
                                               "ignoretimescale", true,
                                               "time", 3f,
                                               "onupdate",
                                               "OnUpdateTime"));

        _spriteRenderer.sortingLayerName = "Foreground";
        _spriteRenderer.sortingOrder = 1001;
    }

    private void OnUpdateTime(float time)
    {
        Time.timeScale = time;
    }

	private void CompleteTime()
	{
        CDieDialog.instance.ShowDieDialog(this);

        Character character = CharacterLoader.GetCharacterLoader().character;
        DamageMovement_AnimationWithBobble dm = (DamageMovement_AnimationWithBobble)character.DeathMovement;
        dm.StopFall = true;
	}

    public void ReviveCharacter()
	{
        _spriteRenderer.sortingLayerName = "Character";
        _spriteRenderer.sortingOrder = 100;

        _mainUI.SetActive(true);

        CDieDialog.instance.HideDidDialog();

        Character character = gameObject.GetComponentInParent<Character>();
        CharacterHealthV2 _characterHealth = character.GetComponent<CharacterHealthV2>();
        
        LevelManager.Instance.RespawnCharacter(character, _reviveRespawnPoint.GetComponent<RespawnPoint>());
        _characterHealth.Revive();

        _deathBg.SetActive(false);

        CMainButtonCtrl.instance.SetInteractable(true);
        CCommonUIReference.Instance.ShowControllerUI();

#if GR_AREA
        CCommonUIReference.Instance.HideReviveReflasher();
#endif
        
        PlatformerPro.MusicPlayer.instance.PlayAreaMusic();

		// 저승에서 부활하는 시점에 맞지않아 임시방편
		if(_isSwimming && _swimMovement)
		{
            _swimMovement.StartSwim();
		}
	}
}
