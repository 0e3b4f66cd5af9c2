using UnityEngine;

/// <summary>
/// An item icon with a row of stars under it ("Star1", "Star2"... children).
/// </summary>
public class StarIcon : MonoBehaviour
{
    public UISprite imgContent;

    public class Status
    {
        private Transform m_Trans;
        private int m_StarLevel;

        public Status(Transform pTrans)
        {
            m_Trans = pTrans;
        }

        /// <summary>
        /// Shows the first starLevel stars and hides the rest.
        /// </summary>
        public int starLevel
        {
            get { return m_StarLevel; }
            set
            {
                m_StarLevel = value;
                for (int i = 1; ; i++)
                {
                    Transform star = m_Trans.Find("Star" + i);
                    if (star == null)
                        break;
                    star.gameObject.SetActive(i <= value);
                }
            }
        }
    }

    private Status m_Status;

    public Status status
    {
        get
        {
            if (m_Status == null)
                m_Status = new Status(transform);
            return m_Status;
        }
    }
}
