/*
 * Shows one bag stack as a clickable icon cell with its "X" count label and a tooltip of the
 * piece's properties. Load must run before clicks or tooltips, because it stores the table id and
 * the stack that both of them read; clicks go to whatever handler is attached to clicked.
 */
using UnityEngine;

public class CellPJ : PJIcon
{
    public UILabel lbCount;

    [HideInInspector]
    public BagPJ data;

    int id;

    public System.Action<CellPJ> clicked;

    protected override void Awake()
    {
    }

    public void Load(BagPJ data)
    {
        // The id is kept separately so the tooltip can look up table rows without touching the
        // stack object.
        id = data.id;
        SetIcon(data.id);
        this.data = data;
        SetCount(data);
    }

    public void SetCount(BagPJ data)
    {
        // For a stack with count 12 this shows "X12".
        lbCount.text = string.Format("X{0}", data.count);
    }

    void OnRealClicked()
    {
        if (clicked != null)
        {
            clicked(this);
        }
    }

    /// <summary>
    /// Builds an NGUI markup tooltip: the piece name tinted with its color's hex value, then each
    /// property as its Intro text plus its first value.
    /// </summary>
    void OnPressedTooltip()
    {
        PJChildProperty[] ps = PjPropertyAnalysis.Get(id);
        PeiJian pj = CsvTable<PeiJian>.GetRow(id);

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        var propertyTable = CsvTable<PeiJianProperty>.GetTable();

        string color = PJGlobal.instance.colorSearch[pj.Color].hexColor;
        // "[hex]Name[-]" is NGUI inline color markup; the "[-]" ends the tint.
        string head = string.Format("[{0}]{1}[-]", color, pj.Name);
        sb.AppendLine(head);

        for (int i = 0; i < ps.Length;i++)
        {
            int propertyId = ps[i].pID;
            // Only values[0] is shown even when a property carries several values.
            string attribute = string.Format("{0}+{1}", propertyTable[propertyId].Intro, ps[i].values[0]);
            sb.Append(attribute);
        }
        UITooltip.ShowText(sb.ToString());
    }
}
