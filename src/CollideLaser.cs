/*
 * Gives lasers an ICollide implementation taking the same params array as the other collision
 * handlers.
 */
using UnityEngine;

public class CollideLaser : ICollide 
{
	//ICollide接口的实现方法,这里的args是参数,碰撞的时候会将碰撞对象传入这里
	public void Collide(params object[] args)
	{
	}
}
