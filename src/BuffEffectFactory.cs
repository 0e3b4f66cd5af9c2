/*
 * Maps a special-effect id, as listed in a Buff row's Special array, to a new BuffEffect subclass
 * by casting it to BuffSpecialType. Each call returns a fresh instance. Any value without a case
 * falls through to null.
 */
using UnityEngine;

public class BuffEffectFactory{
	public static BuffEffect CreateEffect(int effectId){
		BuffSpecialType type = (BuffSpecialType)effectId;
		switch (type) {
		case BuffSpecialType.Magnet: 
			return new Magnet();
		case BuffSpecialType.Phantom: 
			return  new Phantom(); 
		case BuffSpecialType.CameraMove: 
			return new CameraMove(); 
		case BuffSpecialType.CameraBlur: 
			return new CameraBlur(); 
		case BuffSpecialType.SpeedLine: 
			return new SpeedLine(); 
		case BuffSpecialType.OverTake: 
			return new OverTake(); 
		case BuffSpecialType.Missile: 
			return new BuffMissile(); 
		case BuffSpecialType.SpeedUpTips: 
			return new SpeedUpTips(); 
		case BuffSpecialType.SpeedCutTips:
			return new SpeedCutTips();
		case BuffSpecialType.Shield:
			return new Shield();
		case BuffSpecialType.Invisible:
			return new Invisible();
        case BuffSpecialType.Fly:
            return new Fly();
		}
		return null;
	}
}
