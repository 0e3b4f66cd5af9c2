/*
 * Plays a launch sound and starts a new MissileObj for the given shooter. The lock methods forward
 * to the most recent missile only, and FireMissile must run first.
 */
using UnityEngine;

public class MissileFire
{
    private MissileObj m_MissileObj;
    public static MissileFire Instance = new MissileFire();
    public void FireMissile(FireCar car)
    {
        AudioManager.Instance.PlayAudio(212, -1f);

        m_MissileObj = new MissileObj();
        m_MissileObj.Fire(car);
    }

    public void LockPlayer()
    {
        m_MissileObj.LockPlayer();
    }

    public void LockNpc()
    {
        m_MissileObj.LockNpc();
    }
}
