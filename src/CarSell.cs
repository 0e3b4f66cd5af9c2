using UnityEngine;

public class CarSell
{
    //试用中的免费赛车, 0 没有
    public static int freeCarId;

    /// <summary>
    /// Ends a free car trial before quitting, so that the save never keeps a trial car in use.
    /// </summary>
    public static void CheckFreeCarStatus()
    {
        if (freeCarId == 0)
        {
            return;
        }
        Debug.Log("CheckFreeCarStatus end trial:" + freeCarId);
        freeCarId = 0;
    }
}
