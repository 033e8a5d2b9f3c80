/*
 * Adds Mp on a fixed interval while a ring is active in the sibling ActivationGroup. Init maps
 * each ring's item id to its charge interval. ApplyRing reads the first active item and sets the
 * interval, either immediately or once the group reports it has loaded. Every activation change
 * empties Mp and reapplies the ring. Each charge adds 2 Mp instead of 1 while a MoonCrystal is
 * held, using the default amounts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PlatformerPro
{
    public class CMpChargerByRing : MonoBehaviour
    {
        public RingAttack[] _ringAttacks;
        public int _mpAmount = 1;
		public int _mpAmountHaveMoonCrystal = 2;
        protected float chargeTime;
        protected float chargeTimer;
        protected ActivationGroup _activationGroup;
        protected ItemManager _itemManager; // 경우에 따라 사용
        protected Dictionary<string, float> _mpChargeTimeDic;

        protected bool hasRing;

        // Use this for initialization
        void Start()
        {
            Init();
        }

        // Update is called once per frame
        void Update()
        {
            if (hasRing)
            {
                // With a zero interval the timer is not counted down, but it also starts at zero,
                // so Mp is charged every frame.
                if (chargeTime > 0f)
                {
                    chargeTimer -= TimeManager.FrameTime;
                }
                if (chargeTimer <= 0f)
                {
                    ChargeMp();
                    // Example: with a 3-second interval, the timer counts 3 down to 0, one charge
                    // fires, and it resets to 3.
                    chargeTimer = chargeTime;
                }
            }
        }

        protected void Init()
        {
            _activationGroup = GetComponent<ActivationGroup>();
            _itemManager = GetComponentInParent<ItemManager>();

            _mpChargeTimeDic = new Dictionary<string, float>();

            foreach (RingAttack attack in _ringAttacks)
            {
                // Attacks without an ActivatedCondition are skipped. Two rings sharing an item id
                // make Add throw.
                ActivatedCondition condition = attack.GetComponent<ActivatedCondition>();
                if(condition != null)
                    _mpChargeTimeDic.Add(condition.itemId, attack.mpChargeTime);
            }

            if (_activationGroup.IsLoaded)
            {
                ApplyRing();
            }
            else
            {
                StartCoroutine(DelayApplyRing());
            }

            // Subscribes after the first apply. OnDestroy removes these handlers so the group does
            // not keep calling a destroyed charger.
            _activationGroup.Activated += HandleActivationChange;
            _activationGroup.Deactivated += HandleActivationChange;
        }

        void OnDestroy()
        {
            if (_activationGroup != null)
            {
                _activationGroup.Activated -= HandleActivationChange;
                _activationGroup.Deactivated -= HandleActivationChange;
            }
        }

        private void HandleActivationChange(object sender, ActivationEventArgs e)
        {
            // Consuming the maximum Mp empties the pool, so switching rings starts the charge from
            // zero.
            if(_itemManager.loaded)
                _itemManager.ConsumeItem("Mp", _itemManager.ItemMax("Mp"));

            ApplyRing();
        }

        IEnumerator DelayApplyRing()
        {
            // Yielding a value waits one frame per check until the group reports it has loaded.
            while (!_activationGroup.IsLoaded)
                yield return true;

            ApplyRing();
        }

        void ApplyRing()
        {
            // No active ring stops the charging and returns early, leaving the timer unchanged.
            string itemId = _activationGroup.FirstActiveItem();
            if (string.IsNullOrEmpty(itemId))
            {
                hasRing = false;
                return;
            }

            if (_mpChargeTimeDic.ContainsKey(itemId))
            {
                chargeTime = _mpChargeTimeDic[itemId];
                chargeTimer = chargeTime;
                hasRing = true;
            }
            else
            {
                // An id missing from the table leaves hasRing and both timers as they were.
                Debug.LogError("Ring Item is not exist...");
            }
        }

        void ChargeMp()
        {
			if (_itemManager.HasItem ("MoonCrystal")) 
			{
				_itemManager.CollectItem (ItemClass.STACKABLE, "Mp", _mpAmountHaveMoonCrystal);
			} 
			else 
			{
                _itemManager.CollectItem (ItemClass.STACKABLE, "Mp", _mpAmount);
			}
        }
    }
}
