/*
 * The saved list of owned girls. Init empties it, and FindOwn looks a girl up by id.
 */
using System.Collections.Generic;

public class GirlSave : SaveBase
{
    public List<OwnGirl> girls;

    public override void Init()
    {
        base.Init();
        girls = new List<OwnGirl>();
    }

    // 未拥有返回null
    public OwnGirl FindOwn(int pGirlId)
    {
        // If an id appears twice, the first match is returned.
        return girls.Find(one => one.id == pGirlId);
    }
}
