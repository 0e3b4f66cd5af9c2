// Part of the stand-in for the Unity engine: an asynchronous Resources load (the asset is read at once).
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        readonly Object m_Asset;

        internal ResourceRequest(Object asset)
        {
            m_Asset = asset;
        }

        public override bool isDone
        {
            get { return true; }
        }

        public Object asset
        {
            get { return m_Asset; }
        }
    }
}
