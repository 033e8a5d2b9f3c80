/*
 * Picks a random bonus-box reward of experience, arrows or bombs by weighted chance, then picks
 * its count from a per-type range. Awake builds a cumulative weight table once, so the weights
 * must be set before then. CreateReward rolls the type, swaps arrow or bomb rewards for experience
 * when the player lacks a matching weapon, and wraps the result as a stackable item named after
 * the enum value.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PlatformerPro;

public class CBonusBoxRewardManager : MonoBehaviour
{
	public enum RewardType
	{
		Exp,
		Arrow,
		Bomb
	}

	public static CBonusBoxRewardManager instance;

	protected SortedDictionary<int, RewardType> _probDic;

	protected int _totalProb;

	protected ItemManager _itemManager;

	[Range(0, 100)]
	public int _expProb;
	[Range(0, 100)]
	public int _arrowProb;
	[Range(0, 100)]
	public int _bombProb;

	public AdRewardMinMax _expCountMinMax;
	public AdRewardMinMax _arrowCountMinMax;
	public AdRewardMinMax _bombCountMinMax;

    void Awake()
	{
		// Only the first instance is kept as the shared one, but every instance still builds its
		// own weight table.
		if (instance == null)
        {
            instance = this;
        }

		ProbInit();
	}

	protected ItemManager GetItemManager()
	{
		if (_itemManager == null)
			_itemManager = CharacterLoader.GetCharacterLoader().character.GetComponent<ItemManager>();

		return _itemManager;
	}

	public virtual ItemEventArgs CreateReward()
	{
		RewardType pickedType = PickRewardType();
		// The item name is the enum name, so renaming a RewardType value changes which stackable
		// item is granted.
		return new ItemEventArgs(ItemClass.STACKABLE, pickedType.ToString(), PickCount(pickedType));
	}
		

	/// <summary>
	/// Keys are running totals, so each type owns the range above the previous key. With weights
	/// 50, 30 and 20 the keys are 50, 80 and 100, and the total is 100. Zero weights are skipped,
	/// so no two keys collide.
	/// </summary>
	protected void ProbInit()
	{
		_totalProb = 0;
		_probDic = new SortedDictionary<int, RewardType>();

		if(_expProb>0)
		{
			_totalProb += _expProb;
			_probDic.Add(_totalProb, RewardType.Exp);
		}

		if(_arrowProb>0)
		{
			_totalProb += _arrowProb;
			_probDic.Add(_totalProb, RewardType.Arrow);
		}

		if(_bombProb>0)
		{
			_totalProb += _bombProb;
			_probDic.Add(_totalProb, RewardType.Bomb);
		}
	}

	protected int PickCount(RewardType countType)
	{
		switch (countType)
		{
            case RewardType.Exp:
                if(CSystemConstant.USING_AD)
                    return _expCountMinMax.GetAmount();
                else
                    return Mathf.CeilToInt(_expCountMinMax.GetAmount() * CSystemConstant.BONUS_BOX_NONE_AD_RATE);
            case RewardType.Arrow:
                return _arrowCountMinMax.GetAmount();
            case RewardType.Bomb:
                return _bombCountMinMax.GetAmount();
		}

		return 0;
	}

	protected RewardType PickRewardType()
	{
		// Rolls 1 to the total inclusive. A roll of 65 against keys 50, 80 and 100 hits the first
		// key at or above it, 80, giving Arrow. At least one weight must be positive, or the table
		// is empty and First throws.
		int randomProb = Random.Range(1, _totalProb+1);
		RewardType rewardType = (from element in _probDic where element.Key >= randomProb select element).First().Value;
		
		// change invalid bonus box type!
		if(rewardType == RewardType.Arrow)
		{
			// An arrow reward needs either bow, otherwise it falls back to experience; bombs
			// follow the same rule with their own two items.
			if(!GetItemManager().HasItem("CrossBow") && !GetItemManager().HasItem("MagicBow"))
			{
				rewardType = RewardType.Exp;
			}
		}
		else if(rewardType == RewardType.Bomb)
		{
			if(!GetItemManager().HasItem("Boom") && !GetItemManager().HasItem("Cannon"))
			{
				rewardType = RewardType.Exp;
			}
		}	
		
		return rewardType;
	}
}
