/*
 * Reports gameplay counters to DCEvent, and most calls also log the same text with Debug.Log. Each
 * event name is built from a localized store item name, a driver name, a weapon name or a car id,
 * followed by a fixed suffix. Init and Release do nothing, so the singleton Instance can be used
 * as soon as it exists. The car and driver level methods read the current level from Save when
 * given zero, and send nothing when no positive level is found. Weapon names come from
 * WeaponManager's spec dictionary.
 */
using UnityEngine;

public class GameAnalyzeLM : ManagerBase
{
	public static readonly GameAnalyzeLM Instance = new GameAnalyzeLM();

	public override void  Init()
	{
	}

	public override void Release() { }

	// 道具购买界面弹出的次数统计
	public void PayPointUIPOPCount(int tItemId)
	{
		// tItemId must be a row in the StoreItem table; the row's Name is a text id resolved
		// through MulLan.GetText.
		StoreItem lItem = CsvTable<StoreItem>.GetRow(tItemId);
		// 日志记录
		Debug.Log (MulLan.GetText (lItem.Name)  + "界面弹出次数");
		// Only the first argument carries the item name, so each item gives a distinct first
		// argument, while the second argument is the same for all items.
		DCEvent.onEvent(MulLan.GetText (lItem.Name)  + "界面弹出次数", "界面弹出次数");
	}

	// 道具支付成功的统计
	public void PayPointPaySuccessCount(int tItemId)
	{
		StoreItem lItem = CsvTable<StoreItem>.GetRow(tItemId);

		// 日志记录
		Debug.Log (MulLan.GetText (lItem.Name)  + "支付成功次数");
		DCEvent.onEvent(MulLan.GetText (lItem.Name) + "支付成功次数", "支付成功次数");
	}

	// 赛车拥有人数统计时
	public void SetUserHasCarCount(int carId)
	{
		// 日志记录
		Debug.Log ("赛车" + carId + "拥有人数");
		// Both arguments are the same string; for example, car 5 gives "赛车5拥有人数" twice.
		DCEvent.onEvent("赛车" + carId + "拥有人数", "赛车" + carId + "拥有人数");
	}

	// 赛车使用的统计
	public void SetUserUseCarCount(int carId)
	{
		// 日志记录
		Debug.Log ("赛车"+carId + "使用次数");
		DCEvent.onEvent("赛车" + carId + "使用次数", "赛车" + carId + "使用次数");
	}

	// 用户强化赛车数据统计
	public void SetUserEnhanceCarLevelCount(int carId, int level = 0)
	{
		// Zero means no level was supplied, so the level is read from the saved car data; a car
		// missing from the save leaves it at zero.
		if (level == 0) {
			// 从存档里面Get
			CarSave own = Save.GetCarData ();
			OwnCar myInfo = own.FindOwn (carId);
			if (myInfo != null) {
				level = myInfo.lv;
			}
		}
		// A level that is negative or still zero sends nothing, so a car that isn't in the save is
		// never reported unless a level is passed in.
		if (level <= 0)
			return;

		// 日志记录
		Debug.Log ("赛车"+carId + "强化" + level + "次数");
		// The level is part of the event name, so car 3 at level 4 and car 3 at level 5 are
		// counted as separate events.
		DCEvent.onEvent("赛车" + carId + "强化" + level + "次数", "赛车" + carId + "强化" + level + "次数");
	}

	// 用户赛车星级统计
	public void SetUserCarStarLevelCount(int carId, int starLevel = 0)
	{
		// Uses the same save fallback as SetUserEnhanceCarLevelCount, but reads the star field.
		if (starLevel == 0) {
			// 从存档里面Get
			CarSave own = Save.GetCarData ();
			OwnCar myInfo = own.FindOwn (carId);
			if (myInfo != null) {
				starLevel = myInfo.star;
			}
		}
		if (starLevel <= 0)
			return;

		// 日志记录
		Debug.Log ("赛车"+carId + "的" + starLevel + "星次数");
		DCEvent.onEvent("赛车" + carId + "的" + starLevel + "星次数", "赛车" + carId + "的" + starLevel + "星次数");
	}

