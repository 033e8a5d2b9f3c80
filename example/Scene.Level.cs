// The level objects: bonus box rewards, item-driven fire and wall, generator and electronics, coffin, and the small objects.
using PlatformerPro;
using UnityEngine;

// A turning platform (an animation in the level): turns about z each frame.
public class LevelTurner : MonoBehaviour
{
	public float _degreesPerSecond = 90f;

	/// <summary>
	/// Turns by _degreesPerSecond times the frame time, so a 1/60 s step adds 1.5 degrees at the
	/// default of 90.
	/// </summary>
	void Update()
	{
		transform.rotation = Quaternion.Euler(0f, 0f, _degreesPerSecond * Time.deltaTime) * transform.rotation;
	}
}

public static partial class Scene
{
	static partial void BuildLevel(GameObject root)
	{
		GameObject level = Make("Level", root);

		CBonusBoxRewardManager box = Make<CBonusBoxRewardManager>("BonusBox", level);
		// The three weights add up to 100.
		box._expProb = 50;
		box._arrowProb = 30;
		box._bombProb = 20;
		// Each reward type has its own count range, such as 5 to 10 for exp.
		box._expCountMinMax = new AdRewardMinMax { min = 5, max = 10 };
		box._arrowCountMinMax = new AdRewardMinMax { min = 3, max = 5 };
		box._bombCountMinMax = new AdRewardMinMax { min = 1, max = 3 };

		GameObject fire = Make("FloorFire", level);
		Add<Collider2D>(fire);
		Add<Hazard>(fire);
		// The fire is tied to AquaMirror, and the electric wall below to EarthMirror.
		Add<CFloorFire>(fire)._itemId = "AquaMirror";

		GameObject wall = Make("ElectricWall", level);
		Add<Collider2D>(wall);
		Add<Hazard>(wall);
		CElectricWall electric = Add<CElectricWall>(wall);
		electric._itemId = "EarthMirror";
		// The wall has two colliders: its own, next to the Hazard, and a separate blocking one on
		// a child.
		electric._wallCollider = Make<Collider2D>("ElectricWallBlock", wall);

		Make<CGenerator>("Generator", level).isActivate = true;
		foreach (string device in new[] { "ElectricLift", "ElectricDoor" })
		{
			GameObject go = Make(device, level);
			Add<Platform>(go);
			CElectronics electronics = Add<CElectronics>(go);
			// Each device gets one lamp Animator, created as its child.
			electronics._animators = new[] { Make<Animator>(device + "Lamp", go) };
		}

		GameObject coffin = Make("Coffin", level);
		GameObject opened = Make("CoffinOpened", coffin);
		opened.SetActive(false);
		CCoffine coffine = Add<CCoffine>(coffin);
		coffine._acquiredItemId = "FireMirror";
		coffine._requiredItemId = "AirMirror";
		coffine._requiredMsgId = "Msg_Coffin_02";
		coffine._eventActivator = Add<EventActivator>(coffin);
		ItemManager items = Hero.GetComponent<ItemManager>();
		// When the event fires, the opened coffin is shown and one FireMirror key item is
		// collected; items and opened are captured from this method.
		coffine._eventActivator.onActivate.AddListener(() =>
		{
			opened.SetActive(true);
			items.CollectItem(ItemClass.KEY, coffine._acquiredItemId, 1);
		});

		GameObject falling = Make("FallingBlock", level);
		Add<Collider2D>(falling);
		Rigidbody2D fallingBody = Add<Rigidbody2D>(falling);
		// Kinematic with zero gravity, so the physics step does not move it on its own.
		fallingBody.isKinematic = true;
		fallingBody.gravityScale = 0f;
		Add<CFallingBlock>(falling);

		GameObject drop = Make("DropBlock", level);
		Add<Collider2D>(drop);
		Add<Rigidbody2D>(drop);
		Add<CColliderActivator>(drop);

		GameObject stopped = Make("StoppedBox", level);
		Rigidbody2D stoppedBody = Add<Rigidbody2D>(stopped);
		stoppedBody.velocity = new Vector2(2f, -3f);
		Add<CRigidbodyStopper>(stopped)._rigibody2d = stoppedBody;

		GameObject turning = Make<LevelTurner>("TurningPlatform", level).gameObject;
		// Of the two children of the turning platform, only UprightBlock has CBlockRotation;
		// PlainBlock sits beside it with no extra component.
		Make<CBlockRotation>("UprightBlock", turning);
		Make("PlainBlock", turning);

		Make<CAutoDestroyer>("AutoDestroyer", level)._target = Make("AutoDestroyTarget", level);

		GameObject syncTarget = Make("SyncTarget", level);
		syncTarget.SetActive(false);
		Make<CSyncObject>("SyncSource", level)._targetObject = syncTarget;

		// The middle entry of targets is null, between the two blocks.
		Make<CTestInactivator>("TestInactivator", level).targets = new[] { Make("TestOnlyBlock1", level), null, Make("TestOnlyBlock2", level) };

		GameObject bossLock = Make("LevelBossLock", level);
		// Starts inactive, with a SpriteRenderer next to CBossLock and CBossLockFader.
		bossLock.SetActive(false);
		Add<SpriteRenderer>(bossLock);
		Add<CBossLock>(bossLock);
		Add<CBossLockFader>(bossLock);
	}
}
