/*
 * Handles a character entering the trigger by checking held items and the equipped bag item, then
 * either shows a localized popup or fires the event activator. The first entry caches the
 * character's ItemManager. The bag manager and popup come from singletons read in Start, so
 * EnterTriggerCharacter relies on Start having run.
 */
using UnityEngine;
using PlatformerPro;
using I2.Loc;

public class CCoffine : MonoBehaviour
{
    const string MsgId_withoutRoninNote = "Message/Msg_Coffin_01";
    const string MsgId_alreadyGetItem = "Message/Msg_Mirror";

    public string _acquiredItemId;
    public string _requiredItemId;
    public string _requiredMsgId;

    public EventActivator _eventActivator;
    protected CBagItemManager _bagItemManager;
    protected ItemManager _itemManager;
    protected CMessagePopup _messagePopup;

    void Start()
    {
        _bagItemManager = CBagItemManager._instance;
        _messagePopup = CMessagePopup.instance;
    }

    public void EnterTriggerCharacter(Character character)
    {
        if (_itemManager == null)
        {
            _itemManager = character.GetComponentInChildren<ItemManager>();
        }

        if (!_itemManager.HasItem("RoninNote"))
        {
            _messagePopup.ShowPopup(ScriptLocalization.Get(MsgId_withoutRoninNote), null);
            return;
        }

        // Once the acquired item is held, every later entry only shows the already-obtained
        // message. Until then the required item must be the equipped bag item before the event
        // fires; any other item shows the configured message.
        if (!_itemManager.HasItem(_acquiredItemId))
        {
            if (_bagItemManager.EquippedItemId != _requiredItemId)
            {
                _messagePopup.ShowPopup(ScriptLocalization.Get("Message/" + _requiredMsgId), null);
            }
            else
            {
                _eventActivator.ActivateTrigger();
            }
        }
        else
        {
            _messagePopup.ShowPopup(ScriptLocalization.Get(MsgId_alreadyGetItem), null);
        }
    }
}
