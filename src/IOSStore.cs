using UnityEngine;

/// <summary>
/// The App Store side of payment; only an iPhone build starts it.
/// </summary>
public class IOSStore
{
    public class IOSPlugins : ManagerBase
    {
        public static readonly IOSPlugins Instance = new IOSPlugins();

        public override void Init()
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                return;
            }
            base.Init();
        }
    }
}
