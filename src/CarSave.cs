/*
 * Owned-car save data; Init empties the list and FindOwn looks up by id.
 */
using System.Collections.Generic;

public class CarSave : SaveBase
{
    public List<OwnCar> cars;

    public override void Init()
    {
        base.Init();
        cars = new List<OwnCar>();
    }

    // 未拥有返回null
    public OwnCar FindOwn(int pCarId)
    {
        return cars.Find(one => one.id == pCarId);
    }
}