	// 车手拥有人数统计时
	public void SetHasDriverCount(int driverId)
	{
		//车手TechGirl
		TechGirl lTechGirl = CsvTable<TechGirl>.GetRow (driverId);
		// 日志记录
		Debug.Log ("车手ID" + driverId + " 车手名字：" + lTechGirl.Name + "拥有人数");
		// Driver names are used directly, without MulLan.GetText, unlike store item names.
		DCEvent.onEvent(lTechGirl.Name + "拥有人数", lTechGirl.Name + "拥有人数");
	}

	// 车手使用人数统计
	public void SetUseDriverCount(int driverId)
	{
		//车手TechGirl
		TechGirl lTechGirl = CsvTable<TechGirl>.GetRow (driverId);
		// A driver id that is missing from the TechGirl table sends nothing.
		if (lTechGirl == null)
			return;
		// 日志记录
		Debug.Log ("车手ID" + driverId + " 车手名字：" + lTechGirl.Name + "使用次数");
		DCEvent.onEvent(lTechGirl.Name + "使用次数", lTechGirl.Name + "使用次数");
	}

	//车手强化统计
	public void SetUpgradeDriverCount(int driverId, int level = 0)
	{
		// Same fallback as the car methods, but reads the level from the saved driver data.
		if (level == 0) {
			// 从存档里面Get
			GirlSave own = Save.GetGirlData ();
			OwnGirl myInfo = own.FindOwn (driverId);
			if (myInfo != null) {
				level = myInfo.lv;
			}
		}
		if (level <= 0)
			return;

		// 日志记录
		TechGirl lTechGirl = CsvTable<TechGirl>.GetRow (driverId);
		Debug.Log ("车手ID" + driverId + " 车手名字：" + lTechGirl.Name + "强化等级:" + level);
		DCEvent.onEvent(lTechGirl.Name + "强化" + level +"次数", lTechGirl.Name + "强化" + level + "次数");
	}
		
	//武器拥有人数
	public void setHasWeaponCount(int weaponId)
	{
		int nameId = 0;
		// The entry at index 1 of the weapon's spec collection supplies the name id; an unknown
		// weapon keeps 0 and is reported under MulLan.GetText(0).
		if (WeaponManager.Instance.GetWeaponSpecDict ().ContainsKey (weaponId)) {
			nameId = WeaponManager.Instance.GetWeaponSpecDict () [weaponId] [1].GetNameId ();
		}

		// 日志记录
		Debug.Log ("武器ID" + weaponId + " 武器名字：" + MulLan.GetText (nameId) + "拥有人数");
		DCEvent.onEvent(MulLan.GetText (nameId) + "拥有人数", MulLan.GetText (nameId) + "拥有人数");
	}

	// 武器使用人数统计
	public void SetUseWeaponCount(int weaponId)
	{
		int nameId = 0;
		if (WeaponManager.Instance.GetWeaponSpecDict ().ContainsKey (weaponId)) {
			nameId = WeaponManager.Instance.GetWeaponSpecDict () [weaponId] [1].GetNameId ();
		}

		// 日志记录
		Debug.Log ("武器ID" + weaponId + " 武器名字：" + MulLan.GetText (nameId) + "使用次数");
		DCEvent.onEvent(MulLan.GetText (nameId) + "使用次数", MulLan.GetText (nameId) + "使用次数");
	}

	// 武器强化统计
	public void SetUpgradWeaponCount(int weaponId, int level)
	{
		int nameId = 0;
		if (WeaponManager.Instance.GetWeaponSpecDict ().ContainsKey (weaponId)) {
			nameId = WeaponManager.Instance.GetWeaponSpecDict () [weaponId] [1].GetNameId ();
		}
		// 日志记录
		Debug.Log ("武器ID" + weaponId + " 武器名字：" + MulLan.GetText (nameId) + "强化等级:" + level);
		// Unlike the car and driver methods, the level is not checked, so zero or negative levels
		// are sent as well.
		DCEvent.onEvent(MulLan.GetText (nameId) + "强化等级:" + level +"数", MulLan.GetText (nameId) + "强化等级:" + level + "数");
	}

}
