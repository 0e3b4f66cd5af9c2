/*
 * Lists a piece's parsed properties as pooled labels in a grid. In simple mode each label shows
 * the short Intro text with the first value; otherwise the Detail text is used as a format string
 * that takes all of the values.
 */
using UnityEngine;

public class PJPropertyPresent : MonoBehaviour
{
    public bool isSimple = false;

    protected PersistPool<UILabel> pool;

    public GameObject propertyPrefab;
    public UIGrid grid;

    public void Awake()
    {
        if (pool == null)
        {
            // The pool is created only once, even if Awake runs again.
            pool = new PersistPool<UILabel>(propertyPrefab, grid.gameObject);
        }
    }

    public void Show(int pjID)
    {
        PJChildProperty[] ps = PjPropertyAnalysis.Get(pjID);

        for (int i = 0; i < ps.Length; i++)
        {
            UILabel lb = pool.Generate();
            // Each new label is drawn above the grid's existing widgets.
            lb.depth = NGUITools.CalculateNextDepth(grid.gameObject);

            int propertyId = ps[i].pID;
            if (isSimple)
            {
                string word = CsvTable<PeiJianProperty>.GetTable()[propertyId].Intro;
                lb.text = string.Format("{0}+{1}", word, ps[i].values[0]);
            }
            else
            {
                string word = CsvTable<PeiJianProperty>.GetTable()[propertyId].Detail;
                UpdateProperty(lb, word, ps[i]);
            }
        }
        // NGUI lays the grid out again on its next update, after all labels are added.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Detail text such as "{0}..{1}" with values [5, 10] becomes "5..10". The format may reference
    /// no more indices than there are values, or string.Format throws.
    /// </summary>
    public static void UpdateProperty(UILabel lb,string format, PJChildProperty property)
    {
        float[] values = property.values;
        // Copying into an object array is needed because a float[] passed directly would count as
        // a single format argument.
        object[] args = new object[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            args[i] = values[i];
        }
        lb.text = string.Format(format, args);
    }

    public void OnDisable()
    {
        pool.OnDisable();
    }
}
