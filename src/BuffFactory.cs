/*
 * Reads the BuffType of the Buff row and builds a DataBuff or NormalBuff with the given id and
 * duration; any other type is logged and yields null.
 */
using UnityEngine;

/// <summary>
/// Buff factory.
/// 这个工厂是主线程.
/// 这里的排序影响BuffEffect排序,BuffEffect影响Buffer执行,即执行.Execute() 前，这里的排序是执行前的排序.
/// </summary>
public class BuffFactory{

	public static BuffBase CreateBuff(int id,float time){
		BuffType type = (BuffType)CsvTable<Buff>.GetRow (id).BuffType;
		switch (type) {
		case BuffType.Data:
			return new DataBuff(id, time);
		case BuffType.buff: 
			return new NormalBuff(id,time); 
		default:
			Debug.Log("Not Found this buffType:" +  type) ;
			break;
		}
		return null;
	}
}
